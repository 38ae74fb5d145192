/*
 * A platform tile whose type, and therefore its material, is Standard.
 */
using DominoRun.Data;

namespace DominoRun.GameObjects
{
    public class PlatformTile : BasePlatformTile
    {
        public override PlatformTileType Type
        {
            get { return PlatformTileType.Standard; }
        }
    }
}
