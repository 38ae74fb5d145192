/*
 * Reads user table names and one table's columns from SQLite's catalogue, each call on its own
 * session, closed before the list is returned.
 */
using System;
using System.Collections.Generic;
using Taldaza.Data.Schema;

namespace Taldaza.Data.SQLite
{
	/// <summary>
	/// Reads the tables and their columns from SQLite's catalogue.
	/// </summary>
	public class SQLiteSchemaTool : SchemaTool
	{
		public SQLiteSchemaTool(IOrm orm) : base(orm)
		{
		}

		public override IList<string> GetTableNames()
		{
			var names = new List<string>();

			// Names beginning sqlite_ belong to SQLite itself and are excluded.
			using (ISession session = Orm.SessionManager.OpenSession())
			using (IDataReader reader = session.ExecuteReader("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' ORDER BY name"))
			{
				while (reader.Read()) names.Add(reader.GetString(0));
			}

			return names;
		}

		public override IList<TableColumnInfo> GetTableColumns(string tablename)
		{
			var columns = new List<TableColumnInfo>();

			// Doubling quotes keeps the name one identifier: a"b becomes "a""b".
			using (ISession session = Orm.SessionManager.OpenSession())
			using (IDataReader reader = session.ExecuteReader("PRAGMA table_info(\"" + tablename.Replace("\"", "\"\"") + "\")"))
			{
				while (reader.Read())
				{
					// The table_info columns 1, 2, 3 and 5 are name, type, notnull and pk; pk is
					// nonzero for key columns.
					columns.Add(new TableColumnInfo
					{
						Name = reader.GetString(1),
						Type = reader.GetString(2),
						IsNotNull = reader.GetInt64(3) != 0,
						IsPrimaryKey = reader.GetInt64(5) != 0
					});
				}
			}

			return columns;
		}
	}
}
