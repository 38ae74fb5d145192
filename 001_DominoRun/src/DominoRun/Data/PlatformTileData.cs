/*
 * A platform tile on a level grid that adds no fields to its position. One constructor takes X and
 * Y from an Index and leaves LevelID at 0.
 */
using System;
using System.Xml.Serialization;

namespace DominoRun.Data
{
    [Serializable]
    [XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data")]
    public class PlatformTileData : BasePositionData
    {
        public PlatformTileData()
        {
        }

        public PlatformTileData(Index index)
        {
            X = index.X;
            Y = index.Y;
        }
    }
}
