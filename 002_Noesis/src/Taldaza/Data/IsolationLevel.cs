namespace Taldaza.Data
{
	/// <summary>
	/// Transaction Isolation Level Enumeration
	/// </summary>
	public enum IsolationLevel
	{
		ReadCommitted = 4096,
		Serializable = 1048576
	}
}
