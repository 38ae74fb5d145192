/*
 * Handles sign-in: both fields must be non-empty, and then Login posts the credentials. On success
 * the result handler stores the session, refreshes user details and closes the dialog; on failure
 * it shows a message. A login that needs activation also opens the activation dialog. The same
 * path runs when AccountManager raises AutoLoginRequested, which the dialog subscribes to during
 * post-initialisation. The recovery commands hide this dialog with a scale storyboard and show a
 * recovery dialog modally. When that dialog returns, the show storyboard plays again along with
 * any pending login message.
 */
using DominoRun.Data;
using DominoRun.Storages;
using Noesis;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Storage;
using System.Windows.Input;
using UnityEngine;

namespace DominoRun.Gui.AccountManagement
{
    [UserControlSource("Assets/[Gui]/AccountManagement/LoginDialog/LoginDialogView.xaml")]
    public class LoginDialogView : BaseAccountManagementDialogViewModel, ILoginDialogViewModel
    {
        private string _username = string.Empty;

        private string _password = string.Empty;

        public LoginDialogView()
        {
        }

        public override string Key
        {
            get { return ViewNames.AccountManagementLogin; }
        }

        /// <summary>
        /// Fetched in OnFetchStoryboards and null until then, which the show and hide helpers
        /// check.
        /// </summary>
        private Storyboard ScaleShowStoryboard { get; set; }

        private Storyboard ScaleHideStoryboard { get; set; }

        public string Username
        {
            get { return _username; }
            set
            {
                if (value != _username)
                {
                    _username = value;
                    NotifyPropertyChanged("Username");
                    
                    ValidateUserInput();
                }
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                if (value != _password)
                {
                    _password = value;
                    NotifyPropertyChanged("Password");

                    ValidateUserInput();
                }
            }
        }

        public ICommand LoginCommand { get; private set; }

        public ICommand RecoverUserCommand { get; private set; }

        public ICommand RecoverPasswordCommand { get; private set; }

        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Written after the base reset. Message is cleared before UpdateLoginMessage, so a
            // pending account message is the only text shown.
            Username = string.Empty;
            Password = string.Empty;
            Message = string.Empty;

            UpdateLoginMessage();
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            LoginCommand = new RelayCommand(OnLoginCommand, OnCanLoginCommand);
            RecoverUserCommand = new RelayCommand(OnRecoverUserCommand);
            RecoverPasswordCommand = new RelayCommand(OnRecoverPasswordCommand);

            // Lets AccountManager start a login here with credentials it supplies.
            SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AutoLoginRequested += AccountManager_AutoLoginRequested;
        }

        protected override void OnFetchStoryboards()
        {
            base.OnFetchStoryboards();

            ScaleShowStoryboard = FetchStoryboard("DialogScaleShowStoryboard");
            ScaleHideStoryboard = FetchStoryboard("DialogScaleHideStoryboard");
        }

        protected override void OnRegisterUserInput()
        {
            base.OnRegisterUserInput();

            RegisterAccountManagementInput(AccountManagementInput.Username);
            RegisterAccountManagementInput(AccountManagementInput.Password);
        }

        protected override void OnResetUserInput()
        {
            base.OnResetUserInput();

            Username = string.Empty;
            Password = string.Empty;
        }

        private void ShowInnerDialog()
        {
            if (ScaleShowStoryboard != null)
                ScaleShowStoryboard.Begin(this);
        }

        private void HideInnerDialog()
        {
            if (ScaleHideStoryboard != null)
                ScaleHideStoryboard.Begin(this);
        }

        private void ValidateUserInput()
        {
            // Login only needs both fields to be non-empty; this class never flags the registered
            // Username and Password entries.
            IsUserInputValid = !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password);
        }

        private void UpdateLoginMessage()
        {
            // A message left in account data is shown once and then cleared, so it does not
            // reappear on the next showing.
            if (!string.IsNullOrEmpty(SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.LoginMessage))
            {
                Message = SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.LoginMessage;
                SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.LoginMessage = string.Empty;
            }
        }

        private void Login(string username, string password)
        {
            // Also reached from auto-login, so supplied credentials that are empty, or that arrive
            // during a pending request, are dropped.
            if (!IsUserActionAllowed)
                return;

            Debug.Log("Login: " + username);

            Message = Localization.Localize("AccountManagement_Login_Message_LoggingIn");
            IsWaitingForResponse = true;

            ServerDataProvider.Login(OnHandleLoginResult, username, password);
        }

        private void OnHandleLoginResult(string sessionString, LoginResult loginResult)
        {
            Debug.Log("Result: " + loginResult);

            switch (loginResult)
            {
                case LoginResult.Successful:
                case LoginResult.SuccessfulActivationRequired:
                    // Both success cases share one branch; the session string is stored in
                    // GameData before user details are fetched.
                    SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.Call(() =>
                    {
                        Message = Localization.LocalizeEnum(loginResult);

                        UnityStorageSingleton<GameData>.Instance.LastSessionString = sessionString;
                        Debug.Log("Saved LastSessionString");

                        SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.PerformFetchUserdetails();
                        Close();

                        // Opened after Close, so the activation dialog takes the place of the
                        // login dialog.
                        if (loginResult == LoginResult.SuccessfulActivationRequired)
                            AccountManagementViewModel.ShowModalDialog(ViewNames.AccountManagementActivation);

                    });
                    break;
                case LoginResult.FailedInvalidState:
                case LoginResult.FailedWrongCredentials:
                case LoginResult.FailedGeneral:
                    // Failures only update Message, and the dialog stays open.
                    Message = Localization.LocalizeEnum(loginResult);
                    break;
            }

            // Runs after the switch for every result, outside the Call used for the success
            // branch.
            IsWaitingForResponse = false;
        }

        private void HandleDialogResult(DialogResult dialogResult)
        {
            // Called when a recovery dialog closes, whatever its result; it replays the show
            // animation and shows any message left for the login dialog.
            ShowInnerDialog();
            UpdateLoginMessage();
        }

        private void AccountManager_AutoLoginRequested(string username, string password)
        {
            // Setting the fields first runs ValidateUserInput, so the check inside Login sees
            // these values.
            Username = username;
            Password = password;

            Login(username, password);
        }

        private void OnLoginCommand(object obj)
        {
            Login(Username, Password);
        }

        private bool OnCanLoginCommand(object arg)
        {
            return IsUserActionAllowed;
        }

        private void OnRecoverPasswordCommand(object obj)
        {
            HideInnerDialog();
            // Hides this dialog first so only the recovery dialog is visible; HandleDialogResult
            // brings this one back.
            GuiDisplayService.ShowModal(ViewNames.AccountManagementRecoverPassword, HandleDialogResult);
        }

        private void OnRecoverUserCommand(object obj)
        {
            HideInnerDialog();
            GuiDisplayService.ShowModal(ViewNames.AccountManagementRecoverUsername, HandleDialogResult);
        }
    }
}
