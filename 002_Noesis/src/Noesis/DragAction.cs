/*
 * Noesis drag outcomes Continue, Drop and Cancel, numbered 0 to 2.
 */
namespace Noesis
{
	public enum DragAction
	{
		Continue,
		Drop,
		Cancel
	}
}
