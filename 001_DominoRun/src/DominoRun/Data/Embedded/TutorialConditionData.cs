/*
 * Tutorial condition row: owning step ID, step time, integer condition type and raw parameter
 * text. Unlike the action row, it has no OrderID.
 */
namespace DominoRun.Data.Embedded
{
    public class TutorialConditionData : BaseEntity
    {
        public TutorialConditionData()
        {
        }
        
        public long TutorialStepID { get; set; }
        public int StepTime { get; set; }
        public int ConditionType { get; set; }
        public string ConditionParameters { get; set; }
    }
}
