/*
 * Parses a connection string in the constructor and keeps it with the Data Source and Timeout
 * settings read from it; the values cannot change afterwards.
 */
using System;
using System.Data.Common;

namespace Taldaza.Data.SQLite
{
	/// <summary>
	/// The settings of a connection string such as "Data Source=game.sqlite".
	/// </summary>
	public class ConnectionProperties
	{
		public ConnectionProperties(string connectionString)
		{
			var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
			object value;

			ConnectionString = connectionString;
			DataSource = builder.TryGetValue("Data Source", out value) ? Convert.ToString(value) : null;
			// A missing Timeout gives 0, and text that is not a whole number throws.
			Timeout = builder.TryGetValue("Timeout", out value) ? Convert.ToInt32(value) : 0;
		}

		public string ConnectionString { get; private set; }
		public string DataSource { get; private set; }
		public int Timeout { get; private set; }
	}
}
