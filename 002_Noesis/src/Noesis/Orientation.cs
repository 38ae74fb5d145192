/*
 * Noesis layout orientation, Horizontal (0) or Vertical (1).
 */
namespace Noesis
{
	public enum Orientation
	{
		Horizontal,
		Vertical
	}
}
