/*
 * Noesis scroll event kinds, EndScroll 0 through ThumbTrack 8 in declared order.
 */
namespace Noesis
{
	public enum ScrollEventType
	{
		EndScroll,
		First,
		LargeDecrement,
		LargeIncrement,
		Last,
		SmallDecrement,
		SmallIncrement,
		ThumbPosition,
		ThumbTrack
	}
}
