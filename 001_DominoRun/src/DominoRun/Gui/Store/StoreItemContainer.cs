/*
 * Wraps one StoreItemData record so the store list can bind to it. The wrapper exposes the item's
 * localized name and description, its price text and its bought and store-ready flags, and raises
 * change notifications only when a value differs. The localization key is "Store_" plus the
 * record's Name, and the description key adds "_Desc". The constructor fills the localized text
 * first, then the default price and bought flag from the data, then readiness, and builds
 * Properties last.
 */
using System;
using DominoRun.Data.Embedded;
using Taldaza.Unity.Storage;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using UnityEngine;
using Taldaza;

namespace DominoRun.Gui.Store
{
    public class StoreItemContainer : BaseLocalizationContainer<StoreItemData>
    {
        #region Fields

        private string _name;
        private string _description;
        private string _price;
        private bool _alreadyBought;
        private bool _isStoreReady;

        #endregion

        #region Constructors

        /// <summary>
        /// For example, a record named "Gems" gets the key "Store_Gems" and the description key
        /// "Store_Gems_Desc".
        /// </summary>
        public StoreItemContainer(ILocalizationService localizationService, StoreItemData storeItemData, bool isStoreReady)
                       : base(localizationService, string.Concat("Store_", storeItemData.Name), storeItemData)
        {
            // Fills Name and Description during construction; later refreshes come through the
            // same overridden hook.
            OnUpdateLocalization();

            // Starts as the record's default price text; StoreView later replaces it with the
            // platform's localized price.
            Price = storeItemData.DefaultPrice;
            AlreadyBought = storeItemData.AlreadyBought;

            IsStoreReady = isStoreReady;

            CreateProperties();
        }

        #endregion

        #region Storage Properties

        /// <summary>
        /// Casts the stored integer type to the StoreItemType enum, so the stored values must match
        /// that enum.
        /// </summary>
        public DominoRun.Data.StoreItemType Type
        {
            get { return (DominoRun.Data.StoreItemType)Data.Type; }
        }

        public string PlatformProductID
        {
            get { return Data.GetPlatformProductID(); }
        }

        #endregion

        #region StoreItemContainer Members

        public string Name
        {
            get { return _name; }
            set
            {
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        public string Price
        {
            get { return _price; }
            set
            {
                if (value != _price)
                {
                    _price = value;
                    NotifyPropertyChanged("Price");
                }
            }
        }

        public bool AlreadyBought
        {
            get { return _alreadyBought; }
            set
            {
                if (value != _alreadyBought)
                {
                    _alreadyBought = value;
                    NotifyPropertyChanged("AlreadyBought");
                }
            }
        }

        public bool IsStoreReady
        {
            get { return _isStoreReady; }
            set
            {
                if (value != _isStoreReady)
                {
                    _isStoreReady = value;
                    NotifyPropertyChanged("IsStoreReady");
                }
            }
        }

        /// <summary>
        /// Raw integer that callers compare against StorePropertiesType values cast to int.
        /// </summary>
        public int PropertiesType
        {
            get
            {
                return Data.PropertiesType;
            }
        }

        /// <summary>
        /// Remains null unless PropertiesType is LevelSolutionWorldOwnership; StoreView casts it to
        /// LevelSolutionWorldProperties to read WorldID.
        /// </summary>
        public IProperties Properties { get; private set; }

        #endregion

        #region Private Methods

        protected override void OnUpdateLocalization()
        {
            Name = Localization.Localize(LocalizationKey);
            Description = Localization.Localize(string.Concat(LocalizationKey, "_Desc"));
        }

        /// <summary>
        /// Only the LevelSolutionWorldOwnership type is recognized; any other type leaves
        /// Properties null.
        /// </summary>
        private void CreateProperties()
        {
            if (Data.PropertiesType == (int)StorePropertiesType.LevelSolutionWorldOwnership)
            {
                Properties = new LevelSolutionWorldProperties(Data.Properties);
            }
        }

        #endregion
    }
}
