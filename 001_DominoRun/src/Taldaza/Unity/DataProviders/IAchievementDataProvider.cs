/*
 * Binds the category item storage contract to Achievement without adding members.
 */
using Taldaza.Unity.Data;


namespace Taldaza.Unity.DataProviders
{
	public interface IAchievementDataProvider : IStorageBaseCategoryItemDataProvider<Achievement>
	{
	}
}
