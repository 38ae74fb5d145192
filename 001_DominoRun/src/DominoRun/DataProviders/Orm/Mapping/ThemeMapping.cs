/*
 * Maps ThemeData to the "Themes" table, keyed on ID, where ID 0 marks an unsaved theme.
 */
using DominoRun.Data.Embedded;
using Taldaza.Data.Mapping;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class ThemeMapping : TableMapping<ThemeData>
    {
        public ThemeMapping()
        {
            Auto();
            Name("Themes");
            SetPrimaryKey(i => i.ID, 0);
        }
    }
}
