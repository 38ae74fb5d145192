/*
 * Keys of the display controls the framework itself provides.
 */
namespace Taldaza.Unity.Gui.Noesis.Controls
{
    public static class DisplayControlViewNames
    {
        public static readonly string DarkenScreen = "DarkenScreen";
        public static readonly string DebugInfo = "DebugInfo";
    }
}
