/*
 * Noesis popup animations None, Fade, Slide and Scroll, numbered 0 to 3.
 */
namespace Noesis
{
	public enum PopupAnimation
	{
		None,
		Fade,
		Slide,
		Scroll
	}
}
