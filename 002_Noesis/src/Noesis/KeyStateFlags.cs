/*
 * Noesis key states None, Down and Toggled, numbered 0 to 2.
 */
namespace Noesis
{
	public enum KeyStateFlags
	{
		None,
		Down,
		Toggled
	}
}
