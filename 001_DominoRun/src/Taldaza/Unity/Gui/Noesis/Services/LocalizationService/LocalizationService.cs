/*
 * Holds loaded language dictionaries by key, tracks the active one and translates keys against it.
 * Add loads a resource dictionary from XAML and makes the first one registered active; Activate
 * and TryActivate switch to another later. Every change of active dictionary raises notifications
 * for SelectedDictionary and the indexer, so indexer bindings re-read their strings, and it fires
 * DictionaryChanged for listeners such as the attached Localization property. Lookups return a
 * visible placeholder instead of throwing for a missing entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Noesis;

namespace Taldaza.Unity.Gui.Noesis.Services.LocalizationService
{
    public class LocalizationService : BaseViewModel, ILocalizationService
    {
        #region Fields

        private Dictionary<string, LocalizationDictionary> _dictionaries = new Dictionary<string, LocalizationDictionary>();
        private LocalizationDictionary _selectedDictionary;

        #endregion

        #region Properties

        public IList<string> LocalizationKeys
        {
            get { return _dictionaries.Keys.ToList(); }
        }

        public string SelectedKey
        {
            #region Getter

            get { return SelectedDictionary != null ? SelectedDictionary.Key : null; }

            #endregion
        }

        public LocalizationDictionary SelectedDictionary
        {
            get { return _selectedDictionary; }
            private set
            {
                // The comparison is by reference, so reactivating the current dictionary raises no
                // notifications and no event.
                if (value != _selectedDictionary)
                {
                    _selectedDictionary = value;

                    NotifyPropertyChanged("SelectedDictionary");
                    // "Item[]" is the property name that tells bindings on the indexer to refresh
                    // every key.
                    NotifyPropertyChanged("Item[]");

                    RaiseDictionaryChanged(value);
                }
            }
        }

        public int NumberOfRegisteredDictionaries
        {
            get { return _dictionaries.Count; }
        }

        /// <summary>
        /// The setter ignores the value and only raises the indexer notification, which forces
        /// bound strings to be re-read.
        /// </summary>
        public string this[string key]
        {
            get { return Localize(key); }
            set { NotifyPropertyChanged("Item[]"); }
        }

        #endregion

        #region Events

        public event Action<LocalizationDictionary> DictionaryChanged;

        #endregion

        #region Constructors

        public LocalizationService()
        {
        }

        #endregion

        #region Methods

        public void Add(string key, string resourceDictionaryPath)
        {
            Add(key, resourceDictionaryPath, false);
        }

        /// <summary>
        /// The first dictionary is selected before it is stored, so DictionaryChanged handlers run
        /// while NumberOfRegisteredDictionaries is still zero. A duplicate key makes Dictionary.Add
        /// throw ArgumentException after the XAML has already been loaded.
        /// </summary>
        public void Add(string key, string resourceDictionaryPath, bool isDefault)
        {
            var resourceDictionary = NoesisGUISystem.LoadXaml(resourceDictionaryPath) as ResourceDictionary;
            if (resourceDictionary == null)
                throw new InvalidOperationException("Resource Dictionary could not be loaded.");
            var localizationDictionary = new LocalizationDictionary(key, resourceDictionary, isDefault);
            if (_dictionaries.Count == 0)
                SelectedDictionary = localizationDictionary;

            _dictionaries.Add(key, localizationDictionary);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unregistered key.
        /// </summary>
        public ResourceDictionary Get(string key)
        {
            return _dictionaries[key].Resources;
        }

        public void Activate(string key)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");
            if (_dictionaries.Count == 0)
                throw new InvalidOperationException("Activating localization dictionary is not possible as there are no registered dictionaries.");
            if (!_dictionaries.ContainsKey(key))
                throw new KeyNotFoundException("Dictionary with the following key could not be found:" + key);

            SelectedDictionary = _dictionaries[key];
        }

        /// <summary>
        /// Any failure of Activate, such as an empty or unknown key or no registered dictionaries,
        /// falls back to the dictionary flagged as default, otherwise to the first one enumerated.
        /// With nothing registered, the selection stays unchanged and no exception escapes.
        /// </summary>
        public void TryActivate(string key)
        {
            try
            {
                Activate(key);
            }
            catch (Exception)
            {
                try
                {
                    var localizationDictionary = _dictionaries.Values.FirstOrDefault(d => d.IsDefault);
                    if (localizationDictionary == null)
                        localizationDictionary = _dictionaries.Values.FirstOrDefault();
                    if (localizationDictionary != null)
                        SelectedDictionary = localizationDictionary;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// A null or empty key throws. With no dictionary selected the result is
        /// "&lt;NoDictSelected&gt;", and a null or empty entry gives a marker containing the key,
        /// so gaps show on screen instead of failing.
        /// </summary>
        public string Localize(string dictionaryKey)
        {
            if (string.IsNullOrEmpty(dictionaryKey))
                throw new ArgumentNullException("dictionaryKey");
            if (SelectedDictionary == null)
                return "<NoDictSelected>";

            string value = SelectedDictionary[dictionaryKey];

            if (string.IsNullOrEmpty(value))
                value = string.Format("<MissingLoc: {0}>", dictionaryKey);

            return value;
        }

        public string LocalizeEnum<EnumType>(EnumType enumValue)
        {
            return LocalizeEnum(enumValue, null, null);
        }

        /// <summary>
        /// Builds prefix + type name + "." + value name + postfix, treating null parts as empty.
        /// For example, prefix "UI.", enum Difficulty with value Hard and postfix ".Tip" look up
        /// "UI.Difficulty.Hard.Tip".
        /// </summary>
        public string LocalizeEnum<EnumType>(EnumType enumValue, string prefix, string postfix)
        {
            var enumName = typeof (EnumType).Name;
            var dictionaryKey = prefix ?? string.Empty;
            dictionaryKey = dictionaryKey + enumName + "." + enumValue.ToString();
            dictionaryKey = dictionaryKey + (postfix ?? string.Empty);
            return Localize(dictionaryKey);
        }

        public string LocalizeEnum<EnumType>(int enumValue)
        {
            return LocalizeEnum<EnumType>(enumValue, null, null);
        }

        public string LocalizeEnum<EnumType>(int enumValue, string prefix, string postfix)
        {
            return LocalizeEnum(typeof (EnumType), enumValue, prefix, postfix);
        }

        public string LocalizeEnum(Type enumType, int enumValue)
        {
            return LocalizeEnum(enumType, enumValue, null, null);
        }

        /// <summary>
        /// Enum.GetName returns null for a number with no named member, and null concatenates as
        /// empty, so an undefined 7 in Difficulty looks up "Difficulty." plus any postfix. A type
        /// that is not an enum makes Enum.GetName throw ArgumentException.
        /// </summary>
        public string LocalizeEnum(Type enumType, int enumValue, string prefix, string postfix)
        {
            if (enumType == null)
                throw new ArgumentNullException("enumType");
            var enumName = enumType.Name;
            var dictionaryKey = prefix ?? string.Empty;
            dictionaryKey = dictionaryKey + enumName + "." + Enum.GetName(enumType, enumValue);
            dictionaryKey = dictionaryKey + (postfix ?? string.Empty);
            return Localize(dictionaryKey);
        }

        private void RaiseDictionaryChanged(LocalizationDictionary localizationDictionary)
        {
            if (DictionaryChanged != null)
                DictionaryChanged(localizationDictionary);
        }

        #endregion
    }
}
