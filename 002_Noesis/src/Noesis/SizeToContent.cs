/*
 * Noesis sizing modes Manual, Width, Height and WidthAndHeight, numbered 0 to 3.
 */
namespace Noesis
{
	public enum SizeToContent
	{
		Manual,
		Width,
		Height,
		WidthAndHeight
	}
}
