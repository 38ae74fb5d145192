/*
 * Binds the category item storage contract to Statistic without adding members.
 */
using Taldaza.Unity.Data;


namespace Taldaza.Unity.DataProviders
{
	public interface IStatisticDataProvider : IStorageBaseCategoryItemDataProvider<Statistic>
	{
	}
}
