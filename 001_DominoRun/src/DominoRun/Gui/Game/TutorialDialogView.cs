/*
 * Tutorial and level solution dialog. It shows a header and a localized tutorial text taken from
 * the string passed as user data when the dialog is shown. The key is kept so the text can be
 * localized again when the language changes. When the dialog is shown and when it is closed, the
 * game view is told so it can react to the tutorial's visibility. Cancelling closes with
 * DialogResult.Cancel, and the inherited close command is overridden to close with
 * DialogResult.OK.
 */
using DominoRun.Data;
using Noesis;
using Taldaza.Unity.Gui.Noesis;
using System.Windows.Input;

namespace DominoRun.Gui.Game
{
    [UserControlSource("Assets/[Gui]/Game/Dialogs/TutorialDialog/TutorialDialogView.xaml")]
    public class TutorialDialogView : BaseGameDialogViewModel, ITutorialDialogViewModel
    {
        #region Fields

        /// <summary>
        /// Kept between showings: if a later showing passes no string user data, the previous key
        /// and text stay in place.
        /// </summary>
        private string _tutorialTextLocalizationKey;

        private string _header;
        private string _tutorialText;

        #endregion

        #region Properties

        public ICommand CancelTutorialCommand { get; private set; }

        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                if (value == _header)
                {
                    return;
                }

                _header = value;
                NotifyPropertyChanged("Header");
            }
        }

        public string TutorialText
        {
            get
            {
                return _tutorialText;
            }
            set
            {
                if (value == _tutorialText)
                {
                    return;
                }
                
                _tutorialText = value;
                NotifyPropertyChanged("TutorialText");
            }
        }

        #endregion

        #region Gui Properties

        public override string Key
        {
            get { return ViewNames.TutorialDialog; }
        }

        #endregion

        #region Ctor

        public TutorialDialogView()
        {
        }

        #endregion

        #region Public Methods

        public override void OnShowing(Taldaza.Unity.Gui.Noesis.Services.DisplayService.GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            if (guiDisplayContext.UserData != null)
            {
                if (guiDisplayContext.UserData is string)
                {
                    _tutorialTextLocalizationKey = guiDisplayContext.UserData as string;
                    LocalizeTutorialText();
                }
            }

            // The header reads "LevelSolution" only when the active tutorial is of that type. With
            // no tutorial manager or no active tutorial, it falls back to "Tutorial".
            if (TutorialManager != null
                && TutorialManager.ActiveTutorial != null
                && TutorialManager.ActiveTutorial.TutorialType == TutorialType.LevelSolution)
            {
                Header = Localization.Localize("LevelSolution");
            }
            else
            {
                Header = Localization.Localize("Tutorial");
            }
        }

        public override void OnShown(Taldaza.Unity.Gui.Noesis.Services.DisplayService.GuiDisplayContext guiDisplayContext)
        {
            base.OnShown(guiDisplayContext);

            if (GameViewModel != null)
            {
                GameViewModel.RaiseTutorialVisibilityChanged(true);
            }
        }

        /// <summary>
        /// Sends false after the base close, matching the true sent from OnShown.
        /// </summary>
        public override void OnClosed()
        {
            base.OnClosed();

            if (GameViewModel != null)
            {
                GameViewModel.RaiseTutorialVisibilityChanged(false);
            }
        }

        #endregion

        #region Helper Methods

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();
            
            CancelTutorialCommand = new RelayCommand(OnCancelTutorialCommand);
        }

        /// <summary>
        /// Only the tutorial text is localized again here. The header is set only in OnShowing.
        /// </summary>
        protected override void OnLocalizationChanged(Taldaza.Unity.Gui.Noesis.Services.LocalizationService.LocalizationDictionary localizationDictionary)
        {
            base.OnLocalizationChanged(localizationDictionary);

            LocalizeTutorialText();
        }

        private void LocalizeTutorialText()
        {
            if (!string.IsNullOrEmpty(_tutorialTextLocalizationKey))
            {
                TutorialText = Localization.Localize(_tutorialTextLocalizationKey);
            }
        }

        #endregion

        #region Commands Methods

        private void OnCancelTutorialCommand(object obj)
        {
            Close(Taldaza.Unity.Gui.Noesis.Services.DisplayService.DialogResult.Cancel);
        }

        private bool OnCanCancelTutorialCommand(object obj)
        {
            return TutorialManager.ActiveTutorial != null;
        }

        protected override void OnCloseCommand(object obj)
        {
            Close(Taldaza.Unity.Gui.Noesis.Services.DisplayService.DialogResult.OK);
        }

        #endregion
    }
}
