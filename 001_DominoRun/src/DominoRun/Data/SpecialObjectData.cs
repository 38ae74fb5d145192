/*
 * A special object on a level grid: an integer type and a Properties string on top of the
 * inherited position.
 */
using System;
using System.Xml.Serialization;

namespace DominoRun.Data
{
    [Serializable]
    [XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data")]
    public class SpecialObjectData : BasePositionData
    {
        public SpecialObjectData()
        {
        }

        public SpecialObjectData(SpecialObjectType type)
        {
            Type = (int)type;
        }

        /// <summary>
        /// This chains to the type-only constructor first, then sets X, Y and the properties text.
        /// LevelID stays 0.
        /// </summary>
        public SpecialObjectData(SpecialObjectType type, Index index, string properties) : this(type)
        {
            X = index.X;
            Y = index.Y;
            Properties = properties;
        }

        public int Type { get; set; }
        
        public string Properties { get; set; }
    }    
}
