/*
 * Base for dialog views that names the show and hide storyboards the display base plays and, after
 * the base post-init, sets the sounds used when a dialog appears and disappears.
 */
using Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;

namespace DominoRun.Gui
{
    public abstract class BaseDialogViewModel : DisplayUserControl
    {
        #region Override
        protected override string ShowStoryboardName { get { return "DialogShowStoryboard"; } }
        protected override string HideStoryboardName { get { return "DialogHideStoryboard"; } }
        #endregion
        #region Constructors

        protected BaseDialogViewModel()
        {
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            ShowingSound = "Gui Dialog Appear";
            ClosingSound = "Gui Dialog Disappear";
        }

        #endregion
    }
}
