using System;
using System.Collections.Generic;
using Taldaza.Data.LinqQuery;

namespace Taldaza.Data
{
	public interface ISession : IDisposable
	{
		bool IsOpen { get; }
		bool IsConnected { get; }
		string LastSqlStatement { get; }

		/// <summary>
		/// Executes an ad hoc Sql statement or a stored procedure.
		/// </summary>
		int ExecuteNonQuery(string query);

		/// <summary>
		/// Executes an ad hoc Sql statement or a stored procedure.
		/// </summary>
		IDataReader ExecuteReader(string query);

		/// <summary>
		/// Executes an ad hoc Sql statement or a stored procedure.
		/// </summary>
		object ExecuteScalar(string query);

		/// <summary>
		/// Executes an ad hoc Sql statement or a stored procedure.
		/// </summary>
		void ExecuteSql(string sql);

		IQuery<T, T> Query<T>();
		
		bool Add<T>(T entity);
		int AddRange<T>(IEnumerable<T> entities);

		bool AddOrUpdate<T>(T entity);
		int AddOrUpdateRange<T>(IEnumerable<T> entities);

		bool Delete<T>(T entity);
		int DeleteRange<T>(IEnumerable<T> entities);
		int DeleteAll<T>();

		bool Update<T>(T entity);
		int UpdateRange<T>(IEnumerable<T> entities);
	}
	
	internal interface ISessionInternal : ISession
	{
		Configuration Configuration { get; }
		IDbConnection Connection { get; }
	}
}
