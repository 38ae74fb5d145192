/*
 * Repository for statistics. It offers single lookups by ID or by Type and a list of every
 * statistic in one category, each built as a predicate handed to the base Get or GetAll.
 */
using System.Collections.Generic;
using Taldaza.Data.Repositories;
using Taldaza.Unity.Data;

namespace Taldaza.Unity.DataProviders.Orm
{
    public class StatisticDataProvider : Repository<Statistic>, IStatisticDataProvider
    {
        public StatisticDataProvider()
        {

        }

        public StatisticDataProvider(Taldaza.Data.IOrm orm) : base(orm)
        {
        }

        public Statistic Get(long id)
        {
            return Get(e => e.ID == id);
        }

        /// <summary>
        /// Type is mapped unique and non-null, so at most one stored statistic can match a given
        /// type.
        /// </summary>
        public Statistic GetByType(int type)
        {
          return Get(e => e.Type == type);
        }

        public IList<Statistic> GetAllByCategoryID(long categoryID)
        {
            return GetAll(e => e.CategoryID == categoryID);
        }
    }
}
