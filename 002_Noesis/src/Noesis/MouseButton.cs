/*
 * Noesis mouse buttons Left, Right, Middle, XButton1 and XButton2, numbered 0 to 4.
 */
namespace Noesis
{
	public enum MouseButton
	{
		Left,
		Right,
		Middle,
		XButton1,
		XButton2
	}
}
