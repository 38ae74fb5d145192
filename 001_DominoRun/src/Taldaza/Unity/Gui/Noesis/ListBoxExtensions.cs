/*
 * Brings into view the first ListBoxItem among the children of a named panel in the list box's
 * template whose DataContext is the given item by reference; every child must be a ListBoxItem.
 */
using System.Linq;
using Noesis;

namespace Taldaza.Unity.Gui.Noesis
{
    public static class ListBoxExtensions
    {
        public static void ScrollIntoView(this ListBox listBox, object item, string itemsHostPanelName)
        {
            var itemsHost = listBox.GetTemplateChild(itemsHostPanelName) as Panel;

            foreach (var listBoxItem in itemsHost.Children.Cast<ListBoxItem>())
                if (listBoxItem != null && listBoxItem.DataContext == item)
                {
                    listBoxItem.BringIntoView();
                    break;
                }
        }
    }
}
