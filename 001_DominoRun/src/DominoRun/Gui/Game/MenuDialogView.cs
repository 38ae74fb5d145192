/*
 * In-game menu dialog. On top of the shared commands, it adds a start tutorial command that closes
 * the dialog with DialogResult.Custom8, and that command can run only while the tutorial manager
 * reports a tutorial as available.
 */
using System.Windows.Input;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Services.Audio;
using UnityEngine;
using Noesis;

namespace DominoRun.Gui.Game
{
    [UserControlSource("Assets/[Gui]/Game/Dialogs/MenuDialog/MenuDialogView.xaml")]
    public class MenuDialogView : BaseGameDialogViewModel, IMenuDialogViewModel
    {
        #region Gui Properties

        public override string Key
        {
            get { return ViewNames.GameMenuDialog; }
        }

        #endregion

        #region Properties

        public ICommand StartTutorialCommand { get; private set; }

        #endregion

        #region Ctor

        public MenuDialogView()
        {
        }

        #endregion

        #region Helper Methods

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            StartTutorialCommand = new RelayCommand(OnStartTutorialCommand, OnCanStartTutorialCommand);
        }

        #endregion

        #region Commands

        private void OnStartTutorialCommand(object obj)
        {
            Close(DialogResult.Custom8);
        }

        private bool OnCanStartTutorialCommand(object obj)
        {
            return TutorialManager.IsTutorialAvailable;
        }

        #endregion
    }
}
