/*
 * Drives a help overlay as a view model. The show command marks it visible, resets the current
 * topic to the default key and opens a modal dialog with this object passed to it. The dialog's
 * result callback hides the overlay again. Topic commands record the chosen key and notify
 * HelpTopicChanged listeners, while the close command only clears the visibility flag.
 */
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using System;
using System.Windows.Input;

namespace DominoRun.Gui
{
    public class HelpOverlayManager : BaseViewModel
    {
        /// <summary>
        /// Written only through IsHelpOverlayVisible, so each real change raises one notification.
        /// </summary>
        private bool _isHelpOverlayVisible;

        public HelpOverlayManager()
        {
            GuiDisplayService = Taldaza.Singleton<Taldaza.ServiceManager>.Instance.Resolve<Taldaza.Unity.Gui.Noesis.Services.DisplayService.IGuiDisplayService>();
            ShowHelpCommand = new RelayCommand(OnShowHelpCommand);
            CloseHelpCommand = new RelayCommand(OnCloseHelpCommand);
            ShowHelpTopicCommand = new RelayCommand<String>(OnShowHelpTopicCommand);
            // OnShowHelpCommand copies this key into CurrentHelpTopicKey every time the overlay
            // opens.
            DefaultHelpTopicKey = "Help_SelectHelpTopic";
        }

        private IGuiDisplayService GuiDisplayService { get; set; }

        /// <summary>
        /// Raised only by the topic command; reopening resets to the default key without raising
        /// it.
        /// </summary>
        public event Action<String> HelpTopicChanged;

        public String DefaultHelpTopicKey { get; private set; }

        public String CurrentHelpTopicKey { get; private set; }

        public bool IsHelpOverlayVisible
        {
            get
            {
                return _isHelpOverlayVisible;
            }
            set
            {
                // Repeat writes notify nothing, so hiding by command and then by dialog result
                // notifies once.
                if (value != _isHelpOverlayVisible)
                {
                    _isHelpOverlayVisible = value;
                    NotifyPropertyChanged("IsHelpOverlayVisible");
                }
            }
        }

        public ICommand ShowHelpTopicCommand { get; private set; }

        public ICommand ShowHelpCommand { get; private set; }

        public ICommand CloseHelpCommand { get; private set; }

        private void RaiseHelpTopicChanged(String helpTopicKey)
        {
            if (HelpTopicChanged != null)
            {
                HelpTopicChanged(helpTopicKey);
            }
        }

        private void HandleHelpOverlayDialogResult(DialogResult dialogResult)
        {
            // Any result hides the overlay; its value is not read.
            IsHelpOverlayVisible = false;
        }

        private void OnShowHelpTopicCommand(String helpTopicKey)
        {
            // Keys are stored unchecked, and choosing the current key again still raises the
            // event.
            CurrentHelpTopicKey = helpTopicKey;
            RaiseHelpTopicChanged(helpTopicKey);
        }

        private void OnShowHelpCommand(Object obj)
        {
            // The flag and the default key are set before ShowModal, so the dialog receives a
            // model that already holds them.
            IsHelpOverlayVisible = true;
            CurrentHelpTopicKey = DefaultHelpTopicKey;
            GuiDisplayService.ShowModal(ViewNames.HelpOverlayDialog, this, HandleHelpOverlayDialogResult);
        }

        private void OnCloseHelpCommand(Object obj)
        {
            // Only the flag changes here; the display service is not called.
            IsHelpOverlayVisible = false;
        }
    }
}
