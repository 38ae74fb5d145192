/*
 * Tutorial record tied to a level through LevelID, with a name, an integer type and a completion
 * flag.
 */
namespace DominoRun.Data.Embedded
{
    public class TutorialData : BaseEntity
    {
        public TutorialData()
        {
        }
        
		public long LevelID { get; set; }
        public string Name { get; set; }
        public int TutorialType { get; set; }
        public bool WasCompleted { get; set; }
        
    }
}
