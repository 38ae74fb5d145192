/*
 * Repository for achievements. It offers single lookups by ID or by Type and a list of every
 * achievement in one category, each built as a predicate handed to the base Get or GetAll.
 */
using System.Collections.Generic;
using Taldaza.Data.Repositories;
using Taldaza.Unity.Data;

namespace Taldaza.Unity.DataProviders.Orm
{
    public class AchievementDataProvider : Repository<Achievement>, IAchievementDataProvider
    {
        public AchievementDataProvider()
        {

        }

        public AchievementDataProvider(Taldaza.Data.IOrm orm) : base(orm)
        {
        }

        public Achievement Get(long id)
        {
            return Get(e => e.ID == id);
        }

        /// <summary>
        /// Type is mapped unique and non-null, so at most one stored achievement can match a given
        /// type.
        /// </summary>
        public Achievement GetByType(int type)
        {
          return Get(e => e.Type == type);
        }

        public IList<Achievement> GetAllByCategoryID(long categoryID)
        {
            return GetAll(e => e.CategoryID == categoryID);
        }
    }
}
