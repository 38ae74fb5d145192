/*
 * Maps Statistic to the Statistics table with ID as primary key and a tightened Type column.
 */
using System;
using Taldaza.Data.Mapping;
using Taldaza.Unity.Data;

namespace Taldaza.Unity.DataProviders.Orm.Mappings
{
    public class StatisticMapping : TableMapping<Statistic>
    {
        public StatisticMapping()
        {
            Auto();

            Name("Statistics");
            SetPrimaryKey(stat => stat.ID, 0L);

            // A non-null, unique Type allows at most one statistic per type, which suits
            // GetByType.
            Column(stat => stat.Type, type =>
            {
                type.NotNullable();
                type.Unique();
            });
        }
    }
}
