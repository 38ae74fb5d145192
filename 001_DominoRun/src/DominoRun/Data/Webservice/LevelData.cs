/*
 * A complete level as exchanged with the web service: the server level fields plus the level's
 * blocks, platform tiles and special objects, annotated for XmlSerializer. The constructor starts
 * all three lists empty, so a new instance can be filled with Add without null checks; the public
 * setters can still replace them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DominoRun.Data.Webservice
{
    /// <summary>
    /// XmlInclude registers GetCompleteLevelByIDResult with XmlSerializer, so that type is
    /// recognised when serializing or deserializing through LevelData.
    /// </summary>
    [Serializable]
    [XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data.Webservice")]
    [XmlIncludeAttribute(typeof(DominoRun.Data.Webservice.GetCompleteLevelByIDResult))]
    public class LevelData : BaseEntity
    {
        public LevelData()
        {
            this.Blocks = new List<BlockData>();
            this.Platforms = new List<PlatformTileData>();
            this.SpecialObjects = new List<SpecialObjectData>();
        }
        
        public long WorldID { get; set; }
        public long ThemeID { get; set; }
        public long OrderID { get; set; }
        public string Name { get; set; }
        
        public int SizeX { get; set; }
        public int SizeY { get; set; }
        public int MaxPushes { get; set; }
        public int AimMoves { get; set; }
        public float AimTime { get; set; }
        public bool IsUnlocked { get; set; }
        
        public string Author { get; set; }
        public long AuthorUserID { get; set; }
        public string Description { get; set; }
        public float AverageRating { get; set; }
        public int RatingVotes { get; set; }
        
        /// <summary>
        /// This is named CreatedTimestamp, while ServerLevelData uses CreationTimestamp, so the two
        /// types don't match by name on this field.
        /// </summary>
        public long CreatedTimestamp { get; set; }
        public long LastUpdateTimestamp { get; set; }
        
        public bool IsVisible { get; set; }
        
        public int Version { get; set; }
        public int Revision { get; set; }
        
        /// <summary>
        /// The array wrapper element uses this class's web service namespace, while each item uses
        /// the Data namespace that BlockData, PlatformTileData and SpecialObjectData declare on
        /// themselves. Changing either namespace breaks the match with the other side of the
        /// exchange.
        /// </summary>
        [XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data")]
        [XmlArrayAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data.Webservice")]
        public List<BlockData> Blocks { get; set; }
        
        [XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data")]
        [XmlArrayAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data.Webservice")]
        public List<PlatformTileData> Platforms { get; set; }
        
        [XmlArrayAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data.Webservice")]
        [XmlArrayItemAttribute(Namespace="http://schemas.datacontract.org/2004/07/DominoRun.Data")]
        public List<SpecialObjectData> SpecialObjects { get; set; }        
    }
}
