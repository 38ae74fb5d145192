/*
 * Noesis key states marked [Flags]; Down 1 and Toggled 2 combine to 3.
 */
namespace Noesis
{
	[System.Flags]
	public enum KeyStates
	{
		None,
		Down,
		Toggled
	}
}
