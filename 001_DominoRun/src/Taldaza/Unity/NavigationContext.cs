/*
 * The two ends of a navigation, handed to both pages: the page left (null at the first
 * navigation) and the page reached.
 */
namespace Taldaza.Unity
{
    public class NavigationContext
    {
        public NavigationContext(INavigationEntry from, INavigationEntry to)
        {
            From = from;
            To = to;
        }

        public INavigationEntry From { get; private set; }

        public INavigationEntry To { get; private set; }
    }
}
