/*
 * Generic storage contract over BaseEntity: get one by long ID or get all, and add or update or
 * delete single items, ranges or everything, with bool or int results.
 */
using System.Collections.Generic;
using Taldaza.Unity.Data;


namespace Taldaza.Unity.DataProviders
{
	public interface IStorageBaseDataProvider<TEntity> where TEntity : BaseEntity
	{
		TEntity Get(long id);
		IList<TEntity> GetAll();
		bool AddOrUpdate(TEntity entity);
		int AddOrUpdateRange(IEnumerable<TEntity> entities);
		bool Delete(TEntity entity);
		int DeleteRange(IEnumerable<TEntity> entities);
		int DeleteAll();
	}
}
