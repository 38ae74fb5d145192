/*
 * Base for localizable list items that keeps the localization service and key given at
 * construction; the public UpdateLocalization forwards to each subclass's OnUpdateLocalization,
 * and because the constructor does not call it, localized text is filled only when a caller
 * invokes UpdateLocalization.
 */
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui
{
    public abstract class BaseContainer : BaseViewModel
    {
        #region Properties
        public ILocalizationService Localization { get; private set; }

        public string LocalizationKey { get; private set; }

        public void UpdateLocalization()
        {
            OnUpdateLocalization();
        }
        #endregion
        #region Constructors

        protected BaseContainer(ILocalizationService localizationService, string localizationKey)
        {
            Localization = localizationService;
            LocalizationKey = localizationKey;
        }

        #endregion
        #region Methods

        protected abstract void OnUpdateLocalization();

        #endregion
    }
}
