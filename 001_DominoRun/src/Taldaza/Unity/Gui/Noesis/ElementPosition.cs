/*
 * Relative positions for choosing an element: first, last, previous or next.
 */
namespace Taldaza.Unity.Gui.Noesis
{
	public enum ElementPosition
	{
		First,
		Last,
		Previous,
		Next
	}
}
