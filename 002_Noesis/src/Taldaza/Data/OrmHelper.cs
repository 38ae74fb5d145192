using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Taldaza.Data
{
    /// <summary>
    /// Provide a running <see cref="IOrm"/> instance for general usage. Normally one time initialization is enough. 
    /// This should be a static singleton so that there is only one instance of class instantiated per AppDomain.
    /// How you store the singelton instance for easy access like through a property is totally up to the consumer implementation.
    /// </summary>
    public class OrmHelper : IOrmHelper
    {
        #region Constructors

        public OrmHelper()
        {
        }

        public OrmHelper(IOrm orm)
        {
            if (orm == null) throw new ArgumentNullException("orm");
            Orm = orm;
        }

        #endregion

        #region IOrmHelper members
        /// <summary>
        /// Gets instance of <see cref="IOrm"/> 
        /// </summary>
        public IOrm Orm { get; private set; }

        /// <summary>
        /// Will initialize <see cref="IOrm"/> instance by the given <paramref name="dialect"/> and <paramref name="connectionString"/> string.
        /// This method must be called only once and used globally.
        /// </summary>
        /// <param name="dialect"><see cref="IOrm"/> dialect i.e. Sqlite, MySQL, PostgreSQL, Oracle. More dialects will added in the future</param>
        /// <param name="ormAssembly"></param>
        /// <param name="connectionString">The connection string that points to the database with appropriate credentials</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dialect"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="dialect"/> is empty</exception>
        public void Initialize(string dialect, Assembly ormAssembly, string connectionString)
        {
            Configuration c = new Configuration(connectionString);
            c.MappingStore.DiscoverMappings();
            this.Orm = Taldaza.Data.Orm.GetOrm(dialect, ormAssembly, c);
        }

        /// <summary>
        /// Will initialize <see cref="IOrm"/> instance by the given <paramref name="dialect"/> and <paramref name="connectionString"/> string.
        /// This method must be called only once and used globally.
        /// </summary>
        /// <param name="dialect"><see cref="IOrm"/> dialect i.e. Sqlite, MySQL, PostgreSQL, Oracle. More dialects will added in the future</param>
        /// <param name="ormAssembly"></param>
        /// <param name="mappingsAssembly"></param>
        /// <param name="connectionString">The connection string that points to the database with appropriate credentials</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="dialect"/> is null.</exception>
        /// <exception cref="ArgumentException">Parameter <paramref name="dialect"/> is empty</exception>
        public void Initialize(string dialect, Assembly ormAssembly, Assembly mappingsAssembly, string connectionString)
        {
            Configuration c = new Configuration(connectionString);
            c.MappingStore.DiscoverMappings(mappingsAssembly);
            this.Orm = Taldaza.Data.Orm.GetOrm(dialect, ormAssembly, c);
        }

        /// <summary>
        /// Get a specfic entity based on the given <paramref name="predicate"/>
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity</typeparam>
        /// <param name="predicate">Expression func based query predicate</param>
        /// <returns>TEntity or default(TEntity) if nothing was found</returns>
        public TEntity Get<TEntity>(Expression<Func<TEntity, bool>> predicate)
        {
            using (ISession session = OpenSession())
            {
                return Get(session, predicate);
            }
        }

        /// <summary>
        /// Get a specific entity based on the given <paramref name="predicate"/>
        /// </summary>
        /// <typeparam name="TEntity">The type of the entity</typeparam>
        /// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
        /// <param name="predicate">Expression func based query predicate</param>
        /// <returns>TEntity or default(TEntity) if nothing was found</returns>
        public TEntity Get<TEntity>(ISession session, Expression<Func<TEntity, bool>> predicate)
        {
            return session.Query<TEntity>().Where(predicate).SingleOrDefault();
        }

        /// <summary>
        /// Get all entities of specified <typeparamref name="TEntity"/> type
        /// </summary>
        /// <typeparam name="TEntity">The type of entities</typeparam>
        /// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
        public IList<TEntity> GetAll<TEntity>()
        {
            using (ISession session = OpenSession())
            {
                return GetAll<TEntity>(session);
            }
        }

        /// <summary>
        /// Get all entities of specified <typeparamref name="TEntity"/> type
        /// </summary>
        /// <typeparam name="TEntity">The type of entities</typeparam>
        /// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
        /// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
        public IList<TEntity> GetAll<TEntity>(ISession session)
        {
            return session.Query<TEntity>().ToList();
        }

        /// <summary>
        /// Get all entities of specified <typeparamref name="TEntity"/> type
        /// </summary>
        /// <typeparam name="TEntity">The type of entities</typeparam>
        /// <param name="predicate">Predicate filter defied by a lambda expression</param>
        /// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
        public IList<TEntity> GetAll<TEntity>(Expression<Func<TEntity, bool>> predicate)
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
        public IList<TEntity> GetAll<TEntity>(ISession session, Expression<Func<TEntity, bool>> predicate)
        {
            return session.Query<TEntity>().Where(predicate).ToList();
        }

        /// <summary>
        /// Get all entities of specified <typeparamref name="TEntity"/> type
        /// </summary>
        /// <typeparam name="TEntity">The type of entities</typeparam>
        /// <param name="orderBy">Order By predicate defined by a lambda expression</param>
        /// <param name="isAscending">True to sort by ascending order, otherwise false for descending order</param>
        /// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
        public IList<TEntity> GetAll<TEntity>(Expression<Func<TEntity, object>> orderBy, bool isAscending)
        {
            using (ISession session = OpenSession())
            {
                return GetAll<TEntity>(session, orderBy, isAscending);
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
        public IList<TEntity> GetAll<TEntity>(ISession session, Expression<Func<TEntity, object>> orderBy, bool isAscending)
        {
            return session.Query<TEntity>().OrderBy(orderBy, isAscending).ToList();
        }

        /// <summary>
        /// Get all entities of specified <typeparamref name="TEntity"/> type
        /// </summary>
        /// <typeparam name="TEntity">The type of entities</typeparam>
        /// <param name="predicate">Predicate filter defied by a lambda expression</param>
        /// <param name="orderBy">Order By predicate defined by a lambda expression</param>
        /// <param name="isAscending">True to sort by ascending order, otherwise false for descending order</param>
        /// <returns>List of entities in a <see cref="IList{TEntity}"/> or an empty list</returns>
        public IList<TEntity> GetAll<TEntity>(Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, object>> orderBy, bool isAscending)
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
        public IList<TEntity> GetAll<TEntity>(ISession session, Expression<Func<TEntity, bool>> predicate, Expression<Func<TEntity, object>> orderBy, bool isAscending)
        {
            return session.Query<TEntity>().Where(predicate).OrderBy(orderBy, isAscending).ToList();
        }

        /// <summary>
        /// Insert or update the specified <paramref name="entity"/> in the database
        /// </summary>
        /// <typeparam name="TEntity">The type of entity</typeparam>
        /// <param name="entity">An instance of the target entity</param>
        /// <returns>True if update was success, otherwise false</returns>
        public bool AddOrUpdate<TEntity>(TEntity entity)
        {
            using (ISession session = OpenSession())
            {
                return AddOrUpdate<TEntity>(session, entity);
            }
        }

        /// <summary>
        /// Insert or update the specified <paramref name="entity"/> in the database
        /// </summary>
        /// <typeparam name="TEntity">The type of entity</typeparam>
        /// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
        /// <param name="entity">An instance of the target entity</param>
        /// <returns>True if update was success, otherwise false</returns>
        public bool AddOrUpdate<TEntity>(ISession session, TEntity entity)
        {
            return session.AddOrUpdate(entity);
        }

        /// <summary>
        /// Insert or update the specified <paramref name="entities"/> in the database
        /// </summary>
        /// <typeparam name="TEntity">The type of entity</typeparam>
        /// <param name="entities">An instance of an enumeration of TEntitys</param>
        /// <returns>Number of updated rows</returns>
        public int AddOrUpdateRange<TEntity>(IEnumerable<TEntity> entities)
        {
            using (ISession session = OpenSession())
            {
                return AddOrUpdateRange<TEntity>(session, entities);
            }
        }

        /// <summary>
        /// Insert or update the specified <paramref name="entities"/> in the database
        /// </summary>
        /// <typeparam name="TEntity">The type of entity</typeparam>
        /// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
        /// <param name="entities">An instance of an enumeration of TEntitys</param>
        /// <returns>Number of updated rows</returns>
        public int AddOrUpdateRange<TEntity>(ISession session, IEnumerable<TEntity> entities)
        {
            return session.AddOrUpdateRange(entities);
        }

        /// <summary>
        /// Delete the specified <paramref name="entity"/> in the database
        /// </summary>
        /// <typeparam name="TEntity">The type of entity</typeparam>
        /// <param name="entity">An instance of the target entity</param>
        /// <returns>True if delete was success, otherwise false</returns>
        public bool Delete<TEntity>(TEntity entity)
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
        public bool Delete<TEntity>(ISession session, TEntity entity)
        {
            return session.Delete(entity);
        }

        /// <summary>
        /// Delete the specified <paramref name="entities"/> in the database
        /// </summary>
        /// <typeparam name="TEntity">The type of entity</typeparam>
        /// <param name="entities">An instance of an enumeration of TEntities</param>
        /// <returns>Number of deleted rows</returns>
        public int DeleteRange<TEntity>(IEnumerable<TEntity> entities)
        {
            using (ISession session = OpenSession())
            {
                return DeleteRange<TEntity>(session, entities);
            }
        }

        /// <summary>
        /// Delete the specified <paramref name="entities"/> in the database
        /// </summary>
        /// <typeparam name="TEntity">The type of entity</typeparam>
        /// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
        /// <param name="entities">An instance of an enumeration of TEntities</param>
        /// <returns>Number of deleted rows</returns>
        public int DeleteRange<TEntity>(ISession session, IEnumerable<TEntity> entities)
        {
            return session.DeleteRange(entities);
        }
        
        /// <summary>
        /// Delete all entities of the specified <typeparamref name="TEntity"/> type
        /// </summary>
        /// <typeparam name="TEntity">The type of entity</typeparam>
        /// <returns>Number of deleted rows</returns>
        public int DeleteAll<TEntity>()
        {
            using (ISession session = OpenSession())
            {
                return DeleteAll<TEntity>(session);
            }
        }

        /// <summary>
        /// Delete all entities of the specified <typeparamref name="TEntity"/> type
        /// </summary>
        /// <typeparam name="TEntity">The type of entity</typeparam>
        /// <param name="session">An instance of <see cref="ISession"/>. Meaning that you control when to open and dispose nad of the session. Transaction based.</param>
        /// <returns>Number of deleted rows</returns>
        public int DeleteAll<TEntity>(ISession session)
        {
            return session.DeleteAll<TEntity>();
        }
        #endregion

        private ISession OpenSession()
        {
            return Orm.SessionManager.OpenSession();
        }
    }
}
