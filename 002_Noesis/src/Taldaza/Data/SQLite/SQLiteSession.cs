namespace Taldaza.Data.SQLite
{
	/// <summary>
	/// A session on its own open connection, closed when the session is disposed.
	/// </summary>
	public class SQLiteSession : Session
	{
		public SQLiteSession(Configuration configuration)
			: base(configuration, new SQLiteConnection(configuration.ConnectionString))
		{
			Connection.Open();
			IsOpen = true;
			IsConnected = true;
		}

		public override void Dispose()
		{
			Connection.Dispose();
			IsOpen = false;
			IsConnected = false;
		}
	}
}
