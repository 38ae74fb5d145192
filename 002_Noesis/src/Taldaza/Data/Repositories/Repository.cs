using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Taldaza.Data.Repositories
{
	/// <summary>
	/// Base class for a repository pattern. 
	/// </summary>
	/// <typeparam name="TEntity">Target entity that you going to create repository pattern</typeparam>
	public class Repository<TEntity> : IRepository<TEntity> where TEntity : class
	{
		#region Private members

		private IOrm _orm;

		#endregion

		#region Constructors
		/// <summary>
		/// Creates an instance of Repository<TEntity> with the default <see cref="IOrm"/> provider that was instantiated in
		/// <see cref="IOrmHelper"/>
		/// </summary>
		public Repository()
		{
			this._orm = OrmHelperSingleton.Instance.Orm;
		}

		/// <summary>
		/// Creates an instance of Repository<TEntity> with the given <see cref="IOrm"/> provider
		/// </summary>
		/// <param name="orm"></param>
		public Repository(IOrm orm)
		{
			if (orm == null) throw new ArgumentNullException("orm");
			this._orm = orm;
		}
		#endregion

		#region IRepository<TEntity> members
		/// <summary>
		/// Open an <see cref="ISession"/> that is the ConnectionProvider property knows about.
		/// </summary>
		/// <returns>An instance <see cref="ISession"/>. If unable to connect to target database, Session.IsConnected is false</returns>
		public ISession OpenSession()
		{
			return this._orm.SessionManager.OpenSession();
		}

		/// <summary>
		/// Get a specfic entity based on the given <paramref name="predicate"/>
		/// </summary>
		/// <param name="predicate">Expression func based query predicate</param>
		/// <returns>TEntity or default(TEntity) if nothing was found</returns>
		public TEntity Get(Expression<Func<TEntity, bool>> predicate)
		{
            using (ISession session = OpenSession())
			{
                return Get(session, predicate);
			}
		}

		/// <summary>
		/// Get a specific entity based on the given <paramref name="predicate"/>
		/// </summary>
		/// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
		/// <param name="predicate">Expression func based query predicate</param>
		/// <returns>TEntity or default(TEntity) if nothing was found</returns>
		public TEntity Get(ISession session, Expression<Func<TEntity, bool>> predicate)
		{
			return PostProcessFetch(session.Query<TEntity>().Where(predicate).Take(1).SingleOrDefault());
		}
		
		/// <summary>
		/// Get all entities of specified <typeparamref name="TEntity"/> type
		/// </summary>
		/// <typeparam name="TEntity">The type of entities</typeparam>
		/// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
		public IList<TEntity> GetAll()
		{
            using (ISession session = OpenSession())
			{
                return GetAll(session);
			}
		}

		/// <summary>
		/// Get all entities of specified <typeparamref name="TEntity"/> type
		/// </summary>
		/// <typeparam name="TEntity">The type of entities</typeparam>
		/// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
		/// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
		public IList<TEntity> GetAll(ISession session)
		{
			return PostProcessFetch(session.Query<TEntity>().ToList());
		}

		public IList<TEntity> GetAll(Expression<Func<TEntity, bool>> predicate)
		{
			using (ISession session = OpenSession())
			{
                return GetAll(session, predicate);
			}
		}

		/// <summary>
		/// Get all entities of specified <typeparamref name="TEntity"/> type
		/// </summary>
		/// <typeparam name="TEntity">The type of entities</typeparam>
		/// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
		/// <param name="predicate">Predicate filter defied by a lambda expression</param>
		/// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
		public IList<TEntity> GetAll(ISession session, Expression<Func<TEntity, bool>> predicate)
		{
			return PostProcessFetch(session.Query<TEntity>().Where(predicate).ToList());
		}

		/// <summary>
		/// Get all entities of specified <typeparamref name="TEntity"/> type
		/// </summary>
		/// <typeparam name="TEntity">The type of entities</typeparam>
		/// <param name="orderBy">Order By predicate defined by a lambda expression</param>
		/// <param name="isAscending">True to sort by ascending order, otherwise false for descending order</param>
		/// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
		public IList<TEntity> GetAll(Expression<Func<TEntity, object>> orderBy, bool isAscending)
		{
            using (ISession session = OpenSession())
			{
                return GetAll(session, orderBy, isAscending);
			}
		}

		/// <summary>
		/// Get all entities of specified <typeparamref name="TEntity"/> type
		/// </summary>
		/// <typeparam name="TEntity">The type of entities</typeparam>
		/// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
		/// <param name="orderBy">Order By predicate defined by a lambda expression</param>
		/// <param name="isAscending">True to sort by ascending order, otherwise false for descending order</param>
		/// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
		public IList<TEntity> GetAll(ISession session, Expression<Func<TEntity, object>> orderBy, bool isAscending)
		{
			return PostProcessFetch(session.Query<TEntity>().OrderBy(orderBy, isAscending).ToList());
		}

		/// <summary>
		/// Get all entities of specified <typeparamref name="TEntity"/> type
		/// </summary>
		/// <typeparam name="TEntity">The type of entities</typeparam>
		/// <param name="predicate">Predicate filter defied by a lambda expression</param>
		/// <param name="orderBy">Order By predicate defined by a lambda expression</param>
		/// <param name="isAscending">True to sort by ascending order, otherwise false for descending order</param>
		/// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
		public IList<TEntity> GetAll(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, object>> orderBy, bool isAscending)
		{
            using (ISession session = OpenSession())
			{
                return GetAll(session, predicate, orderBy, isAscending);
			}
		}

		/// <summary>
		/// Get all entities of specified <typeparamref name="TEntity"/> type
		/// </summary>
		/// <typeparam name="TEntity">The type of entities</typeparam>
		/// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
		/// <param name="predicate">Predicate filter defied by a lambda expression</param>
		/// <param name="orderBy">Order By predicate defined by a lambda expression</param>
		/// <param name="isAscending">True to sort by ascending order, otherwise false for descending order</param>
		/// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
		public IList<TEntity> GetAll(ISession session, Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, object>> orderBy, bool isAscending)
		{
			return PostProcessFetch(session.Query<TEntity>().Where(predicate).OrderBy(orderBy, isAscending).ToList());
		}
		
		/// <summary>
		/// Insert or update the specified <paramref name="entity"/> in the database
		/// </summary>
		/// <typeparam name="TEntity">The type of entity</typeparam>
		/// <param name="entity">An instance of the target entity</param>
		/// <returns>True if update was success, otherwise false</returns>
		public bool AddOrUpdate(TEntity entity)
		{
            using (ISession session = OpenSession())
			{
                return AddOrUpdate(session, entity);
			}
		}

		/// <summary>
		/// Insert or update the specified <paramref name="entity"/> in the database
		/// </summary>
		/// <typeparam name="TEntity">The type of entity</typeparam>
		/// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
		/// <param name="entity">An instance of the target entity</param>
		/// <returns>True if update was success, otherwise false</returns>
		public bool AddOrUpdate(ISession session, TEntity entity)
		{
			return session.AddOrUpdate(entity);
		}

		/// <summary>
		/// Insert or update the specified <paramref name="entities"/> in the database
		/// </summary>
		/// <typeparam name="TEntity">The type of entity</typeparam>
		/// <param name="entities">An instance of an enumeration of TEntitys</param>
		/// <returns>Number of updated rows</returns>
		public int AddOrUpdateRange(IEnumerable<TEntity> entities)
		{
            using (ISession session = OpenSession())
			{
                return AddOrUpdateRange(session, entities);
			}
		}

		/// <summary>
		/// Insert or update the specified <paramref name="entities"/> in the database
		/// </summary>
		/// <typeparam name="TEntity">The type of entity</typeparam>
		/// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
		/// <param name="entities">An instance of an enumeration of TEntitys</param>
		/// <returns>Number of updated rows</returns>
		public int AddOrUpdateRange(ISession session, IEnumerable<TEntity> entities)
		{
			return session.AddOrUpdateRange(entities);
		}
		
		/// <summary>
		/// Delete the specified <paramref name="entity"/> in the database
		/// </summary>
		/// <typeparam name="TEntity">The type of entity</typeparam>
		/// <param name="entity">An instance of the target entity</param>
		/// <returns>True if delete was success, otherwise false</returns>
		public bool Delete(TEntity entity)
		{
            using (ISession session = OpenSession())
			{
                return session.Delete(entity);
			}
		}

		/// <summary>
		/// Delete the specified <paramref name="entity"/> in the database
		/// </summary>
		/// <typeparam name="TEntity">The type of entity</typeparam>
		/// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
		/// <param name="entity">An instance of the target entity</param>
		/// <returns>True if delete was success, otherwise false</returns>
		public bool Delete(ISession session, TEntity entity)
		{
            return session.Delete(entity);
		}

		/// <summary>
		/// Delete the specified <paramref name="entities"/> in the database
		/// </summary>
		/// <typeparam name="TEntity">The type of entity</typeparam>
		/// <param name="entities">An instance of an enumeration of TEntities</param>
		/// <returns>Number of deleted rows</returns>
		public int DeleteRange(IEnumerable<TEntity> entities)
		{
			using (ISession session = OpenSession())
			{
				return DeleteRange(session, entities);
			}
		}

		/// <summary>
		/// Delete the specified <paramref name="entities"/> in the database
		/// </summary>
		/// <typeparam name="TEntity">The type of entity</typeparam>
		/// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
		/// <param name="entities">An instance of an enumeration of TEntities</param>
		/// <returns>Number of deleted rows</returns>
		public int DeleteRange(ISession session, IEnumerable<TEntity> entities)
		{
			return session.DeleteRange(entities);
		}

		/// <summary>
		/// Delete all entities of the specified <typeparamref name="TEntity"/> type
		/// </summary>
		/// <typeparam name="TEntity">The type of entity</typeparam>
		/// <returns>Number of deleted rows</returns>
		public int DeleteAll()
		{
			using (ISession session = OpenSession())
			{
				return DeleteAll(session);
			}
		}

		/// <summary>
		/// Delete all entities of the specified <typeparamref name="TEntity"/> type
		/// </summary>
		/// <typeparam name="TEntity">The type of entity</typeparam>
		/// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
		/// <returns>Number of deleted rows</returns>
		public int DeleteAll(ISession session)
		{
			return session.DeleteAll<TEntity>();
		}
		#endregion

		#region Virtual methods.
		/// <summary>
		/// Enable you to post process Get call e.g. tweak or decorate the entity before returning it back to caller.
		/// Best to implement if you want to pursuit a 'Load on Demand' technique to load 
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		protected virtual TEntity PostProcessFetch(TEntity entity)
		{
			return entity;
		}

		protected virtual IList<TEntity> PostProcessFetch(IList<TEntity> entityList)
		{
			return entityList;
		}
		#endregion
	}
}
