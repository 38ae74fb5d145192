// Stand-in for NoesisGUI (headless): event argument types.
namespace Noesis
{
    public class EventArgs
    {
    }

    /// <summary>
    /// Has no Handled or Source members, which NoesisGUI's RoutedEventArgs has, so handlers here
    /// cannot mark an event handled.
    /// </summary>
    public class RoutedEventArgs : EventArgs
    {
    }

    public class SizeChangedEventArgs : RoutedEventArgs
    {
    }

    public class ScrollChangedEventArgs : RoutedEventArgs
    {
        public ScrollChangedEventArgs(float horizontalOffset, float verticalOffset, float horizontalChange, float verticalChange)
        {
            HorizontalOffset = horizontalOffset;
            VerticalOffset = verticalOffset;
            HorizontalChange = horizontalChange;
            VerticalChange = verticalChange;
        }

        public float HorizontalOffset { get; private set; }
        public float VerticalOffset { get; private set; }
        public float HorizontalChange { get; private set; }
        public float VerticalChange { get; private set; }
    }
}
