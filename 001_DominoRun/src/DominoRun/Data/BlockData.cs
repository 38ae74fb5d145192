/*
 * A block placed on a level grid, adding an integer Type to the inherited position; one
 * constructor fills both from an Index and a BlockType.
 */
using System;
using System.Xml.Serialization;

namespace DominoRun.Data
{
    [Serializable]
    [XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data")]
    public class BlockData : BasePositionData
    {
        public BlockData()
        {
        }

        public BlockData(Index index, BlockType typeValue)
        {
            X = index.X;
            Y = index.Y;
            // The enum is stored as its int value, so the serialized data carries the number.
            // LevelID keeps its default of 0.
            Type = (int)typeValue;
        }
        
        public int Type { get; set; }
    }    
}
