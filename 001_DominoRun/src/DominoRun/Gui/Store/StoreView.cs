/*
 * Shows the store dialog, which lists purchasable items and handles in-app purchases through Unity
 * IAP. OnBeginPostInit creates the commands, the entry collection and the data provider, and
 * starts IAP initialization. OnShowing rebuilds StoreEntries each time the dialog opens.
 * OnInitialized copies platform prices and readiness onto matching entries and applies receipts
 * that already exist. A purchase runs from the buy command to a confirmation dialog, then to
 * InitiatePurchase and ProcessPurchase, which marks the item bought, stores it and grants content
 * ownership. Debug builds skip IAP: the store counts as ready and purchases and restores succeed
 * immediately.
 */
using System.Linq;
using System.Windows.Input;
using DominoRun.Content;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using DominoRun.Gui.Dialogs;
using DominoRun.Storages;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Storage;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using System.Collections.ObjectModel;

namespace DominoRun.Gui.Store
{
    [global::Noesis.UserControlSource("Assets/[Gui]/Store/StoreView.xaml")]
    public class StoreView : BaseDialogViewModel, IStoreListener, IStoreViewModel
    {
        #region Fields

        private IStoreItemDataProvider _storeItemDataProvider;
        private ConfigurationBuilder _configurationBuilder;
        private IStoreController _storeController;
        private IExtensionProvider _extensionProvider;
        /// <summary>
        /// Moves from NotYetStarted to StartedAndPending, then to Succeeded or Failed. It blocks a
        /// second initialization and feeds IsStoreReady.
        /// </summary>
        private StoreInitializationState _storeInitializationState;
        /// <summary>
        /// The item waiting for purchase confirmation. OnBuyStoreItemCommand sets it, and a Yes
        /// answer clears it after purchasing.
        /// </summary>
        private StoreItemContainer _selectedStoreItemContainer;
        private bool _isRecoverTransactionsButtonVisible;

        #endregion

        #region Constructors

        public StoreView()
        {
        }

        #endregion

        #region Public Properties

        public override string Key
        {
            get { return ViewNames.Store; }
        }

        public ICommand BuyStoreItemCommand { get; private set; }
        public ICommand RestoreTransactionsCommand { get; private set; }

        #endregion

        #region StoreView Members

        public ObservableCollection<StoreItemContainer> StoreEntries { get; private set; }

        public bool IsRecoverTransactionsButtonVisible
        {
            get { return _isRecoverTransactionsButtonVisible; }
            set
            {
                if (value != _isRecoverTransactionsButtonVisible)
                {
                    _isRecoverTransactionsButtonVisible = value;
                    NotifyPropertyChanged("IsRecoverTransactionsButtonVisible");
                }
            }
        }

        /// <summary>
        /// Debug builds are always ready; otherwise the store is ready only after OnInitialized
        /// reports success.
        /// </summary>
        public bool IsStoreReady
        {
            get { return Debug.isDebugBuild || _storeInitializationState == StoreInitializationState.Succeeded; }
        }

        #endregion

        #region Overrides

        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Containers built here read IsStoreReady at construction, so if initialization has
            // already succeeded they start out ready.
            LoadStoreEntries();
        }

        public override void OnClosing()
        {
            base.OnClosing();

            // Saves GameSettings each time the dialog closes.
            UnityStorageSingleton<GameSettings>.Instance.Save();
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            BuyStoreItemCommand = new RelayCommand<StoreItemContainer>(OnBuyStoreItemCommand, OnCanBuyStoreItemCommand);
            RestoreTransactionsCommand = new RelayCommand(OnRestoreTransactionsCommand);

            StoreEntries = new ObservableCollection<StoreItemContainer>();

            _storeItemDataProvider = Singleton<ServiceManager>.Instance.Resolve<IStoreItemDataProvider>();

            // Runs once in post-init, before any OnShowing has filled StoreEntries.
            InitializePurchaseSystem();
        }

        #endregion

        #region Private Methods

        private void LoadStoreEntries()
        {
            StoreEntries.Clear();

            var storeItemData = _storeItemDataProvider.GetAll(si => si.OrderID, true);
            // Only the first SolutionAllWorlds item counts as the early-access item; when no such
            // item exists, hasBoughtEarlyAccess is false.
            var earlyAccessItemData = storeItemData.FirstOrDefault(si => si.Type == (int)DominoRun.Data.StoreItemType.SolutionAllWorlds);
            bool hasBoughtEarlyAccess = earlyAccessItemData != null && earlyAccessItemData.AlreadyBought;

            foreach (var storeItem in storeItemData)
            {
                var container = new StoreItemContainer(Localization, storeItem, IsStoreReady);
                StoreEntries.Add(container);

                if (container.PropertiesType == (int)StorePropertiesType.LevelSolutionWorldOwnership &&
                    hasBoughtEarlyAccess)
                {
                    // Only the displayed flag changes; the record's stored AlreadyBought stays as
                    // it is, so the item is shown as owned without being saved as bought.
                    container.AlreadyBought = true;
                }
            }
        }

        /// <summary>
        /// In debug builds the method marks entries ready and returns, leaving the state at
        /// NotYetStarted and IAP untouched.
        /// </summary>
        private void InitializePurchaseSystem()
        {
            // pretend we were successful when initializing the store
            if (Debug.isDebugBuild)
            {
                foreach (var storeEntry in StoreEntries)
                {
                    storeEntry.IsStoreReady = true;
                }
                return;
            }

            // Only the first call in the NotYetStarted state proceeds; any later call returns
            // here.
            if (_storeInitializationState != StoreInitializationState.NotYetStarted)
            {
                return;
            }

            _configurationBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            _storeInitializationState = StoreInitializationState.StartedAndPending;

            var storeItemDataCollection = _storeItemDataProvider.GetAll();
            foreach (var storeItemData in storeItemDataCollection)
            {
                // Items without a platform product ID are not registered with IAP. The stored
                // ProductType integer is cast to the IAP enum, so its values must match that enum.
                if (!string.IsNullOrEmpty(storeItemData.GetPlatformProductID()))
                {
                    _configurationBuilder.AddProduct(storeItemData.GetPlatformProductID(), (UnityEngine.Purchasing.ProductType)storeItemData.ProductType);
                }
            }

            // Initialization completes asynchronously; the result arrives through OnInitialized or
            // OnInitializeFailed.
            UnityPurchasing.Initialize(this, _configurationBuilder);
        }

        /// <summary>
        /// In debug builds the item is granted directly, with no confirmation from the store.
        /// </summary>
        private void Purchase(StoreItemContainer storeItemContainer)
        {
            // pretend we were successful when purchasing an item
            if (Debug.isDebugBuild)
            {
                UpdateStoreItem(storeItemContainer);
                
                return;
            }

            Purchase(storeItemContainer.PlatformProductID);
        }

        private void Purchase(string productID)
        {
            // When the store is not ready, the purchase is dropped silently and no message is
            // shown.
            if (!IsStoreReady)
            {
                return;
            }

            _storeController.InitiatePurchase(productID);
        }

        /// <summary>
        /// Marks both the container and its record as bought, stores the record, then grants
        /// content. A SolutionAllWorlds item grants every world, even if its properties type would
        /// also match; otherwise a LevelSolutionWorldOwnership item grants the single world named
        /// in its properties.
        /// </summary>
        private void UpdateStoreItem(StoreItemContainer storeItemContainer)
        {
            storeItemContainer.AlreadyBought             = true;
            storeItemContainer.Data.AlreadyBought        = true;

            _storeItemDataProvider.AddOrUpdate(storeItemContainer.Data);

            if (storeItemContainer.Type == DominoRun.Data.StoreItemType.SolutionAllWorlds)
            {
                Singleton<ContentManager>.Instance.SetLevelSolutionAllWorldOwnership();
            }
            else if (storeItemContainer.PropertiesType == (int)StorePropertiesType.LevelSolutionWorldOwnership)
            {
                // The cast holds because StoreItemContainer builds LevelSolutionWorldProperties
                // for exactly this properties type.
                Singleton<ContentManager>.Instance.SetLevelSolutionWorldOwnership((storeItemContainer.Properties as LevelSolutionWorldProperties).WorldID);
            }
        }

        #endregion

        #region IStoreListener Members

        /// <summary>
        /// Products are matched to entries by platform product ID, and products with no matching
        /// entry are ignored. A product that has a receipt but is not yet marked bought is granted
        /// here, which restores earlier purchases on start-up.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _storeController = controller;
            _extensionProvider = extensions;

            Debug.Log("Store Initialization succeeded.");
            _storeInitializationState = StoreInitializationState.Succeeded;

            foreach (var product in controller.products.all)
            {
                var storeEntry = StoreEntries.FirstOrDefault(si => si.PlatformProductID == product.definition.id);
                if (storeEntry != null)
                {
                    storeEntry.IsStoreReady     = true;
                    storeEntry.Price            = product.metadata.localizedPriceString;
                    if (!storeEntry.AlreadyBought && product.hasReceipt)
                    {
                        UpdateStoreItem(storeEntry);
                    }
                }
            }
        }

        /// <summary>
        /// The failure message waits 1.5 seconds and appends the localized failure reason to the
        /// description text.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            _storeInitializationState = StoreInitializationState.Failed;

            Debug.Log("Store Initialization failed.");

            SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine
            (
                Coroutines.WaitThenExecute
                (
                    1.5f, () =>
                    {
                        var header = Localization.Localize("Store_Message_StoreInitFailed_Header");
                        var desc = string.Format("{0}\n\n{1}", Localization.Localize("Store_Message_StoreInitFailed_Desc"), Localization.LocalizeEnum(error));
                        GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData(false, header, desc));
                    }
                )
            );
        }

        /// <summary>
        /// The failure message is shown immediately; the header and description are built from
        /// localization keys plus the localized failure reason.
        /// </summary>
        public void OnPurchaseFailed(Product product, PurchaseFailureReason purchaseFailureReason)
        {
            Debug.Log("Purchase failed.");

            var header = Localization.Localize("Store_Message_PurchaseFailed_Header");
            var desc = string.Format("{0}\n\n{1}", Localization.Localize("Store_Message_PurchaseFailed_Desc"), Localization.LocalizeEnum(purchaseFailureReason));
            GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData(false, header, desc));
        }

        /// <summary>
        /// Returns Complete when a matching entry was granted, so IAP finishes the transaction.
        /// Returns Pending when no entry matches, so IAP keeps the transaction open instead of
        /// treating it as delivered.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var storeEntry = StoreEntries.FirstOrDefault(si => si.PlatformProductID == e.purchasedProduct.definition.id);
            if (storeEntry != null)
            {
                UpdateStoreItem(storeEntry);

                SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine
                (
                    Coroutines.WaitThenExecute
                    (
                        0.3f, () =>
                        {
                            // The success message waits 0.3 seconds.
                            GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("Store_Message_PurchaseSucceeded_Header", "Store_Message_PurchaseSucceeded_Desc"));
                        }
                    )
                );

                return PurchaseProcessingResult.Complete;
            }

            return PurchaseProcessingResult.Pending;
        }

        #endregion

        #region Event Handlers

        private void HandleBuyItemDialogResult(DialogResult dialogResult)
        {
            // Only a Yes answer with a pending selection buys the item. A No answer leaves the
            // selection in place until the next buy command overwrites it.
            if (dialogResult == DialogResult.Yes && _selectedStoreItemContainer != null)
            {
                Purchase(_selectedStoreItemContainer);
                _selectedStoreItemContainer = null;
            }
        }

        private void HandleRestoreTransactionsDialogResult(DialogResult dialogResult)
        {
            Debug.Log("HandleRestoreTransactionsDialogResult: " + dialogResult.ToString());
            if (dialogResult == DialogResult.Yes)
            {
                // Debug builds report a successful restore without contacting any store.
                if (Debug.isDebugBuild)
                {
                    HandleRestoreTransactionsResult(true);

                    return;
                }

                // _extensionProvider is set only by OnInitialized, so before a successful
                // initialization no restore runs and no result message appears.
                if (_extensionProvider != null)
                {
                    _extensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(HandleRestoreTransactionsResult);
                }
            }
        }

        /// <summary>
        /// Shows only the outcome message after 0.3 seconds; the true or false result chooses
        /// between the positive and negative texts.
        /// </summary>
        private void HandleRestoreTransactionsResult(bool result)
        {
            Debug.Log("HandleRestoreTransactionsResult: " + result.ToString());

            SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine
            (
                Coroutines.WaitThenExecute
                (
                    0.3f, () =>
                    {
                        if (result)
                        {
                            GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("Store_Message_RestoreTransactionsComplete_Header", "Store_Message_RestoreTransactionsComplete_Positive"));
                        }
                        else
                        {
                            GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("Store_Message_RestoreTransactionsComplete_Header", "Store_Message_RestoreTransactionsComplete_Negative"));
                        }
                    }
                )
            );
        }

        private void OnBuyStoreItemCommand(StoreItemContainer storeItemContainer)
        {
            Debug.Log("Buy Store Entry: " + storeItemContainer.Name);

            _selectedStoreItemContainer = storeItemContainer;
            var header = Localization.Localize("Store_Message_PurchaseItem_Header");
            // The price fills the {0} placeholder of the localized template, and the item name
            // follows after a blank line. For example, "Buy for {0}?" with price "$0.99" becomes
            // "Buy for $0.99?" followed by two line breaks and the name.
            var desc = string.Format("{0}\n\n{1}", string.Format(Localization.Localize("Store_Message_PurchaseItem_Desc"), storeItemContainer.Price), storeItemContainer.Name);
            GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData(false, header, desc, true, DialogResult.Yes, DialogResult.No),
                                        HandleBuyItemDialogResult);
        }

        private bool OnCanBuyStoreItemCommand(StoreItemContainer storeItemContainer)
        {
            // Buying is disabled when the store is not ready, when no item is given or when the
            // item is already bought.
            return IsStoreReady && storeItemContainer != null && !storeItemContainer.AlreadyBought;
        }

        private void OnRestoreTransactionsCommand(object obj)
        {
            // Asks for a Yes or No answer; HandleRestoreTransactionsDialogResult carries out the
            // restore only on Yes.
            GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("Store_Message_RestoreTransactions_Header", "Store_Message_RestoreTransactions_Desc", true, DialogResult.Yes, DialogResult.No),
                                        HandleRestoreTransactionsDialogResult);
        }

        private bool OnCanRestoreTransactionsCommand(object obj)
        {
            return IsStoreReady;
        }

        #endregion
    }
}
