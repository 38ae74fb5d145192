/*
 * Contract for localization that holds several dictionaries, each added under a key together with
 * a resource dictionary path. SelectedKey and SelectedDictionary report the current choice, which
 * Activate or TryActivate set by key. DictionaryChanged passes a LocalizationDictionary to
 * listeners, and lookups go through Localize, the string indexer or LocalizeEnum.
 */
using System;

using System.Collections.Generic;

namespace Taldaza.Unity.Gui.Noesis.Services.LocalizationService
{
    public interface ILocalizationService
    {
        event Action<LocalizationDictionary> DictionaryChanged;

        IList<string> LocalizationKeys { get; }

        string SelectedKey { get; }

        LocalizationDictionary SelectedDictionary { get; }

        int NumberOfRegisteredDictionaries { get; }

        string this[string key] { get; set; }

        void Add(string key, string resourceDictionaryPath);

        void Add(string key, string resourceDictionaryPath, bool isDefault);

        void Activate(string key);

        void TryActivate(string key);

        string Localize(string dictionaryKey);

        string LocalizeEnum<EnumType>(EnumType enumValue);

        string LocalizeEnum<EnumType>(EnumType enumValue, string prefix, string postfix);

        string LocalizeEnum<EnumType>(int enumValue);

        string LocalizeEnum<EnumType>(int enumValue, string prefix, string postfix);

        /// <summary>
        /// The Type overloads serve callers that know the enum type only at run time, where the
        /// generic forms cannot be called.
        /// </summary>
        string LocalizeEnum(Type enumType, int enumValue);

        string LocalizeEnum(Type enumType, int enumValue, string prefix, string postfix);
    }
}
