namespace Taldaza.Data
{
	/// <summary>
	/// Basic Command Parameter Interface
	/// </summary>
	public interface IDbDataParameter
	{
	}
}
