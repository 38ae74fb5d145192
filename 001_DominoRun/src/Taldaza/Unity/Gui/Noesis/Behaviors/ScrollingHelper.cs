/*
 * Contract for an element that is checked and used for each ElementSlot, plus scroll drag modes.
 */
namespace Taldaza.Unity.Gui.Noesis.Behaviors
{
	public interface IUsableElement
	{
		bool CanUse(ElementSlot elementSlot);

		void Use(ElementSlot elementSlot);
	}

	public enum ScrollDragMode
	{
		None,
		Single,
		Horizontal,
		Vertical,
		Both
	}
}
