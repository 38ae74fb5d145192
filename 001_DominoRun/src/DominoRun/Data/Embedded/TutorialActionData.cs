/*
 * Holds a tutorial action row (owning step, order, step time, integer action type and raw
 * parameter text) and NullProperties, a BaseProperties subclass that declares no properties of its
 * own.
 */
using Taldaza;

namespace DominoRun.Data.Embedded
{
    public class NullProperties : BaseProperties
    {
		public NullProperties()
		{
		}

        public NullProperties(string text) : base(text)
        {
        }
    }
	
    public class TutorialActionData : BaseEntity
    {
        public TutorialActionData()
        {
        }
        
        public long TutorialStepID { get; set; }
        
        public int OrderID { get; set; }
        
        public int StepTime { get; set; }
        
        public int ActionType { get; set; }
        
        public string ActionParameters { get; set; }
    }
}
