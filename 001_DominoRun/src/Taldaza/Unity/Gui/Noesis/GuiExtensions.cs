/*
 * Small helpers the views call: run a command when it may run, put an element in front of its
 * siblings, refill or thin out an observable collection, join strings with a separator.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Noesis;

namespace Taldaza.Unity.Gui.Noesis
{
    public static class GuiExtensions
    {
        public static void ExecuteIfPossible(this ICommand command)
        {
            if (command.CanExecute(null))
                command.Execute(null);
        }

        /// <summary>
        /// Moves the element to the end of its parent panel's children, where it is drawn last.
        /// </summary>
        public static void BringToFront(this FrameworkElement element)
        {
            var panel = element.Parent as Panel;
            if (panel == null) return;

            panel.Children.Remove(element);
            panel.Children.Add(element);
        }

        public static void Fill<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            foreach (var item in items)
                collection.Add(item);
        }

        public static void RemoveRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                collection.Remove(item);
        }

        /// <summary>
        /// Appends text, putting the separator in between when the string is not empty.
        /// </summary>
        public static string Append(this string value, string text, string separator)
        {
            return string.IsNullOrEmpty(value) ? text : value + separator + text;
        }
    }
}
