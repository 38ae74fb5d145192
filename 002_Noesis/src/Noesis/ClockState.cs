/*
 * Noesis clock states, Active 0 through Finished 4, in declared order.
 */
namespace Noesis
{
	public enum ClockState
	{
		Active,
		Paused,
		Filling,
		Stopped,
		Finished
	}
}
