/*
 * A property set holding a world ID; the text constructor only forwards to BaseProperties.
 */
using Taldaza;
namespace DominoRun.Data.Embedded
{
    public class LevelSolutionWorldProperties : BaseProperties
    {
        #region Constructors
        
        public LevelSolutionWorldProperties()
        {
        }
        
        public LevelSolutionWorldProperties(string text) : base(text)
        {
        }
        
        #endregion Constructors
        
        #region Properties
        
        /// <summary>
        /// The setter is private, so outside code can read WorldID but not assign it.
        /// </summary>
        public long WorldID { get; private set; }
        
        #endregion Properties
    }
}
