using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using UnityEngine;

namespace Taldaza.Data
{
	public abstract class Session : IDisposable, ISession, ISessionInternal
	{
		#region Protected abstract methods
		#endregion

		#region IDispose implementation
		public abstract void Dispose();
		#endregion

		#region Constructors
		protected Session(Configuration configuration, IDbConnection connection)
		{
			Configuration = configuration;
			Connection = connection;
		}
		#endregion

		#region ISession implementation
		/// <summary>
		/// Gets the instantiated configuration object
		/// </summary>
		public Configuration Configuration {get; private set;}

		/// <summary>
		/// Database connection i.e. IDbConnection instance
		/// </summary>
		public IDbConnection Connection {get; private set;}

		/// <summary>
		/// Informative readonly flag to identify if session is opened
		/// </summary>
		public bool IsOpen { get; protected set; }

		/// <summary>
		/// Informative readonly flag to identify if IDbConnection instance is in opened state
		/// </summary>
		public bool IsConnected { get; protected set; }

		/// <summary>
		/// Track for every SQL call we make. Useful for after effect debugging
		/// </summary>
		public string LastSqlStatement { get; private set; }

		/// <summary>
		/// Execute a non SELECT sql statement and return number of rows affected
		/// </summary>
		/// <param name="query">Non SELECT SQL statement</param>
		/// <returns>Return number of rows affected</returns>
		/// <exception cref="ArgumentException">Parameter <paramref name="query"/> is an empty or invalid string.</exception>
		public int ExecuteNonQuery(string query)
		{
			if (string.IsNullOrEmpty(query))
				throw new ArgumentException("Statement cannot be null or empty", "query");

			int n = -1;
			using (IDbCommand cmd = Connection.CreateCommand())
			{
				cmd.CommandText = query;
				n = cmd.ExecuteNonQuery();
			}
			return n;
		}

		/// <summary>
		/// Execute a SELECT sql statement and return an instance of a data reader object
		/// </summary>
		/// <param name="query">SELECT SQL statement</param>
		/// <returns>An instance of <see cref="IDataReader"/></returns>
		/// <exception cref="ArgumentException">Parameter <paramref name="query"/> is an empty or invalid string.</exception>
		public IDataReader ExecuteReader(string query)
		{
			if (string.IsNullOrEmpty(query))
				throw new ArgumentException("Statement cannot be null or empty.", "query");
			
			using (IDbCommand cmd = Connection.CreateCommand())
			{
				cmd.CommandText = query;
				return cmd.ExecuteReader();
			}
		}

		/// <summary>
		/// Execute a SELECT sql statement and return a scalar value back
		/// </summary>
		/// <param name="query">SELECT SQL statement</param>
		/// <returns>An integer value of requested data within the database</returns>
		/// <exception cref="ArgumentException">Parameter <paramref name="query"/> is an empty or invalid string.</exception>
		public object ExecuteScalar(string query)
		{
			if (string.IsNullOrEmpty(query))
				throw new ArgumentException("Statement cannot be null or empty.", "query");
			
			using (IDbCommand cmd = Connection.CreateCommand())
			{
				cmd.CommandText = query;
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>
		/// Execute execute multiple SQL statements each delimited by '\r\n'.
		/// ExecuteSql is a transactional SQL call, when there's error in one of the statements, the entire statement will be rollback.
		/// </summary>
		/// <param name="sql">SQL contains multiple SQL statements. Each statement is delimited by '\r\n'</param>
		/// <exception cref="ArgumentException">Parameter <paramref name="sql"/> is an empty or invalid string.</exception>
		/// <exception cref="Exception">Internal database exception</exception>
		public void ExecuteSql(string sql)
		{
			if (string.IsNullOrEmpty(sql))
				throw new ArgumentException("SQL cannot be null or empty.", "sql");

			List<string> stmts = new List<string>(sql.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries));
			using (IDbTransaction tr = Connection.BeginTransaction())
			{
				foreach (var stmt in stmts)
				{
					//NOTE: Skip any empty or remark statements
					if (string.IsNullOrEmpty(stmt) || stmt.StartsWith("--") || stmt.StartsWith("//")) continue;

					using (IDbCommand cmd = tr.Connection.CreateCommand())
					{
						cmd.CommandText = stmt;
						cmd.ExecuteNonQuery();
					}
				}
				tr.Commit();
			}
		}

		/// <summary>
		/// Create a query based on entity of type of <typeparamref name="T"/>
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public LinqQuery.IQuery<T, T> Query<T>()
		{
			var q = new LinqQuery.Query<T, T>(this);

			Mapping.ITableMapping mapping = Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));

			q.LinqToSqlBuilder.AddSelectQuery(mapping);

			return q;
		}

		/// <summary>
		/// Add a new row or update an existing row with the data provided by <typeparamref name="T"/>.
		/// AddOrUpdate depends heavily in primary key value if its null or not to determine to do an insert or an update
		/// </summary>
		/// <typeparam name="T">Generic parameter that is suppose to be an entity</typeparam>
		/// <param name="entity">Entity of type <typeparamref name="T"/></param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException">Parameter <paramref name="entity"/> is null</exception>
		/// <exception cref="MappingNotFoundException">The parameter <typeparamref name="T"/> hasn't been configured in object mapping configuration database.</exception>
		/// <exception cref="Exception">Table mapping has no primary key set.</exception>
		public bool AddOrUpdate<T>(T entity)
		{
			if (entity == null) throw new ArgumentNullException("entity");
			
			Mapping.ITableMapping mapping = Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));
			if (mapping.PrimaryKey == null) throw new Exception("Table mapping has no primary key set.");

			object primaryKeyValue = mapping.PrimaryKey.GetValue(entity);
			// if there's no primary at all because the property is fresh, then this is suppose to be insert
			if (primaryKeyValue == null) // is new entity
			{
				return Add(mapping, entity, null);
			}

			// if primary is not null, but its the same as the column unsaved value, then this is suppose to be insert
			if (mapping.PrimaryKey.UnsavedValue != null && primaryKeyValue.Equals(mapping.PrimaryKey.UnsavedValue))
			{
				return Add(mapping, entity, null);
			}

			// otherwise block below must be an existing entity
			return Update(mapping, entity, null);
		}

		/// <summary>
		/// Add new rows or update existing rows with the data provided by enumeration of <typeparamref name="T"/>.
		/// AddOrUpdateRange depends heavily in primary key value if its null or not to determine to do an insert or an update
		/// </summary>
		/// <typeparam name="T">Generic parameter that is suppose to be an entity</typeparam>
		/// <param name="entities">An enumerator of <see cref="IEnumerable{T}"/></param>
		/// <returns>A count of affected rows in number</returns>
		/// <exception cref="ArgumentNullException">Parameter <paramref name="entities"/> is null</exception>
		/// <exception cref="MappingNotFoundException">The parameter <typeparamref name="T"/> hasn't been configured in object mapping configuration database.</exception>
		/// <exception cref="Exception">Table mapping has no primary key set.</exception>
		public int AddOrUpdateRange<T>(IEnumerable<T> entities)
		{
			if (entities == null) throw new ArgumentNullException("entities");

			Mapping.ITableMapping mapping = Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));
			if (mapping.PrimaryKey == null) throw new Exception("Table mapping has no primary key set.");

			int n = 0;
			IDbTransaction tr = null;
			try
			{
				tr = Connection.BeginTransaction();
				foreach (T entity in entities)
				{
					object primaryKeyValue = mapping.PrimaryKey.GetValue(entity);
					// if there's no primary at all because the property is fresh, then this is suppose to be insert
					if (primaryKeyValue == null) // is new entity
					{
						n += Add(mapping, entity, tr) ? 1 : 0;
						continue;
					}

					// if primary is not null, but its the same as the column unsaved value, then this is suppose to be insert
					if (mapping.PrimaryKey.UnsavedValue != null && primaryKeyValue.Equals(mapping.PrimaryKey.UnsavedValue))
					{
						n += Add(mapping, entity, tr) ? 1 : 0;
						continue;
					}

					// otherwise block below this statement must be an existing entity
					n += Update(mapping, entity, tr) ? 1 : 0;
				}
				tr.Commit();
			}
			catch (Exception)
			{
				tr.Rollback();
				n = 0;
			}
			finally
			{
				tr.Dispose();
			}

			return n;
		}

		/// <summary>
		/// Add new data of <typeparamref name="T"/> into the database. If primary key value is assigned, your entity will be updated on the primary key field
		/// </summary>
		/// <typeparam name="T">Generic parameter that is suppose to be an entity</typeparam>
		/// <param name="entity">Entity of type <typeparamref name="T"/></param>
		/// <returns>True if record is added successfully, false otherwise</returns>
		/// <exception cref="ArgumentNullException">Parameter <paramref name="entity"/> is null</exception>
		/// <exception cref="MappingNotFoundException">The parameter <typeparamref name="T"/> hasn't been configured in object mapping configuration database.</exception>
		public bool Add<T>(T entity)
		{
			if (entity == null) throw new ArgumentNullException("entitiy");
			Mapping.ITableMapping mapping = Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));

			return Add(mapping, entity, null);
		}

		/// <summary>
		/// Add new enumeration of <typeparamref name="T"/> into the database. If primary key value is assigned, your entities will be updated on the primary key field
		/// </summary>
		/// <typeparam name="T">Generic parameter that is suppose to be an entity</typeparam>
		/// <param name="entities">An enumerator of <see cref="IEnumerable{T}"/></param>
		/// <returns>A count of affected rows in number</returns>
		/// <exception cref="ArgumentNullException">Parameter <paramref name="entities"/> is null</exception>
		/// <exception cref="MappingNotFoundException">The parameter <typeparamref name="T"/> hasn't been configured in object mapping configuration database.</exception>
		/// <exception cref="Exception">Table mapping has no primary key set.</exception>
		public int AddRange<T>(IEnumerable<T> entities)
		{
			if (entities == null) throw new ArgumentNullException("entities");

			Mapping.ITableMapping mapping = Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));
			if (mapping.PrimaryKey == null) throw new Exception("Table mapping has no primary key set.");

			int n = 0;
			IDbTransaction tr = null;
			try
			{
				tr = Connection.BeginTransaction();
				foreach (T entity in entities)
				{
					n += Add(mapping, entity, tr) ? 1 : 0;
				}
				tr.Commit();
			}
			catch (Exception)
			{
				tr.Rollback();
				n = 0;
			}
			finally
			{
				tr.Dispose();
			}

			return n;
		}

		/// <summary>
		/// Update existing data of <typeparamref name="T"/> into the database. 
		/// </summary>
		/// <typeparam name="T">Generic parameter that is suppose to be an entity</typeparam>
		/// <param name="entity">Entity of type <typeparamref name="T"/></param>
		/// <returns>True if record is added successfully, false otherwise</returns>
		/// <exception cref="ArgumentNullException">Parameter <paramref name="entity"/> is null</exception>
		/// <exception cref="MappingNotFoundException">The parameter <typeparamref name="T"/> hasn't been configured in object mapping configuration database.</exception>
		/// <exception cref="Exception">Table mapping has no primary key set.</exception>
		public bool Update<T>(T entity)
		{
			if (entity == null) throw new ArgumentNullException("entitiy");
			Mapping.ITableMapping mapping = Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));
			if (mapping.PrimaryKey == null) throw new Exception("Table mapping has no primary key set.");

			return Update(mapping, entity, null);
		}

		/// <summary>
		/// Update existing enumeration of <typeparamref name="T"/> into the database based.
		/// </summary>
		/// <typeparam name="T">Generic parameter that is suppose to be an entity</typeparam>
		/// <param name="entities">An enumerator of <see cref="IEnumerable{T}"/></param>
		/// <returns>A count of updated rows</returns>
		/// <exception cref="ArgumentNullException">Parameter <paramref name="entities"/> is null</exception>
		/// <exception cref="MappingNotFoundException">The parameter <typeparamref name="T"/> hasn't been configured in object mapping configuration database.</exception>
		/// <exception cref="Exception">Table mapping has no primary key set.</exception>
		public int UpdateRange<T>(IEnumerable<T> entities)
		{
			if (entities == null) throw new ArgumentNullException("entities");

			Mapping.ITableMapping mapping = Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));
			if (mapping.PrimaryKey == null) throw new Exception("Table mapping has no primary key set.");

			int n = 0;
			IDbTransaction tr = null;
			try
			{
				tr = Connection.BeginTransaction();
				foreach (T entity in entities)
				{
					n += Update(mapping, entity, tr) ? 1 : 0;
				}
				tr.Commit();
			}
			catch (Exception)
			{
				tr.Rollback();
				n = 0;
			}
			finally
			{
				tr.Dispose();
			}
			return n;
		}

		/// <summary>
		/// Delete an existing data of <typeparamref name="T"/> int he database.
		/// </summary>
		/// <typeparam name="T">Generic parameter that is suppose to be an entity</typeparam>
		/// <param name="entity">Entity of type <typeparamref name="T"/></param>
		/// <returns>True if record is added successfully, false otherwise</returns>
		/// <exception cref="ArgumentNullException">Parameter <paramref name="entity"/> is null</exception>
		/// <exception cref="MappingNotFoundException">The parameter <typeparamref name="T"/> hasn't been configured in object mapping configuration database.</exception>
		/// <exception cref="Exception">Table mapping has no primary key set.</exception>
		public bool Delete<T>(T entity)
		{
			if (entity == null) throw new ArgumentNullException("entitiy");
			Mapping.ITableMapping mapping = Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));
			if (mapping.PrimaryKey == null) throw new Exception("Table mapping has no primary key set.");

			return Delete(mapping, entity, null);
		}

		/// <summary>
		/// Delete an existing enumeration of <typeparamref name="T"/> in the database
		/// </summary>
		/// <typeparam name="T">Generic parameter that is suppose to be an entity</typeparam>
		/// <param name="entities">An enumerator of <see cref="IEnumerable{T}"/></param>
		/// <returns>A count of deleted rows</returns>
		/// <exception cref="ArgumentNullException">Parameter <paramref name="entities"/> is null</exception>
		/// <exception cref="MappingNotFoundException">The parameter <typeparamref name="T"/> hasn't been configured in object mapping configuration database.</exception>
		/// <exception cref="Exception">Table mapping has no primary key set.</exception>
		public int DeleteRange<T>(IEnumerable<T> entities)
		{
			if (entities == null) throw new ArgumentNullException("entities");

			Mapping.ITableMapping mapping = Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));
			if (mapping.PrimaryKey == null) throw new Exception("Table mapping has no primary key set.");

			int n = 0;
			IDbTransaction tr = null;
			try
			{
				tr = Connection.BeginTransaction();
				foreach (T entity in entities)
				{
					n += Delete(mapping, entity, tr) ? 1 : 0;
				}
				tr.Commit();
			}
			catch(Exception)
			{
				tr.Rollback();
				n = 0;
			}
			finally
			{
				tr.Dispose();
			}

			return n;
		}

		/// <summary>
		/// Delete an existing enumeration of <typeparamref name="T"/> in the database
		/// </summary>
		/// <typeparam name="T">Generic parameter that is suppose to be an entity</typeparam>
		/// <returns> A count of deleted rows</returns>
		/// <exception cref="MappingNotFoundException">The parameter <typeparamref name="T"/> hasn't been configured in object mapping configuration database.</exception>
		/// <exception cref="Exception">Table mapping has no primary key set.</exception>
		public int DeleteAll<T>()
		{
			Mapping.ITableMapping mapping = Configuration.MappingStore.GetMapping<T>();
			if (mapping == null) throw new MappingNotFoundException(typeof(T));
			if (mapping.PrimaryKey == null) throw new Exception("Table mapping has no primary key set.");
			
			int n = 0;
			using(IDbTransaction tr = Connection.BeginTransaction())
			{
				try
				{
					using(IDbCommand cmd = Connection.CreateCommand())
					{
						string sql = SqlBuilder.SqlDeleteBuilder.CreateDeleteAllSql(mapping);
						cmd.CommandText = sql;
						n = cmd.ExecuteNonQuery();
					}
					tr.Commit();
				}
				catch(Exception)
				{
					tr.Rollback();
					n = 0;
				}
			}
			return n;
		}
		#endregion

		#region Helper private methods
		private bool Add<T>(Mapping.ITableMapping tableMapping, T entity, IDbTransaction transaction)
		{
			bool r = false;
			bool isNewTransaction = false;
			try
			{
				if (transaction == null)
				{
					isNewTransaction = true;
					transaction = Connection.BeginTransaction();
				}

				using (IDbCommand cmd = Connection.CreateCommand())
				{
					string sql = SqlBuilder.SqlInsertBuilder.CreateInsertSql<T>(tableMapping, entity);
					cmd.CommandText = sql;
					r = cmd.ExecuteNonQuery() > 0;
				}

				if (r)
				{
					using (IDbCommand cmd = Connection.CreateCommand())
					{
						string sql = "select last_insert_rowid();";
						cmd.CommandText = LastSqlStatement = sql;
						object rowId = cmd.ExecuteScalar();
						tableMapping.PrimaryKey.SetValue(entity, rowId);
					}
				}

				if (isNewTransaction)
					transaction.Commit();
			}
			catch (Exception)
			{
				if (!isNewTransaction) throw;
				if (transaction != null) transaction.Rollback();
				r = false;
			}
			finally
			{
				if (isNewTransaction && transaction != null)
					transaction.Dispose();
			}

			return r;
		}

		private bool Update<T>(Mapping.ITableMapping tableMapping, T entity, IDbTransaction transaction)
		{
			bool r = false;
			bool isNewTransaction = false;
			try
			{
				if (transaction == null)
				{
					isNewTransaction = true;
					transaction = Connection.BeginTransaction();
				}

				using (IDbCommand cmd = transaction.Connection.CreateCommand())
				{
					string sql = SqlBuilder.SqlUpdateBuilder.CreateUpdateSql<T>(tableMapping, entity);
					cmd.CommandText = LastSqlStatement = sql;
					cmd.Parameters.Add(tableMapping.PrimaryKey.GetValue(entity));
					r = cmd.ExecuteNonQuery() > 0;
				}

				if (isNewTransaction)
					transaction.Commit();
			}
			catch (Exception e)
			{
				Debug.Log("Exception: " + e.ToString());
				if (!isNewTransaction) throw;
				if (transaction != null) transaction.Rollback();
				r = false;
			}
			finally
			{
				if (isNewTransaction && transaction != null)
					transaction.Dispose();
			}
			return r;
		}

		private bool Delete<T>(Mapping.ITableMapping tableMapping, T entity, IDbTransaction transaction)
		{
			bool r = false;
			bool isNewTransaction = false;
			try
			{
				if (transaction == null)
				{
					isNewTransaction = true;
					transaction = Connection.BeginTransaction();
				}

				using (IDbCommand cmd = Connection.CreateCommand())
				{
					string sql = SqlBuilder.SqlDeleteBuilder.CreateDeleteSql<T>(tableMapping, entity);
					cmd.CommandText = LastSqlStatement = sql;
					cmd.Parameters.Add(tableMapping.PrimaryKey.GetValue(entity));
					r = cmd.ExecuteNonQuery() > 0;
				}

				// if deleted nullify the primary key.
				if (r) tableMapping.PrimaryKey.SetDefaultValue(entity);

				if (isNewTransaction)
					transaction.Commit();
			}
			catch (Exception)
			{
				if (!isNewTransaction) throw;
				if (transaction != null) transaction.Rollback();
				r = false;
			}
			finally
			{
				if (isNewTransaction && transaction != null)
					transaction.Dispose();
			}

			return r;
		}
		#endregion
	}
}
