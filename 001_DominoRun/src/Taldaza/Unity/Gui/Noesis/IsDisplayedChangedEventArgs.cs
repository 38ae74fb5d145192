/*
 * Carries the new IsDisplayed value, which GuiUserControl raises only when that value actually
 * changes.
 */
using System;

namespace Taldaza.Unity.Gui.Noesis
{
    public class IsDisplayedChangedEventArgs : EventArgs
    {
        public IsDisplayedChangedEventArgs(bool isDisplayed)
        {
            IsDisplayed = isDisplayed;
        }

        public bool IsDisplayed { get; private set; }
    }
}
