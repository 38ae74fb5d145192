/*
 * Binds the category storage contract to StatisticCategory without adding members.
 */
using Taldaza.Unity.Data;


namespace Taldaza.Unity.DataProviders
{
	public interface IStatisticCategoryDataProvider : IStorageBaseCategoryDataProvider<StatisticCategory>
	{
	}
}
