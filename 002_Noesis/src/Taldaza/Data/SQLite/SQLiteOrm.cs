using Taldaza.Data.Schema;

namespace Taldaza.Data.SQLite
{
	/// <summary>
	/// The ORM on SQLite: sessions on the configured database file and the SQLite dialect.
	/// </summary>
	public class SQLiteOrm : IOrm
	{
		public Configuration Configuration { get; private set; }
		public ISessionManager SessionManager { get; private set; }
		public ISchemaTool SchemaTool { get; private set; }

		public void Configure(Configuration configuration)
		{
			Configuration = configuration;
			Configuration.Dialect = new SQLiteDialect();
			SessionManager = new SQLiteSessionManager(configuration);
			SchemaTool = new SQLiteSchemaTool(this);
		}
	}
}
