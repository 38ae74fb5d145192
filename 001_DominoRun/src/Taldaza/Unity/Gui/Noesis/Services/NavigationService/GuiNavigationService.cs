/*
 * Navigation service for NavigationUserControl pages; page handling comes from the generic base,
 * and this type adds input forwarding.
 */
namespace Taldaza.Unity.Gui.Noesis.Services.NavigationService
{
    public class GuiNavigationService : BaseNavigationService<NavigationUserControl>, INavigationService<NavigationUserControl>, IGuiNavigationService, Taldaza.Unity.Services.IService
    {
        #region Constructors

        public GuiNavigationService()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only the current page receives input; with no current page the call does nothing.
        /// </summary>
        public void HandleInput()
        {
            if (Current != null)
                Current.OnHandleInput();
        }

        #endregion
    }
}
