/*
 * A property set for a start-menu entry: a grid Index and a TargetDirection, with IndexX and
 * IndexY as flat views of the Index.
 */
using Taldaza;
namespace DominoRun.Data.Embedded
{
    public class LevelStartMenuProperties : BaseProperties
    {
        public LevelStartMenuProperties()
        {
        }
        
        public LevelStartMenuProperties(string text) : base(text)
        {
        }
        
        public virtual Index Index { get; set; }
        public virtual Direction TargetDirection { get; set;}
        
        /// <summary>
        /// This stores nothing itself; it reads Index and, on set, replaces it with a new Index
        /// that keeps the other coordinate. Setting IndexX and then IndexY therefore builds two new
        /// Index values in turn.
        /// </summary>
        [PropertiesIgnore]
        public int IndexX
        {
            get
            {
                return Index.X;
            }
            set
            {
                Index = new Index(value, Index.Y);
            }
        }
        
        [PropertiesIgnore]
        public int IndexY
        {
            get
            {
                return Index.Y;
            }
            set
            {
                Index = new Index(Index.X, value);
            }
        }
    }
}
