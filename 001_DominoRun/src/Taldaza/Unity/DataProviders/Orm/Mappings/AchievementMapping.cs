/*
 * Maps Achievement to the Achievements table with ID as primary key, then tightens the Type
 * column.
 */
using System;
using Taldaza.Data.Mapping;
using Taldaza.Unity.Data;

namespace Taldaza.Unity.DataProviders.Orm.Mappings
{
    public class AchievementMapping : TableMapping<Achievement>
    {
        public AchievementMapping()
        {
            Auto();

            Name("Achievements");
            SetPrimaryKey(achievement => achievement.ID, 0L);

            // Type must be set and unique, so no two achievements share a type, which is what
            // GetByType relies on.
            Column(achievement => achievement.Type, type =>
            {
                type.NotNullable();
                type.Unique();
            });
        }
    }
}
