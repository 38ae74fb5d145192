/*
 * Noesis horizontal alignment with explicit values: Left 0, Center 1, Right 2, Stretch 3.
 */
namespace Noesis
{
	public enum HorizontalAlignment
	{
		Stretch = 0x3,
		Left = 0x0,
		Center = 0x1,
		Right = 0x2
	}
}
