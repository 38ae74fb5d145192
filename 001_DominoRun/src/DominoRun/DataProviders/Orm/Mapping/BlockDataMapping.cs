/*
 * Maps BlockData to the "Blocks" table, keyed on ID, where ID 0 marks an unsaved entry.
 */
using DominoRun.Data;
using Taldaza.Data.Mapping;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class BlockDataMapping : TableMapping<BlockData>
    {
        public BlockDataMapping()
        {
            Auto();
            Name("Blocks");
            SetPrimaryKey(i => i.ID, 0);
        }
    }
}
