/*
 * Repository for achievement categories. It wraps the base predicate lookup in two single-record
 * queries, one by ID and one by category number.
 */
using Taldaza.Data.Repositories;
using Taldaza.Unity.Data;

namespace Taldaza.Unity.DataProviders.Orm
{
    public class AchievementCategoryDataProvider : Repository<AchievementCategory>, IAchievementCategoryDataProvider
    {
        public AchievementCategoryDataProvider()
        {

        }

        public AchievementCategoryDataProvider(Taldaza.Data.IOrm orm) : base(orm)
        {
        }

        public AchievementCategory Get(long id)
        {
            return Get(ac => ac.ID == id);
        }

        /// <summary>
        /// Matches on the Category number, not on the ID; what comes back when nothing matches is
        /// up to the base Get.
        /// </summary>
        public AchievementCategory GetByCategory(int category)
        {
          return Get(ac => ac.Category == category);
        }
    }
}
