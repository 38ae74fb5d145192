/*
 * Maps StatisticCategory to the StatisticCategories table. Auto() maps its columns and ID is the
 * primary key.
 */
using Taldaza.Data.Mapping;
using Taldaza.Unity.Data;

namespace Taldaza.Unity.DataProviders.Orm.Mappings
{
    public class StatisticCategoryMapping : TableMapping<StatisticCategory>
    {
        public StatisticCategoryMapping()
        {
            Auto();

            Name("StatisticCategories");
            SetPrimaryKey(sc => sc.ID, 0L);
        }
    }
}
