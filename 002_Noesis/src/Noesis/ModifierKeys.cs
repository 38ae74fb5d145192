/*
 * Noesis modifier keys: None 0, Alt 1, Control 2 and Shift explicitly 4.
 */
namespace Noesis
{
	public enum ModifierKeys
	{
		None,
		Alt,
		Control,
		Shift = 4
	}
}
