/*
 * An ordered step of a tutorial: owning TutorialID, name and OrderID.
 */
namespace DominoRun.Data.Embedded
{
    public class TutorialStepData : BaseEntity
    {
        public TutorialStepData()
        {
        }
        
		public long TutorialID { get; set; }
        public string Name { get; set; }
        public long OrderID { get; set; }
    }
}
