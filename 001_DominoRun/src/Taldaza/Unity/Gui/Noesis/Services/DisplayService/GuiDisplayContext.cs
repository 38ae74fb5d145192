/*
 * Data handed to a display entry when it is shown: arbitrary user data and the modal flag, which
 * DisplayUserControl copies into IsModal.
 */
namespace Taldaza.Unity.Gui.Noesis.Services.DisplayService
{
    public class GuiDisplayContext
    {
        #region Properties

        public object UserData { get; private set; }
        public bool IsModal { get; private set; }

        #endregion

        #region Constructors

        public GuiDisplayContext(object userData, bool isModal)
        {
            UserData = userData;
            IsModal = isModal;
        }

        #endregion
    }
}
