/*
 * Declares a repository for one entity type, which must be a reference type. A caller can open a
 * session and then get, list, add-or-update or delete entities. Every operation has two overloads:
 * one that takes an ISession, such as one returned by OpenSession, and one that takes none.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Taldaza.Data.Repositories
{
	public interface IRepository<TEntity> where TEntity : class
	{
		ISession OpenSession();

		/// <summary>
		/// Get returns a single TEntity that matches the predicate, while GetAll returns a list.
		/// </summary>
		TEntity Get(Expression<Func<TEntity, bool>> predicate);
		TEntity Get(ISession session, Expression<Func<TEntity, bool>> predicate);

		IList<TEntity> GetAll();
		IList<TEntity> GetAll(ISession session);

		IList<TEntity> GetAll(Expression<Func<TEntity, bool>> predicate);
		IList<TEntity> GetAll(ISession session, Expression<Func<TEntity, bool>> predicate);
		
		/// <summary>
		/// orderBy selects the sort key, and isAscending selects the sort direction.
		/// </summary>
		IList<TEntity> GetAll(Expression<Func<TEntity, object>> orderBy, bool isAscending);
		IList<TEntity> GetAll(ISession session, Expression<Func<TEntity, object>> orderBy, bool isAscending);

		IList<TEntity> GetAll(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, object>> orderBy, bool isAscending);
		IList<TEntity> GetAll(ISession session, Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, object>> orderBy, bool isAscending);

		/// <summary>
		/// The single-entity operations return a bool, while the Range and DeleteAll operations
		/// return an int.
		/// </summary>
		bool AddOrUpdate(TEntity entity);
		bool AddOrUpdate(ISession session, TEntity entity);

		int AddOrUpdateRange(IEnumerable<TEntity> entities);
		int AddOrUpdateRange(ISession session, IEnumerable<TEntity> entities);

		bool Delete(TEntity entity);
		bool Delete(ISession session, TEntity entity);

		int DeleteRange(IEnumerable<TEntity> entities);
		int DeleteRange(ISession session, IEnumerable<TEntity> entities);

		/// <summary>
		/// DeleteAll takes no predicate, so it covers every TEntity rather than a filtered subset.
		/// </summary>
		int DeleteAll();
		int DeleteAll(ISession session);
	}
}
