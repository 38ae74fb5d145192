namespace Taldaza.Data
{
	/// <summary>
	/// Command Behavior Enumeration
	/// </summary>
	public enum CommandBehavior
	{
		Default = 0
	}
}
