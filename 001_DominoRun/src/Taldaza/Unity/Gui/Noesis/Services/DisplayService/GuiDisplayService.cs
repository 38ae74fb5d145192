/*
 * Display service for DisplayUserControl entries; all display logic comes from the generic base
 * class, and this type only lets the service manager drive it as an IService.
 */
namespace Taldaza.Unity.Gui.Noesis.Services.DisplayService
{
    public class GuiDisplayService : BaseGuiDisplayService<DisplayUserControl>, IGuiDisplayService<DisplayUserControl>, IGuiDisplayService, Taldaza.Unity.Services.IService
    {
        #region Constructors

        public GuiDisplayService()
        {
        }

        #endregion

        #region IService Implementation

        /// <summary>
        /// Each explicit IService member forwards to the base method of the same name, passing the
        /// time step through unchanged.
        /// </summary>
        void Taldaza.Unity.Services.IService.Start()
        {
            Start();
        }

        void Taldaza.Unity.Services.IService.Update(float deltaTime)
        {
            Update(deltaTime);
        }

        void Taldaza.Unity.Services.IService.FixedUpdate(float deltaTime)
        {
            FixedUpdate(deltaTime);
        }

        void Taldaza.Unity.Services.IService.LateUpdate(float deltaTime)
        {
            LateUpdate(deltaTime);
        }

        #endregion
    }
}
