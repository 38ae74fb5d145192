/*
 * Noesis content flow directions, LeftToRight (0) and RightToLeft (1).
 */
namespace Noesis
{
	public enum FlowDirection
	{
		LeftToRight,
		RightToLeft
	}
}
