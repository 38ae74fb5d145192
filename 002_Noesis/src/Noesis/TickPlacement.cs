/*
 * Noesis tick placements None, TopLeft, BottomRight and Both, numbered 0 to 3.
 */
namespace Noesis
{
	public enum TickPlacement
	{
		None,
		TopLeft,
		BottomRight,
		Both
	}
}
