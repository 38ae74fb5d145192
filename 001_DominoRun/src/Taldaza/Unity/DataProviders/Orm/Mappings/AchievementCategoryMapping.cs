/*
 * Maps AchievementCategory to the AchievementCategories table. Auto() maps its columns and ID is
 * the primary key.
 */
using Taldaza.Data.Mapping;
using Taldaza.Unity.Data;

namespace Taldaza.Unity.DataProviders.Orm.Mappings
{
    public class AchievementCategoryMapping : TableMapping<AchievementCategory>
    {
        public AchievementCategoryMapping()
        {
            Auto();

            Name("AchievementCategories");
            SetPrimaryKey(ac => ac.ID, 0L);
        }
    }
}
