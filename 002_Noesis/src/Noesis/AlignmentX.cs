/*
 * Noesis enumeration of horizontal positions Left, Center and Right, numbered 0 to 2.
 */
namespace Noesis
{
	public enum AlignmentX
	{
		Left,
		Center,
		Right
	}
}
