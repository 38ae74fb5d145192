#if NETFX_CORE
#else
using System.Collections.ObjectModel;
#endif

namespace System.Collections.Specialized
{
    /// <summary>
    /// Represents the method that will handle the <see cref="E:System.Collections.ObjectModel.ObservableCollection`1.CollectionChanged" /> event.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">Information about the event.</param>
    /// <filterpriority>2</filterpriority>
    public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
