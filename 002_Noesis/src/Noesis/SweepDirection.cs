/*
 * Noesis arc sweep directions, Counterclockwise (0) and Clockwise (1).
 */
namespace Noesis
{
	public enum SweepDirection
	{
		Counterclockwise,
		Clockwise
	}
}
