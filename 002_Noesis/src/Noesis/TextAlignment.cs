/*
 * Noesis text alignment; Center is 0, followed by Justify, Left and Right.
 */
namespace Noesis
{
	public enum TextAlignment
	{
		Center,
		Justify,
		Left,
		Right
	}
}
