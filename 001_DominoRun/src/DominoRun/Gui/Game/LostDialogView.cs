/*
 * Dialog shown when a level is lost. It adds a restore command that closes the dialog with
 * DialogResult.Custom3, and it refreshes the level solution flag when the dialog is shown. The
 * explicit interface property passes reads and writes through to the base class property, so
 * change notifications still fire.
 */
using System.Windows.Input;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Services.Audio;
using Noesis;

namespace DominoRun.Gui.Game
{
    [UserControlSource("Assets/[Gui]/Game/Dialogs/LostDialog/LostDialogView.xaml")]
    public class LostDialogView : BaseGameDialogViewModel, ILostDialogViewModel
    {
        #region Gui Properties

        public override string Key
        {
            get { return ViewNames.GameLostDialog; }
        }

        #endregion

        #region Properties

        public ICommand RestoreCommand { get; private set; }

        #endregion

        #region Ctor

        public LostDialogView()
        {
        }

        #endregion

        #region Public Methods

        public override void OnShowing(Taldaza.Unity.Gui.Noesis.Services.DisplayService.GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Sets the same flag again after the base class has already read it from the tutorial
            // manager.
            IsLevelSolutionAvailable = TutorialManager.IsLevelSolutionAvailable;
        }

        #endregion

        #region Helper Methods

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            RestoreCommand = new RelayCommand(OnRestoreCommand);
        }

        #endregion

        #region Commands Methods

        private void OnRestoreCommand(object obj)
        {
            Close(Taldaza.Unity.Gui.Noesis.Services.DisplayService.DialogResult.Custom3);
        }

        #endregion

        bool ILostDialogViewModel.IsLevelSolutionAvailable
        {
            get { return IsLevelSolutionAvailable; }
            set { IsLevelSolutionAvailable = value; }
        }
    }
}
