/*
 * Repository for statistic categories. It wraps the base predicate lookup in two single-record
 * queries, one by ID and one by category number.
 */
using Taldaza.Data.Repositories;
using Taldaza.Unity.Data;

namespace Taldaza.Unity.DataProviders.Orm
{
    public class StatisticCategoryDataProvider : Repository<StatisticCategory>, IStatisticCategoryDataProvider
    {
        public StatisticCategoryDataProvider()
        {

        }

        public StatisticCategoryDataProvider(Taldaza.Data.IOrm orm) : base(orm)
        {
        }

        public StatisticCategory Get(long id)
        {
            return Get(sc => sc.ID == id);
        }

        /// <summary>
        /// Matches on the Category number, not on the ID; what comes back on no match is up to the
        /// base Get.
        /// </summary>
        public StatisticCategory GetByCategory(int category)
        {
          return Get(sc => sc.Category == category);
        }
    }
}
