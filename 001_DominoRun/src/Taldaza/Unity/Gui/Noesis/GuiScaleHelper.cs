/*
 * Scale of the GUI for the current screen, relative to the 1920x1080 the views are laid out for.
 */
using UnityEngine;

namespace Taldaza.Unity.Gui.Noesis
{
    public static class GuiScaleHelper
    {
        public static float CalculateScale()
        {
            return Mathf.Min(Screen.width / 1920f, Screen.height / 1080f);
        }
    }
}
