/*
 * Server-side level record with the client level's layout fields, plus author user ID, average
 * rating, vote count, creation and update timestamps, and a visibility flag. It has no best-result
 * or medal fields.
 */
using System;

namespace DominoRun.Data.Server
{
    public class ServerLevelData : BaseEntity
    {
        public ServerLevelData()
        {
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
        /// <summary>
        /// The rating here is a float average with a vote count, while the client LevelData keeps a
        /// single int Rating.
        /// </summary>
        public float AverageRating { get; set; }
        public int RatingVotes { get; set; }
        
        /// <summary>
        /// Timestamps are longs here, while User keeps its times as strings.
        /// </summary>
        public long CreationTimestamp { get; set; }
        public long LastUpdateTimestamp { get; set; }
        
        public bool IsVisible { get; set; }
        
        public int Version { get; set; }
        public int Revision { get; set; }
        
    }
}
