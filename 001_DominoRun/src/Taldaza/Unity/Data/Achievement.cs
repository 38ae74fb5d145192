namespace Taldaza.Unity.Data
{
    public class Achievement : BaseCategoryItem
    {
        // Current progress
        public virtual long CurrentValue { get; set; }
        // Value to unlock
        public virtual long MaxValue { get; set; }
        // Hidden
        public virtual bool IsHidden { get; set; }
        // Unlocked
        public virtual bool IsUnlocked { get; set; }
        // Unlock Timestamp (UTC)
        public virtual long UnlockTimestamp { get; set; }
        // Android Id
        public virtual string AndroidID { get; set; }
        // iOS Id
        public virtual string IosID { get; set; }
        // Other data required for unlocking
        public virtual string Parameters { get; set; }        
    }
}
