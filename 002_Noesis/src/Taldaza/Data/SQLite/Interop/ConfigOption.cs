namespace Taldaza.Data.SQLite.Interop
{
	/// <summary>
	/// These settings can be acheived using the SQLite function sqlite3_config.
	/// </summary>
	public enum ConfigOption
	{
		SingleThread = 1, /* Nothing is safe */
		MultiThread = 2, /* Connections are thread-safe. However only one thread can access a connection at a time. Serialized need not be set    */
		Serialized = 3	 /* All is safe */
	}	
}
