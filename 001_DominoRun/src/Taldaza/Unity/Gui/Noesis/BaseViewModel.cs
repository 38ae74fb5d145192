/*
 * Base for the objects views bind to: raises PropertyChanged under the name a setter gives.
 */
using System.ComponentModel;

namespace Taldaza.Unity.Gui.Noesis
{
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
