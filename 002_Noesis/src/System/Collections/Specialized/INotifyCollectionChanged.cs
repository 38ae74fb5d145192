/*
 * Declares the event a collection raises to report changes to its contents.
 */
namespace System.Collections.Specialized
{
    public interface INotifyCollectionChanged
    {
        event NotifyCollectionChangedEventHandler CollectionChanged;
    }
}
