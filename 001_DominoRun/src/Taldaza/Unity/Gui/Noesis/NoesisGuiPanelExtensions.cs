/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace Taldaza.Unity.Gui.Noesis
{
    public class NoesisGuiPanelExtensions
    {
        public NoesisGuiPanelExtensions()
        {
        }
    }
}
