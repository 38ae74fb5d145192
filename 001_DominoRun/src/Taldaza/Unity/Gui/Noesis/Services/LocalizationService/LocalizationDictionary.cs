/*
 * Pairs a loaded resource dictionary with its language key and a flag marking it as the fallback
 * that LocalizationService.TryActivate prefers.
 */
using Noesis;

namespace Taldaza.Unity.Gui.Noesis.Services.LocalizationService
{
    public class LocalizationDictionary
    {
        #region Properties

        public string Key { get; private set; }
        public ResourceDictionary Resources { get; private set; }
        public bool IsDefault { get; private set; }

        /// <summary>
        /// Returns null when the stored resource is not a string, which Localize turns into a
        /// missing-translation marker.
        /// </summary>
        public string this[string key]
        {
            get { return Resources[key] as string; }
        }

        #endregion

        #region Constructors

        // Constructor for LocalizationDictionary
        public LocalizationDictionary(string key, ResourceDictionary resources) : this(key, resources, false)
        {
        }

        // Constructor for LocalizationDictionary
        public LocalizationDictionary(string key, ResourceDictionary resources, bool isDefault)
        {
            Key = key;
            Resources = resources;
            IsDefault = isDefault;
        }

        #endregion
    }
}
