/*
 * Noesis docking sides Left, Top, Right and Bottom, numbered 0 to 3.
 */
namespace Noesis
{
	public enum Dock
	{
		Left,
		Top,
		Right,
		Bottom
	}
}
