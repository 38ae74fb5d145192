/*
 * A place an IUsableElement can be used on; ScrollingHelper's interface names it and nothing reads
 * anything from it.
 */
namespace Taldaza.Unity.Gui.Noesis.Behaviors
{
    public class ElementSlot
    {
    }
}
