/*
 * Maps PlatformTileData to the "PlatformTiles" table, keyed on ID, where ID 0 marks an unsaved
 * tile.
 */
using DominoRun.Data;
using Taldaza.Data.Mapping;

namespace DominoRun.DataProviders.Orm.Mapping
{
    public class PlatformTileDataMapping : TableMapping<PlatformTileData>
    {
        public PlatformTileDataMapping()
        {
            Auto();
            Name("PlatformTiles");
            SetPrimaryKey(i => i.ID, 0);
        }
    }
}
