namespace Taldaza.Data.SQLite
{
	/// <summary>
	/// Opens a new connection to the configured database for every session.
	/// </summary>
	public class SQLiteSessionManager : SessionManager
	{
		public SQLiteSessionManager(Configuration configuration) : base(configuration)
		{
		}

		public override ISession OpenSession()
		{
			return new SQLiteSession(Configuration);
		}
	}
}
