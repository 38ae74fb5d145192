/*
 * Base for view models whose text comes from a localization service under one key. Subclasses fill
 * that text in OnUpdateLocalization, which runs at construction and on each UpdateLocalization
 * call.
 */
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace Taldaza.Unity.Gui.Noesis
{
    public abstract class BaseLocalizationContainer : BaseViewModel
    {
        protected ILocalizationService Localization { get; private set; }

        protected string LocalizationKey { get; private set; }

        protected BaseLocalizationContainer(ILocalizationService localization, string localizationKey)
        {
            Localization = localization;
            LocalizationKey = localizationKey;
            // This runs before any derived constructor body, so overrides see only base state on
            // this first call.
            OnUpdateLocalization();
        }

        public void UpdateLocalization()
        {
            OnUpdateLocalization();
        }

        protected abstract void OnUpdateLocalization();
    }
}
