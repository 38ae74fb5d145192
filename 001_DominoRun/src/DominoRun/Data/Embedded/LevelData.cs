/*
 * Client-side level record: identity and ordering, grid size, push and aim limits, personal bests
 * with medal and score, author and description, win, loss and rating counts, version numbers, and
 * a free-form Properties string. Every member is a virtual auto-property with no logic.
 */
namespace DominoRun.Data.Embedded
{
    public class LevelData : BaseEntity
    {
        public LevelData()
        {
        }
        
        public virtual long WorldID { get; set; }
        public virtual long ThemeID { get; set; }
        public virtual long OrderID { get; set; }
        public virtual string Name { get; set; }
        
        public virtual int SizeX { get; set; }
        public virtual int SizeY { get; set; }
        public virtual int MaxPushes { get; set; }
        public virtual int AimMoves { get; set; }
        public virtual float AimTime { get; set; }
        public virtual bool IsUnlocked { get; set; }
        
        public virtual float BestTime { get; set; }
        public virtual int BestMoves { get; set; }
        public virtual int Score { get; set; }
        public virtual int Medal { get; set; }
        
        public virtual string Author { get; set; }
        
        public virtual string Description { get; set; }
        
        public virtual long ReferenceID { get; set; }
        
        public virtual int WinCount { get; set; }
        public virtual int LostCount { get; set; }
        public virtual int Rating { get; set; }
        
        public virtual int Version { get; set; }
        public virtual int Revision { get; set; }
        
        /// <summary>
        /// This is a plain string; nothing in this class parses it.
        /// </summary>
        public virtual string Properties { get; set; }
    }
}
