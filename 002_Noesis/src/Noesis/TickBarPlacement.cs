/*
 * Noesis tick bar sides Left, Top, Right and Bottom, numbered 0 to 3.
 */
namespace Noesis
{
	public enum TickBarPlacement
	{
		Left,
		Top,
		Right,
		Bottom
	}
}
