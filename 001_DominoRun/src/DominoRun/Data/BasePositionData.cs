/*
 * Base record for content placed on a level grid: the owning level's ID plus integer X and Y cell
 * coordinates, in the XML type namespace its subclasses share.
 */
using System;
using System.Xml.Serialization;

namespace DominoRun.Data
{
    [Serializable]
    [XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data")]
    public class BasePositionData : BaseEntity
    {
        public BasePositionData()
        {
        }
        
        public long LevelID { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }
}
