using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Taldaza.Data.Schema
{
	public abstract class SchemaTool : ISchemaTool
	{
		#region Constructors

		protected SchemaTool(IOrm orm)
		{
			Orm = orm;
		}

		#endregion

		#region Protected members
		protected IOrm Orm {get ; private set;}

		public abstract IList<string> GetTableNames();

		public abstract IList<TableColumnInfo> GetTableColumns(string tablename);
		#endregion

		#region Public methods
		/// <summary>
		/// Create a table within the database, by running internally generated SQL Script
		/// </summary>
		/// <typeparam name="T">Type of entity</typeparam>
		/// <exception cref="MappingNotFoundException">No mapping is configured for the given entity</exception>
		public void CreateTable<T>()
		{
			Mapping.ITableMapping mapping = Orm.Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));

			using (ISession session = Orm.SessionManager.OpenSession())
			{
				string sql = SqlBuilder.SqlTableBuilder.GetCreateTableSql(Orm.Configuration.Dialect, mapping);
				session.ExecuteNonQuery(sql);
			}
		}

		/// <summary>
		/// Delete a table based on a specific entity mapping
		/// </summary>
		/// <typeparam name="T">Type of entity</typeparam>
		/// <exception cref="MappingNotFoundException">No mapping is configured for the given entity</exception>
		public void DropTable<T>()
		{
			Mapping.ITableMapping mapping = Orm.Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));

			using (ISession session = Orm.SessionManager.OpenSession())
			{
				string sql = SqlBuilder.SqlTableBuilder.GetDropTableSql(Orm.Configuration.Dialect, mapping);
				session.ExecuteNonQuery(sql);
			}
		}

		/// <summary>
		/// Create schema i.e. tables based on the given <see cref="Configuration"/>
		/// </summary>
		/// <exception cref="ArgumentNullException">The configuration is null.</exception>
		public void CreateSchema()
		{
			if (Orm.Configuration == null) throw new ArgumentNullException("configuration");
			
			using (ISession session = Orm.SessionManager.OpenSession())
			{
				foreach (Mapping.ITableMapping tm in Orm.Configuration.MappingStore.ReadOnlyMappings)
				{
					string sql = SqlBuilder.SqlTableBuilder.GetCreateTableSql(Orm.Configuration.Dialect, tm);
					session.ExecuteNonQuery(sql);
				}
			}
		}
		#endregion
	}
}
