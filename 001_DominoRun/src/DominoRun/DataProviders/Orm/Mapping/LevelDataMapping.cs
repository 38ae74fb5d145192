/*
 * Maps LevelData to the "Levels" table, keyed on ID, where ID 0 marks an unsaved level.
 */
using DominoRun.Data.Embedded;
using Taldaza.Data.Mapping;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class LevelDataMapping : TableMapping<LevelData>
    {
        public LevelDataMapping()
        {
            Auto();
            Name("Levels");
            SetPrimaryKey(i => i.ID, 0);
        }
    }
}
