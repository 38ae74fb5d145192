/*
 * Maps StoreItemData to the "StoreItems" table, keyed on ID, where ID 0 marks an unsaved item.
 */
using DominoRun.Data.Embedded;
using Taldaza.Data.Mapping;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class StoreItemDataMapping : TableMapping<StoreItemData>
    {
        public StoreItemDataMapping()
        {
            Auto();
            Name("StoreItems");
            SetPrimaryKey(i => i.ID, 0);
        }
    }
}
