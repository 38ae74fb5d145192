/*
 * Noesis panning modes, Both 0 through VerticalOnly 5 in declared order.
 */
namespace Noesis
{
	public enum PanningMode
	{
		Both,
		HorizontalFirst,
		HorizontalOnly,
		None,
		VerticalFirst,
		VerticalOnly
	}
}
