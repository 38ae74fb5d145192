/*
 * Fills and thins out observable collections item by item, so each change is announced.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Taldaza
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Replaces the content of the collection with the given items.
        /// </summary>
        public static void Fill<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Removes the given items from the collection.
        /// </summary>
        public static void RemoveRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Remove(item);
            }
        }
    }
}
