/*
 * Carries the entry that was just added, typed to the entry class so handlers need no cast.
 */
using System;

namespace Taldaza.Unity
{
    public class NavigationEntryAddedEventArgs<TEntry> : EventArgs where TEntry : class, INavigationEntry
    {
        public NavigationEntryAddedEventArgs(TEntry navigationEntry)
        {
            NavigationEntry = navigationEntry;
        }

        public TEntry NavigationEntry { get; private set; }
    }
}
