/*
 * Hosts the account screen. It tracks whether the user is logged in, shows user details fetched
 * from the server, and opens the login, EULA/create-user, change-details and activation dialogs
 * inside its container panel. OnBeginPostInit resolves the server data provider, builds the
 * commands and subscribes to the account manager's fetch request, and OnEndPostInit registers the
 * child dialog views. A fetch or logout sets IsWaitingForResponse and OnUpdate times it out. The
 * server callbacks update both the shared AccountManager account data and the bound properties.
 * Opening a child dialog hides this view's inner panel, and any dialog result shows it again.
 */
namespace DominoRun.Gui.AccountManagement
{
    using System;
    using DominoRun.AccountManagement;
    using DominoRun.Data;
    using DominoRun.Data.Webservice;
    using DominoRun.DataProviders.Webservice;
    using DominoRun.Storages;
    using Noesis;
    using Taldaza;
    using Taldaza.Unity;
    using Taldaza.Unity.Gui.Noesis;
    using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
    using Taldaza.Unity.Storage;

    using System.Windows.Input;
    using UnityEngine;

    [UserControlSource("Assets/[Gui]/AccountManagement/AccountManagementView.xaml")]
    public class AccountManagementView : BaseDialogViewModel, IAccountManagementViewModel
    {
        #region Private Fields
        private Noesis.Panel _mainPanel;

        private Noesis.Panel _containerPanel;

        private IServerDataProvider _serverDataProvider;

        /// <summary>
        /// A server callback or OnUpdate's timeout clears this flag. While it is true,
        /// FetchUserdetailsCommand cannot execute.
        /// </summary>
        private bool _isWaitingForResponse;

        /// <summary>
        /// This stays Unknown until the first OnShowing or server result. Assign it through the
        /// ViewState property so that the three Is* flags get notified.
        /// </summary>
        private AccountManagementViewState viewState;

        private bool _isActivationRequired;

        private string _username;

        private string _authorName;

        private string _email;

        private string _registrationDate;

        private string _accountStateText;

        private int _numberOfPublishedLevels;
        #endregion

        #region Public Constructors
        public AccountManagementView()
        {
        }
        #endregion

        #region Interface Implementations
        public override string Key
        {
            get { return ViewNames.AccountManagement; }
        }
        #endregion

        #region Properties

        public ICommand OpenLoginDialogCommand { get; private set; }

        public ICommand LogoutCommand { get; private set; }

        public ICommand OpenCreateUserDialogCommand { get; private set; }

        public ICommand OpenChangeUserdetailsDialogCommand { get; private set; }

        public ICommand FetchUserdetailsCommand { get; private set; }

        public ICommand OpenActivationDialogCommand { get; private set; }

        private Storyboard ScaleShowStoryboard { get; set; }

        private Storyboard ScaleHideStoryboard { get; set; }
        #endregion

        #region IAccountManagement Implementations
        public bool IsWaitingForResponse
        {
            get { return _isWaitingForResponse; }
            // Every assignment restarts the timeout clock at 0, even one that sets the same value.
            // This setter raises no property change.
            protected set
            {
                if (_isWaitingForResponse != value)
                {
                    _isWaitingForResponse = value;
                }

                this.WaitingForResponseDuration = 0.0f;
            }
        }

        /// <summary>
        /// Holds the seconds OnUpdate has accumulated while waiting, which are compared against the
        /// 10 second limit.
        /// </summary>
        public float WaitingForResponseDuration { get; private set; }

        private AccountManagementViewState ViewState
        {
            get { return this.viewState; }
            // IsUnknown, IsLoggedIn and IsLoggedOut are derived from this value, so all three are
            // notified on every change.
            set
            {
                if (value != this.viewState)
                {
                    this.viewState = value;

                    NotifyPropertyChanged("IsUnknown");
                    NotifyPropertyChanged("IsLoggedIn");
                    NotifyPropertyChanged("IsLoggedOut");
                }
            }
        }

        public bool IsUnknown
        {
            get { return this.ViewState == AccountManagementViewState.Unknown; }
        }

        public bool IsLoggedIn
        {
            get { return this.ViewState == AccountManagementViewState.LoggedIn; }
        }

        public bool IsLoggedOut
        {
            get { return this.ViewState == AccountManagementViewState.LoggedOut; }
        }

        public bool IsActivationRequired
        {
            get { return this._isActivationRequired; }
            set
            {
                if (value != _isActivationRequired)
                {
                    _isActivationRequired = value;
                    NotifyPropertyChanged("IsActivationRequired");
                }
            }
        }

        public string Username
        {
            get { return this._username; }
            set
            {
                if (value != this._username)
                {
                    this._username = value;
                    NotifyPropertyChanged("Username");
                }
            }
        }

        public string AuthorName
        {
            get { return this._authorName; }
            set
            {
                if (value != this._authorName)
                {
                    this._authorName = value;
                    NotifyPropertyChanged("AuthorName");
                }
            }
        }

        public string Email
        {
            get { return this._email; }
            set
            {
                if (value != this._email)
                {
                    this._email = value;
                    NotifyPropertyChanged("Email");
                }
            }
        }

        public string RegistrationDate
        {
            get { return this._registrationDate; }
            set
            {
                if (value != this._registrationDate)
                {
                    this._registrationDate = value;
                    NotifyPropertyChanged("RegistrationDate");
                }
            }
        }

        public string AccountStateText
        {
            get { return this._accountStateText; }
            set
            {
                if (value != this._accountStateText)
                {
                    this._accountStateText = value;
                    NotifyPropertyChanged("AccountStateText");
                }
            }
        }

        public int NumberOfPublishedLevels
        {
            get { return this._numberOfPublishedLevels; }
            set
            {
                if (value != this._numberOfPublishedLevels)
                {
                    this._numberOfPublishedLevels = value;
                    NotifyPropertyChanged("NumberOfPublishedLevels");
                }
            }
        }
        #endregion

        #region Public Methods
        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // A session held in memory triggers a fresh fetch. Otherwise a state still Unknown
            // becomes LoggedOut, and an earlier LoggedIn or LoggedOut is kept as it is.
            if (!string.IsNullOrEmpty(AccountManager.Instance.AccountData.SessionString))
            {
                this.PerformFetchUserdetails();
            }
            else if (this.IsUnknown)
            {
                this.ViewState = AccountManagementViewState.LoggedOut;
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            // At 60 updates per second of about 0.0167 s each, the flag clears on the update that
            // pushes the total past 10 s, around the 601st. A response arriving later is still
            // handled by its callback.
            if (this.IsWaitingForResponse)
            {
                this.WaitingForResponseDuration += deltaTime;
                if (this.WaitingForResponseDuration > 10.0f)
                {
                    Debug.LogWarning("Response timeout! " + deltaTime);
                    this.IsWaitingForResponse = false;
                }
            }
        }

        public void ShowModalDialog(string dialogName)
        {
            // The inner panel stays hidden while the child dialog is shown. HandleDialogResult
            // re-shows it whatever the result.
            this.HideInnerDialog();
            this.GuiDisplayService.ShowModal(dialogName, this.HandleDialogResult);
        }
        #endregion

        #region Member Methods
        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            this.IsWaitingForResponse = false;

            _mainPanel = this.FindName("MainPanel") as Panel;
            _containerPanel = this.FindName("ContainerPanel") as Panel;

            // The provider is resolved once here. PerformFetchUserdetails and OnLogoutCommand both
            // use it, so they depend on OnBeginPostInit having run.
            _serverDataProvider = Singleton<ServiceManager>.Instance.Resolve<IServerDataProvider>();

            this.OpenLoginDialogCommand = new RelayCommand(OnOpenLoginDialogCommand);
            this.LogoutCommand = new RelayCommand(OnLogoutCommand);

            // These three commands have can-execute checks tied to ViewState or
            // IsWaitingForResponse. The login, logout and activation commands are created without
            // a can-execute check.
            this.OpenCreateUserDialogCommand = new RelayCommand(OnOpenCreateUserDialogCommand, OnCanOpenCreateUserDialogCommand);
            this.OpenChangeUserdetailsDialogCommand = new RelayCommand(OnOpenChangeUserdetailsDialogCommand, OnCanOpenChangeUserdetailsDialogCommand);
            this.FetchUserdetailsCommand = new RelayCommand(OnFetchUserdetailsCommand, OnCanFetchUserDetailsCommand);
            this.OpenActivationDialogCommand = new RelayCommand(OnOpenActivationDialog);

            // When the account manager raises this event, the view refetches user details just as
            // the fetch command does.
            AccountManager.Instance.PerformFetchUserdetailsRequested += this.AccountManager_PerformFetchUserdetailsRequested;
        }

        protected override void OnEndPostInit()
        {
            base.OnEndPostInit();

            // Registers the seven child dialogs under the ViewNames keys that ShowModalDialog and
            // the EULA dialog pass to ShowModal.
            this.RegisterDisplayEntry<AcceptEulaDialogView>(ViewNames.AccountManagementAcceptEula);
            this.RegisterDisplayEntry<ActivationDialogView>(ViewNames.AccountManagementActivation);
            this.RegisterDisplayEntry<ChangeUserdetailsDialogView>(ViewNames.AccountManagementUpdateUserdetails);
            this.RegisterDisplayEntry<CreateUserDialogView>(ViewNames.AccountManagementCreateUser);
            this.RegisterDisplayEntry<LoginDialogView>(ViewNames.AccountManagementLogin);
            this.RegisterDisplayEntry<RecoverPasswordDialogView>(ViewNames.AccountManagementRecoverPassword);
            this.RegisterDisplayEntry<RecoverUsernameDialogView>(ViewNames.AccountManagementRecoverUsername);
        }

        protected override void OnFetchStoryboards()
        {
            base.OnFetchStoryboards();

            this.ScaleShowStoryboard = this.FetchStoryboard("DialogScaleShowStoryboard");
            this.ScaleHideStoryboard = this.FetchStoryboard("DialogScaleHideStoryboard");
        }

        protected override void OnDisplayUserControlAdded(DisplayUserControl displayUserControl)
        {
            base.OnDisplayUserControlAdded(displayUserControl);

            // Each added display control becomes a child of the container panel.
            // Account-management dialogs also get a reference back to this view.
            _containerPanel.Children.Add(displayUserControl);

            BaseAccountManagementDialogViewModel baseAccountManagementDialogViewModel = displayUserControl as BaseAccountManagementDialogViewModel;
            if (baseAccountManagementDialogViewModel != null)
            {
                baseAccountManagementDialogViewModel.AccountManagementViewModel = this;
            }
        }

        private void ShowInnerDialog()
        {
            if (this.ScaleShowStoryboard != null)
            {
                this.ScaleShowStoryboard.Begin(this);
            }
        }

        private void HideInnerDialog()
        {
            if (this.ScaleHideStoryboard != null)
            {
                this.ScaleHideStoryboard.Begin(this);
            }
        }

        private void PerformFetchUserdetails()
        {
            // The fetch uses the session stored in GameData, not the one in memory. An empty
            // stored session means LoggedOut with no request, and a non-empty one overwrites
            // AccountData.SessionString before the call.
            if (string.IsNullOrEmpty(UnityStorageSingleton<GameData>.Instance.LastSessionString))
            {
                this.ViewState = AccountManagementViewState.LoggedOut;
                return;
            }

            AccountManager.Instance.AccountData.SessionString = UnityStorageSingleton<GameData>.Instance.LastSessionString;

            this.IsWaitingForResponse = true;
            // The result arrives through OnHandleFetchUserdetailsResult, possibly after OnUpdate
            // has already cleared the waiting flag.
            _serverDataProvider.FetchUserdetails(this.OnHandleFetchUserdetailsResult, AccountManager.Instance.AccountData.SessionString);
        }

        private void OnHandleFetchUserdetailsResult(GameUserData gameUserData)
        {
            // The handler's work runs through AccountManager.Instance.Call rather than directly in
            // the server callback.
            AccountManager.Instance.Call(() =>
            {
                {
                    if (gameUserData == null)
                    {
                        // A null result takes the full logout path. Passing true clears the
                        // in-memory and stored session, sets LoggedOut and empties the shown data.
                        this.OnLogoutFinished(true);
                    }
                    else
                    {
                        this.ViewState = AccountManagementViewState.LoggedIn;
                        // The chained assignments keep the shared account data and the bound view
                        // properties in step.
                        AccountManager.Instance.AccountData.Username = this.Username = gameUserData.Username;
                        AccountManager.Instance.AccountData.AuthorName = this.AuthorName = gameUserData.Name;
                        AccountManager.Instance.AccountData.Email = this.Email = gameUserData.Email;
                        AccountManager.Instance.AccountData.UserState = gameUserData.State;
                        this.AccountStateText = Localization.LocalizeEnum(gameUserData.State);
                        this.NumberOfPublishedLevels = gameUserData.PublishedLevels;
                        // Only the WaitingForActivation state makes the activation option
                        // available.
                        this.IsActivationRequired = gameUserData.State == AccountState.WaitingForActivation;

                        Debug.Log("RegDate: "+ gameUserData.RegistrationTimestamp);
                        DateTime registrationDate;
                        // RegistrationDate is set only when the timestamp parses, otherwise the
                        // previously shown value stays. Both parsing and ToString use the current
                        // culture.
                        if (DateTime.TryParse(gameUserData.RegistrationTimestamp, out registrationDate))
                        {
                            this.RegistrationDate = registrationDate.ToString();
                        }
                    }

                    // The flag is cleared on both outcomes. On the null path, OnLogoutFinished has
                    // already cleared it.
                    this.IsWaitingForResponse = false;
                }
            });
        }

        private void OnLogoutFinished(bool result)
        {
            this.IsWaitingForResponse = false;
            // A failed logout leaves the session, the view state and the shown data unchanged.
            if (!result)
            {
                return;
            }
            
            // The in-memory session is cleared at once, and the stored LastSessionString is
            // cleared through AccountManager.Instance.Call. After that, a later
            // PerformFetchUserdetails finds no session and goes straight to LoggedOut.
            AccountManager.Instance.AccountData.SessionString = string.Empty;
            AccountManager.Instance.Call(() =>
            {
                UnityStorageSingleton<GameData>.Instance.LastSessionString = string.Empty;
            });
            
            this.ViewState = AccountManagementViewState.LoggedOut;
            this.ClearUserData();
        }

        private void ClearUserData()
        {
            this.Username = string.Empty;
            this.AuthorName = string.Empty;
            this.Email = string.Empty;
            this.AccountStateText = string.Empty;
            // RegistrationDate returns to null, its value before any fetch, while the text fields
            // become empty strings.
            this.RegistrationDate = null;
            this.NumberOfPublishedLevels = 0;
        }
        #endregion

        #region Event Handling
        private void HandleDialogResult(DialogResult dialogResult)
        {
            // Any result, including cancel, restores the inner panel.
            this.ShowInnerDialog();
        }

        private void AccountManager_PerformFetchUserdetailsRequested()
        {
            this.PerformFetchUserdetails();
        }

        private void OnOpenLoginDialogCommand(object obj)
        {
            this.ShowModalDialog(ViewNames.AccountManagementLogin);
        }

        private void OnLogoutCommand(object obj)
        {
            this.IsWaitingForResponse = true;
            _serverDataProvider.Logout(this.OnLogoutFinished, AccountManager.Instance.AccountData.SessionString);
        }

        private void OnOpenCreateUserDialogCommand(object obj)
        {
            // Account creation starts at the EULA dialog, and accepting there opens the
            // create-user dialog.
            this.ShowModalDialog(ViewNames.AccountManagementAcceptEula);
        }

        private bool OnCanOpenCreateUserDialogCommand(object obj)
        {
            // Creation is offered only in the LoggedOut state, not while the state is still
            // Unknown.
            return this.IsLoggedOut;
        }

        private void OnOpenChangeUserdetailsDialogCommand(object obj)
        {
            this.ShowModalDialog(ViewNames.AccountManagementUpdateUserdetails);
        }

        private bool OnCanOpenChangeUserdetailsDialogCommand(object obj)
        {
            return this.IsLoggedIn;
        }

        private void OnFetchUserdetailsCommand(object obj)
        {
            this.PerformFetchUserdetails();
        }

        private bool OnCanFetchUserDetailsCommand(object arg)
        {
            // This blocks overlapping fetches. Once the 10 s timeout has passed, a new fetch is
            // allowed again.
            return !IsWaitingForResponse;
        }

        private void OnOpenActivationDialog(object obj)
        {
            this.ShowModalDialog(ViewNames.AccountManagementActivation);
        }
        #endregion
    }
}
