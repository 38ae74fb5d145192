/*
 * Gives each concrete repository type a static Instance by delegating to a SingletonComponent
 * field, which is separate for every TRepository and TEntity pair.
 */
namespace Taldaza.Data.Repositories
{
	public abstract class RepositorySingleton<TRepository, TEntity> : Repository<TEntity>, IRepository<TEntity>
		where TRepository : Repository<TEntity> where TEntity : class
	{
		public static TRepository Instance
		{
			get
			{
				return _singleton.Instance;
			}
		}

		private static SingletonComponent<TRepository> _singleton = new SingletonComponent<TRepository>();
	}
}
