/*
 * Declares a generic data-access helper over an IOrm. It is initialized from a dialect name, an
 * ORM assembly and a connection string, and then offers typed get, list, add-or-update and delete
 * operations for any entity type. Each operation comes in two overloads: one that takes an
 * ISession supplied by the caller and one that does not.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

using Taldaza.Data.Schema;

namespace Taldaza.Data
{
	public interface IOrmHelper
	{
		IOrm Orm { get; }

		void Initialize(string dialect, Assembly ormAssembly, string connectionString);
		/// <summary>
		/// This overload also takes a separate assembly that holds the entity mappings, apart from
		/// the ORM assembly.
		/// </summary>
		void Initialize(string dialect, Assembly ormAssembly, Assembly mappingsAssembly, string connectionString);

		TEntity Get<TEntity>(Expression<Func<TEntity, bool>> predicate);
		TEntity Get<TEntity>(ISession session, Expression<Func<TEntity, bool>> predicate);

		IList<TEntity> GetAll<TEntity>();
		IList<TEntity> GetAll<TEntity>(ISession session);

		IList<TEntity> GetAll<TEntity>(Expression<Func<TEntity, bool>> predicate);
		IList<TEntity> GetAll<TEntity>(ISession session, Expression<Func<TEntity, bool>> predicate);
		
		/// <summary>
		/// orderBy selects the sort key, and isAscending selects whether the results are sorted
		/// ascending or descending.
		/// </summary>
		IList<TEntity> GetAll<TEntity>(Expression<Func<TEntity, object>> orderBy, bool isAscending);
		IList<TEntity> GetAll<TEntity>(ISession session, Expression<Func<TEntity, object>> orderBy, bool isAscending);

		IList<TEntity> GetAll<TEntity>(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, object>> orderBy, bool isAscending);
		IList<TEntity> GetAll<TEntity>(ISession session, Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, object>> orderBy, bool isAscending);

		/// <summary>
		/// The single-entity forms return a bool, while the Range and DeleteAll forms below return
		/// an int.
		/// </summary>
		bool AddOrUpdate<TEntity>(TEntity entity);
		bool AddOrUpdate<TEntity>(ISession session, TEntity entity);

		int AddOrUpdateRange<TEntity>(IEnumerable<TEntity> entities);
		int AddOrUpdateRange<TEntity>(ISession session, IEnumerable<TEntity> entities);

		bool Delete<TEntity>(TEntity entity);
		bool Delete<TEntity>(ISession session, TEntity entity);

		int DeleteRange<TEntity>(IEnumerable<TEntity> entities);
		int DeleteRange<TEntity>(ISession session, IEnumerable<TEntity> entities);

		/// <summary>
		/// DeleteAll takes no predicate, so it is aimed at every entity of TEntity rather than a
		/// filtered subset.
		/// </summary>
		int DeleteAll<TEntity>();
		int DeleteAll<TEntity>(ISession session);
	}
}
