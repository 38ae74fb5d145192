/*
 * Holds a name, a last-played flag and a playable flag on top of BaseContainer, and calls
 * NotifyPropertyChanged with a property's name only when its setter gets a different value.
 * IsNotPlayable keeps no state of its own and reads and writes through IsPlayable.
 */
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.MainMenu
{
    public abstract class BaseWorldLevelContainer : BaseContainer
    {
        private string _name;
        private bool _isLastPlayed;
        private bool _isPlayable;

        protected BaseWorldLevelContainer(ILocalizationService localizationService, string localizationKey)
            : base(localizationService, localizationKey)
        {
        }

        public string Name
        {
            get { return _name; }
            set
            {
                // C# string inequality compares by value, so assigning an equal string, even a
                // separate instance, raises no notification.
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public bool IsLastPlayed
        {
            get { return _isLastPlayed; }
            set
            {
                if (value != _isLastPlayed)
                {
                    _isLastPlayed = value;
                    NotifyPropertyChanged("IsLastPlayed");
                }
            }
        }

        public bool IsPlayable
        {
            get { return _isPlayable; }
            set
            {
                if (value != _isPlayable)
                {
                    _isPlayable = value;
                    NotifyPropertyChanged("IsPlayable");
                    // IsNotPlayable is derived, so it is raised here too; setting IsNotPlayable to
                    // true sets IsPlayable to false, which raises both names.
                    NotifyPropertyChanged("IsNotPlayable");
                }
            }
        }

        public bool IsNotPlayable
        {
            get { return !IsPlayable; }
            set { IsPlayable = !value; }
        }
    }
}
