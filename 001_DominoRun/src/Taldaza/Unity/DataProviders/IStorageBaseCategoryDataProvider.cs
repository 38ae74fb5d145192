/*
 * Storage provider over BaseCategory entities that adds lookup by an int category.
 */
using Taldaza.Unity.Data;


namespace Taldaza.Unity.DataProviders
{
	public interface IStorageBaseCategoryDataProvider<TEntity> : IStorageBaseDataProvider<TEntity> where TEntity : BaseCategory
	{
		TEntity GetByCategory(int category);
	}
}
