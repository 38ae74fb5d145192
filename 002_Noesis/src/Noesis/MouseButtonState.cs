/*
 * Noesis mouse button states, Pressed (0) and Released (1).
 */
namespace Noesis
{
	public enum MouseButtonState
	{
		Pressed,
		Released
	}
}
