/*
 * Noesis vertical alignment with explicit values: Top 0, Center 1, Bottom 2, Stretch 3.
 */
namespace Noesis
{
	public enum VerticalAlignment
	{
		Stretch = 0x3,
		Top = 0x0,
		Center = 0x1,
		Bottom = 0x2
	}
}
