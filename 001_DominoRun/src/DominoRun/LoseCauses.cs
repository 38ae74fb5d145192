/*
 * Each cause has its own bit; causes 2 and 16 together give 18.
 */
namespace DominoRun
{
	public enum LoseCauses
	{
		None = 0,
		NotAllStonesResting = 1,
		FinisherWasNotLast = 2,
		BlockDestroyed = 4,
		BlockLostInSpace = 8,
		FinisherMustFallFlat = 16
	}
}
