namespace Taldaza.Data
{
	/// <summary>
	/// What an ORM works with: the connection string, the table mappings and the SQL dialect.
	/// </summary>
	public class Configuration
	{
		public Configuration(string connectionString)
		{
			ConnectionString = connectionString;
			MappingStore = new MappingStore();
		}

		public string ConnectionString { get; private set; }
		public MappingStore MappingStore { get; private set; }
		public Dialect Dialect { get; set; }
	}
}
