/*
 * Carries the display entry that was just registered as an instance, for the DisplayEntryAdded
 * event.
 */
using System;

namespace Taldaza.Unity.Gui.Noesis.Services.DisplayService
{
    public class DisplayEntryAddedEventArgs<TEntry> : EventArgs where TEntry : class, IGuiDisplayEntry
    {
        public DisplayEntryAddedEventArgs(TEntry displayEntry)
        {
            DisplayEntry = displayEntry;
        }

        public TEntry DisplayEntry { get; private set; }
    }
}
