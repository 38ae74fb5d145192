/*
 * Noesis easing modes EaseOut, EaseIn and EaseInOut, numbered 0 to 2.
 */
namespace Noesis
{
	public enum EasingMode
	{
		EaseOut,
		EaseIn,
		EaseInOut
	}
}
