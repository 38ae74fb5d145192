/*
 * Overlay dialog that shows localized help text for the topic a help manager points at. When
 * shown, it takes the manager from the display context's UserData, subscribes to its topic changes
 * and shows the default topic. On closing it unsubscribes, so the handler is attached only while
 * the dialog is open.
 */
using Noesis;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using UnityEngine;

namespace DominoRun.Gui.Dialogs.HelpOverlayDialog
{
    [UserControlSource("Assets/[Gui]/Dialogs/HelpOverlayDialog/HelpOverlayDialogView.xaml")]
    public class HelpOverlayDialogView : DisplayUserControl
    {
        private HelpOverlayManager _helpOverlayManager;
        private string _text;

        #region Properties
        public override string Key { get { return ViewNames.HelpOverlayDialog; } }

        public string Text
        {
            set
            {
                if (value != _text)
                {
                    _text = value;
                    NotifyPropertyChanged("Text");
                }
            }
            get { return _text; }
        }
        #endregion
        #region Constructors

        public HelpOverlayDialogView()
        {
        }

        #endregion
        #region DisplayUserControl Overrides

        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // If UserData is not a HelpOverlayManager, the cast yields null, no subscription is
            // made and the text keeps its previous value.
            _helpOverlayManager = guiDisplayContext.UserData as HelpOverlayManager;
            if (_helpOverlayManager != null)
            {
                _helpOverlayManager.HelpTopicChanged += HelpOverlayManager_HelpTopicChanged;
                ShowHelpTopic(_helpOverlayManager.DefaultHelpTopicKey);
            }
        }

        public override void OnClosing()
        {
            base.OnClosing();

            // Covers the case where the dialog was shown without a manager.
            if (_helpOverlayManager != null)
            {
                _helpOverlayManager.HelpTopicChanged -= HelpOverlayManager_HelpTopicChanged;
            }
        }
        #endregion

        #region Methods

        public void ShowHelpTopic(string helpTopicKey)
        {
            Debug.Log("ShowHelpTopic: " + helpTopicKey);
            // A null or empty key leaves the current text unchanged instead of clearing it.
            if (!string.IsNullOrEmpty(helpTopicKey))
            {
                Text = Localization.Localize(helpTopicKey);
            }
        }
        #endregion
        #region Event Handlers
        private void HelpOverlayManager_HelpTopicChanged(string helpTopicKey)
        {
            ShowHelpTopic(helpTopicKey);
        }
        #endregion
    }
}
