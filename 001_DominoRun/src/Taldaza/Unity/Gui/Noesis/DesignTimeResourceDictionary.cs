using Noesis;

// The DesignTimeResourceDictionary is used to show a design time
// ResourceDictionary by filtering out the actual design time
// ResourceDictionary in the XAML when run in-game.

namespace Taldaza.Unity.Gui.Noesis
{
    public class DesignTimeResourceDictionary : ResourceDictionary
    {
        public bool IsInDesignMode { get { return false; } }

        public new string Source
        {
            get { return base.Source.ToString(); }
            set { if (IsInDesignMode) base.Source = value; }
        }
    }
}
