/*
 * Maps ThemeDetailData to the "ThemeDetails" table, keyed on ID, where ID 0 marks an unsaved row.
 */
using DominoRun.Data.Embedded;
using Taldaza.Data.Mapping;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class ThemeDetailMapping : TableMapping<ThemeDetailData>
    {
        public ThemeDetailMapping()
        {
            Auto();
            Name("ThemeDetails");
            SetPrimaryKey(i => i.ID, 0);
        }
    }
}
