/*
 * Storage provider over BaseCategoryItem entities that adds lookup by int type and listing every
 * item of a category ID.
 */
using System.Collections.Generic;
using Taldaza.Unity.Data;


namespace Taldaza.Unity.DataProviders
{
	public interface IStorageBaseCategoryItemDataProvider<TEntity> : IStorageBaseDataProvider<TEntity> where TEntity : BaseCategoryItem
	{
		TEntity GetByType(int type);
		IList<TEntity> GetAllByCategoryID(long categoryID);
	}
}
