/*
 * Noesis popup placement modes, Absolute 0 through Custom 11 in declared order.
 */
namespace Noesis
{
	public enum PlacementMode
	{
		Absolute,
		Relative,
		Bottom,
		Center,
		Right,
		AbsolutePoint,
		RelativePoint,
		Mouse,
		MousePoint,
		Left,
		Top,
		Custom
	}
}
