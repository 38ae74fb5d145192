/*
 * Noesis virtual navigation events, ControlTabNext 0 through DirectionalDown 7.
 */
namespace Noesis
{
	public enum VirtualEvent
	{
		ControlTabNext,
		ControlTabPrev,
		DirectionalTabNext,
		DirectionalTabPrev,
		DirectionalLeft,
		DirectionalRight,
		DirectionalUp,
		DirectionalDown
	}
}
