/*
 * Maps SpecialObjectData to the "SpecialObjects" table, keyed on ID, where ID 0 marks an unsaved
 * object.
 */
using DominoRun.Data;
using Taldaza.Data.Mapping;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class SpecialObjectDataMapping : TableMapping<SpecialObjectData>
    {
        public SpecialObjectDataMapping()
        {
            Auto();
            Name("SpecialObjects");
            SetPrimaryKey(i => i.ID, 0);
        }
    }
}
