using System;

namespace DominoRun.Data
{
    /// <summary>
    /// Base of the game's entities. The mappings key on the getter of ID declared here.
    /// </summary>
    [Serializable]
    public class BaseEntity
    {
        // Primary key, 0 until stored
        public long ID { get; set; }
    }
}
