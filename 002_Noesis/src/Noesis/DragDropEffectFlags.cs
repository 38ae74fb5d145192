/*
 * Noesis drag-drop effects; implicit values run None 0 to Scroll 4, and All is 0xFF.
 */
namespace Noesis
{
	public enum DragDropEffectFlags
	{
		None,
		Copy,
		Move,
		Link,
		Scroll,
		All = 0xFF
	}
}
