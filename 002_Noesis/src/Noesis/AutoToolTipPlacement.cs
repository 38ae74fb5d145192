/*
 * Noesis tooltip placement values: None is 0, TopLeft 1, BottomRight 2.
 */
namespace Noesis
{
	public enum AutoToolTipPlacement
	{
		None,
		TopLeft,
		BottomRight
	}
}
