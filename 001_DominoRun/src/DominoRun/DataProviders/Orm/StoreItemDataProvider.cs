/*
 * Gives store items the generic repository operations, bound to the ORM instance held by the
 * shared helper singleton.
 */
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza.Data;
using Taldaza.Data.Repositories;

namespace DominoRun.DataProviders.Orm
{
    public class StoreItemDataProvider : Repository<StoreItemData>, IStoreItemDataProvider
    {
		public StoreItemDataProvider()
			: base(OrmHelperSingleton.Instance.Orm)
		{
		}
    }
}
