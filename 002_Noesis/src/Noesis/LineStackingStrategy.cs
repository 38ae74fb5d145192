/*
 * Noesis text line stacking strategies, BlockLineHeight (0) and MaxHeight (1).
 */
namespace Noesis
{
	public enum LineStackingStrategy
	{
		BlockLineHeight,
		MaxHeight
	}
}
