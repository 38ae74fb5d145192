/*
 * Small helpers the views call: run a command when it may run, put an element in front of its
 * siblings.
 */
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
    }
}
