/*
 * Binds the category storage contract to AchievementCategory without adding members.
 */
using Taldaza.Unity.Data;


namespace Taldaza.Unity.DataProviders
{
	public interface IAchievementCategoryDataProvider : IStorageBaseCategoryDataProvider<AchievementCategory>
	{
	}
}
