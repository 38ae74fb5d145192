/*
 * Noesis expand directions Down, Up, Left and Right, numbered 0 to 3.
 */
namespace Noesis
{
	public enum ExpandDirection
	{
		Down,
		Up,
		Left,
		Right
	}
}
