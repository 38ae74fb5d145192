/*
 * Holds a menu item's name and command; setting IsSelected to true raises the change notification
 * and then runs the command with the entry itself as parameter.
 */
namespace Taldaza.Unity.Gui.Noesis
{
    public class BaseMenuEntry : BaseViewModel
    {
        bool _isSelected;

        public string Name { get; private set; }

        public RelayCommand Command { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Only an actual change notifies, and only a false-to-true change may run the
                // command, so selecting an already selected entry does nothing.
                if (value != _isSelected)
                {
                    _isSelected = value;

                    NotifyPropertyChanged("IsSelected");

                    if (value && Command != null && Command.CanExecute(this))
                        Command.Execute(this);
                }
            }
        }

        public BaseMenuEntry(string name, RelayCommand command)
        {
            Name = name;
            Command = command;
        }
    }
}
