/*
 * Shows the EULA text for the selected localization and enables the accept command only after the
 * user has scrolled to the end. OnBeginPostInit builds the command and hooks the scroll viewer.
 * OnShowing resets the read flag, scrolls to the top and reloads the text. The scroll handler sets
 * HasEulaRead once the bottom is reached. Accepting hides this dialog's inner panel and opens the
 * create-user dialog modally. An OK result closes this dialog, and any other result brings the
 * inner panel back.
 */
namespace DominoRun.Gui.AccountManagement
{
    using DominoRun.Gui.AccountManagement;
    using Noesis;
    using Taldaza.Unity.Gui.Noesis;
    using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
    using System.Windows.Input;
    using UnityEngine;

    [UserControlSource("Assets/[Gui]/AccountManagement/AcceptEulaDialog/AcceptEulaDialogView.xaml")]
    public class AcceptEulaDialogView : BaseAccountManagementDialogViewModel, IAcceptEulaDialogViewModel
    {
        #region Private Fields
        private ScrollViewer _eulaScrollViewer;

        /// <summary>
        /// Only the scroll handler sets this and only OnShowing clears it. It is the whole
        /// condition that OnCanAcceptEulaCommand checks.
        /// </summary>
        private bool _hasEulaRead;

        private string _eulaText;
        #endregion

        #region Public Constructors
        public AcceptEulaDialogView()
        {

        }
        #endregion

        #region Interface Implementations
        public override string Key
        {
            get { return ViewNames.AccountManagementAcceptEula; }
        }
        #endregion

        #region Properties
        private Storyboard ScaleShowStoryboard { get; set; }

        private Storyboard ScaleHideStoryboard { get; set; }
        #endregion

        #region Public Properties
        public bool HasEulaRead
        {
            get { return _hasEulaRead; }
            set
            {
                if (value != _hasEulaRead)
                {
                    _hasEulaRead = value;
                    this.NotifyPropertyChanged("HasEulaRead");
                }
            }
        }

        public string EulaText
        {
            get { return _eulaText; }
            set
            {
                if (value != _eulaText)
                {
                    _eulaText = value;
                    this.NotifyPropertyChanged("EulaText");
                }
            }
        }

        public ICommand AcceptEulaCommand { get; private set; }
        #endregion

        #region Public Methods
        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Each showing starts unread and at the top, so an earlier visit's scroll position
            // cannot enable the accept command. This relies on OnBeginPostInit having already
            // found _eulaScrollViewer.
            this.HasEulaRead = false;
            Message = string.Empty;
            _eulaScrollViewer.ScrollToVerticalOffset(0.0f);

            LoadEula();
        }
        #endregion

        #region Member Methods
        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            this.AcceptEulaCommand = new RelayCommand(OnAcceptEulaCommand, OnCanAcceptEulaCommand);
            // The viewer is looked up by name from the XAML. OnShowing and the scroll handler use
            // this field without a null check.
            _eulaScrollViewer = this.FindName("EulaScrollViewer") as ScrollViewer;
            _eulaScrollViewer.ScrollChanged += EulaScrollViewer_ScrollChanged;
        }

        protected override void OnFetchStoryboards()
        {
            base.OnFetchStoryboards();

            this.ScaleShowStoryboard = this.FetchStoryboard("DialogScaleShowStoryboard");
            this.ScaleHideStoryboard = this.FetchStoryboard("DialogScaleHideStoryboard");
        }

        private void ShowInnerDialog()
        {
            // A storyboard missing from the XAML simply means no animation plays.
            if (this.ScaleShowStoryboard != null)
            {
                this.ScaleShowStoryboard.Begin(this);
            }
        }

        private void HideInnerDialog()
        {
            if (this.ScaleHideStoryboard != null)
            {
                this.ScaleHideStoryboard.Begin(this);
            }
        }

        private void LoadEula()
        {
            // An empty key only logs a warning. The load is still attempted with an empty segment
            // in the path.
            if (string.IsNullOrEmpty(Localization.SelectedKey))
            {
                Debug.LogWarning("No LocalizationKey set.");
            }

            // This is a path under Unity Resources built from the key. For example, key "en" gives
            // Eula/en/Eula_v1.0.
            string path = "Eula/" + Localization.SelectedKey + "/Eula_v1.0";
            TextAsset textAsset = Resources.Load<TextAsset>(path);
            // When the asset is missing, only a warning is logged and EulaText keeps the text that
            // was loaded before.
            if (textAsset == null)
            {
                Debug.LogWarning("Resource '" + path + "' could not be found.");
            }
            else
            {
                this.EulaText = textAsset.text;
            }
        }

        private void HandleDialogResult(DialogResult dialogResult)
        {
            // Only an OK result from the create-user dialog closes the EULA dialog. Cancel or any
            // other result restores the inner panel that OnAcceptEulaCommand hid.
            if (dialogResult == DialogResult.OK)
            {
                this.Close();
            }
            else
            {
                this.ShowInnerDialog();
            }
        }
        #endregion

        #region Event Handling
        private void EulaScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Reaching the bottom counts as read. When the text fits without scrolling,
            // ScrollableHeight is 0, so any scroll-changed event at offset 0 marks it read.
            if (_eulaScrollViewer.VerticalOffset >= _eulaScrollViewer.ScrollableHeight)
            {
                this.HasEulaRead = true;
            }
        }

        private void OnAcceptEulaCommand(object obj)
        {
            // The inner panel is hidden before the modal opens. HandleDialogResult then decides
            // whether to show it again or close.
            this.HideInnerDialog();
            this.GuiDisplayService.ShowModal(ViewNames.AccountManagementCreateUser, this.HandleDialogResult);
        }

        private bool OnCanAcceptEulaCommand(object arg)
        {
            return this.HasEulaRead;
        }
        #endregion
    }
}
