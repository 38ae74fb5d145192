/*
 * Adds a Data payload, set once at construction, to localized view models. Data is still default
 * when the base constructor first runs OnUpdateLocalization.
 */
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace Taldaza.Unity.Gui.Noesis
{
    public abstract class BaseLocalizationContainer<T> : BaseLocalizationContainer
    {
        public T Data { get; private set; }

        protected BaseLocalizationContainer(ILocalizationService localization, string localizationKey, T data) : base(localization, localizationKey)
        {
            Data = data;
        }
    }
}
