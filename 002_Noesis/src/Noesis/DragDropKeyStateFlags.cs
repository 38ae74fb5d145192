/*
 * Noesis drag-drop key and button states, implicitly numbered None 0 to AltKey 6.
 */
namespace Noesis
{
	public enum DragDropKeyStateFlags
	{
		None,
		LeftMouseButton,
		RightMouseButton,
		ShiftKey,
		ControlKey,
		MiddleMouseButton,
		AltKey
	}
}
