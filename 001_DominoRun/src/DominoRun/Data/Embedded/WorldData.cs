/*
 * Client-side world record: theme, name, type, order, unlock flag, per-medal counts, level count,
 * score, version and per-platform leaderboard IDs. All members are virtual auto-properties.
 */
namespace DominoRun.Data.Embedded
{
    public class WorldData : BaseEntity
    {
        public WorldData()
        {
        }
        
        public virtual long ThemeID { get; set; }
        public virtual string Name { get; set; }
        
        public virtual int WorldType { get; set; }
        
        public virtual long OrderID { get; set; }
        
        public virtual bool IsUnlocked { get; set; }
        
        /// <summary>
        /// These are five separate counters, one per medal level including none. Nothing here keeps
        /// their sum equal to LevelCount.
        /// </summary>
        public virtual int NoMedals { get; set; }
        public virtual int BronzeMedals { get; set; }
        public virtual int SilverMedals { get; set; }
        public virtual int GoldMedals { get; set; }
        public virtual int PlatinumMedals { get; set; }
        public virtual int LevelCount { get; set; }
        public virtual int Score { get; set; }
        
		public virtual int Version { get; set; }
		
		public virtual string AndroidLeaderboardID { get; set; }
		public virtual string IosLeaderboardID { get; set; }
    }
}
