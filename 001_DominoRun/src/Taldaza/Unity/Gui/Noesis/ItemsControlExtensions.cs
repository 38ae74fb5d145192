/*
 * Brings the container of a given item into view, either by scanning a named items panel in the
 * control's template or through the item container generator.
 */
using System.Linq;
using Noesis;

namespace Taldaza.Unity.Gui.Noesis
{
    public static class ItemsControlExtensions
    {
        public static void ScrollIntoView(this global::Noesis.ItemsControl itemsControl, object item, string itemsHostPanelName)
        {
            var itemsHost = itemsControl.GetTemplateChild(itemsHostPanelName) as Panel;

            // Every child of the named panel must be a ContentPresenter, items are matched by
            // reference on Content, and scanning stops at the first match.
            foreach (var container in itemsHost.Children.Cast<ContentPresenter>())
                if (container != null && container.Content == item)
                {
                    container.BringIntoView();
                    break;
                }
        }

        public static void ScrollIntoView(this global::Noesis.ItemsControl itemsControl, object item)
        {
            var container = itemsControl.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;

            if (container != null) container.BringIntoView();
        }
    }
}
