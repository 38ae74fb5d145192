/*
 * Lets a logged-in user change author name, email and password. On showing, the base reset clears
 * the fields, and then the current account data fills in username, author name and both email
 * fields. The author name and email setters validate as they are written, so invalid stored values
 * show messages at once. Each email and password setter checks its own format and also whether it
 * matches its partner field, so the Email and Password entries reflect whichever field of the pair
 * was edited last. An update sends only the author name and email that differ from the account
 * data, together with the password fields and the GameData session string.
 */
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
    [UserControlSource("Assets/[Gui]/AccountManagement/ChangeUserdetailsDialog/ChangeUserdetailsDialogView.xaml")]
    public class ChangeUserdetailsDialogView : BaseAccountManagementDialogViewModel, IChangeUserdetailsDialogViewModel
    {
        private string _username;

        private string _authorName;

        private string _email;

        private string _emailConfirmation;

        private string _password;

        private string _passwordConfirmation;

        /// <summary>
        /// Sent with every update; no validator runs on this field.
        /// </summary>
        private string _currentPassword;

        public ChangeUserdetailsDialogView()
        {
        }

        public override string Key
        {
            get { return ViewNames.AccountManagementUpdateUserdetails; }
        }

        public ICommand UpdateUserdetailsCommand { get; private set; }

        public string Username
        {
            get { return _username; }
            set
            {
                if (value != _username)
                {
                    _username = value;
                    // Username has no validator; it is only set from account data and cleared on
                    // reset.
                    NotifyPropertyChanged("Username");
                }
            }
        }

        public string AuthorName
        {
            get { return _authorName; }
            set
            {
                if (value != _authorName)
                {
                    _authorName = value;
                    NotifyPropertyChanged("AuthorName");
                    Debug.Log("AuthorName changed: " + value);

                    HandleUserInputResult(AccountManagementInput.AuthorName, UserInputValidator.CheckForValidAuthorName(value));
                }
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                if (value != _email)
                {
                    _email = value;
                    NotifyPropertyChanged("Email");

                    // An empty email skips the format check, so the Email entry keeps its last
                    // result, but the match check below still runs.
                    if (value.Length > 0)
                        HandleUserInputResult(AccountManagementInput.Email, UserInputValidator.CheckForValidEmail(value));

                    // Compares against the current confirmation, so editing either field updates
                    // the single mismatch entry.
                    HandleUserInputResult(AccountManagementInput.EmailConfirmation, UserInputValidator.CheckForIdenticalEmail(EmailConfirmation, value));
                }
            }
        }

        public string EmailConfirmation
        {
            get { return _emailConfirmation; }
            set
            {
                if (value != _emailConfirmation)
                {
                    _emailConfirmation = value;
                    NotifyPropertyChanged("EmailConfirmation");

                    // The confirmation's own format is written to the Email entry, so a badly
                    // formed confirmation shows the email requirement message.
                    if (value.Length > 0)
                        HandleUserInputResult(AccountManagementInput.Email, UserInputValidator.CheckForValidEmail(value));

                    HandleUserInputResult(AccountManagementInput.EmailConfirmation, UserInputValidator.CheckForIdenticalEmail(Email, value));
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

                    // Empty passwords skip the format check, so leaving both password fields
                    // untouched raises no password message.
                    if (value.Length > 0)
                        HandleUserInputResult(AccountManagementInput.Password, UserInputValidator.CheckForValidPassword(value));

                    // The match check runs even for empty values: Password "Abc123" with an empty
                    // confirmation flags PasswordsDontMatch.
                    HandleUserInputResult(AccountManagementInput.PasswordConfirmation, UserInputValidator.CheckForIdenticalPasswords(PasswordConfirmation, value));
                }
            }
        }

        public string PasswordConfirmation
        {
            get { return _passwordConfirmation; }
            set
            {
                if (value != _passwordConfirmation)
                {
                    _passwordConfirmation = value;
                    NotifyPropertyChanged("PasswordConfirmation");

                    if (value.Length > 0)
                        HandleUserInputResult(AccountManagementInput.Password, UserInputValidator.CheckForValidPassword(value));
                    
                    HandleUserInputResult(AccountManagementInput.PasswordConfirmation, UserInputValidator.CheckForIdenticalPasswords(Password, value));
                }
            }
        }

        public string CurrentPassword
        {
            get { return _currentPassword; }
            set
            {
                if (value != _currentPassword)
                {
                    _currentPassword = value;
                    NotifyPropertyChanged("CurrentPassword");
                }
            }
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            UpdateUserdetailsCommand = new RelayCommand(OnUpdateUserdetailsCommand, OnCanUpdateUserdetailsCommand);
        }

        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Runs after base.OnShowing, so these assignments come after the reset and the
            // validation messages they produce are kept.
            Username = SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.Username;
            AuthorName = SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.AuthorName;
            Email = SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.Email;
            // Both email fields get the stored address, so the match check starts out satisfied.
            EmailConfirmation = SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.Email;
        }

        protected override void OnRegisterUserInput()
        {
            base.OnRegisterUserInput();

            RegisterAccountManagementInput(AccountManagementInput.AuthorName);
            RegisterAccountManagementInput(AccountManagementInput.Email);
            RegisterAccountManagementInput(AccountManagementInput.EmailConfirmation);
            RegisterAccountManagementInput(AccountManagementInput.Password);
            RegisterAccountManagementInput(AccountManagementInput.PasswordConfirmation);
        }

        protected override void OnResetUserInput()
        {
            base.OnResetUserInput();

            // OnShowing refills username, author name and email from account data right after this
            // reset.
            Username = string.Empty;
            Email = string.Empty;
            EmailConfirmation = string.Empty;
            Password = string.Empty;
            PasswordConfirmation = string.Empty;
            CurrentPassword = string.Empty;
        }

        private void UpdateUserdetails(string authorName, string email, string password, string currentPassword)
        {
            if (!IsUserActionAllowed)
                return;

            Message = Localization.Localize("AccountManagement_ChangeUserdetails_Message_ChangingUserdetails");
            IsWaitingForResponse = true;

            // An unchanged value is sent as null. Example: if AuthorName equals the stored author
            // name, null is sent; a new email is sent as typed.
            authorName = authorName != SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.AuthorName ? authorName : null;
            email = email != SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.Email ? email : null;

            // The session comes from GameData's LastSessionString, which LoginDialogView stores on
            // a successful login.
            ServerDataProvider.UpdateUserdetails(OnHandleChangeUserdetailsResult, UnityStorageSingleton<GameData>.Instance.LastSessionString, authorName, email, Password, CurrentPassword);
        }

        private void OnHandleChangeUserdetailsResult(bool result)
        {
            // Both outcomes run inside AccountManager's Call, including clearing the wait flag.
            SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.Call(() =>
            {
                if (result)
                {
                    // On success the dialog closes, and user details are fetched again so that
                    // account data reflects the change.
                    Close();
                    SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.PerformFetchUserdetails();
                }
                else
                    Message = Localization.Localize("AccountManagement_ChangeUserdetails_Message_ChangingUserdetailsFailed");

                IsWaitingForResponse = false;
            });
        }

        private void OnUpdateUserdetailsCommand(object obj)
        {
            UpdateUserdetails(AuthorName, Email, Password, CurrentPassword);
        }

        private bool OnCanUpdateUserdetailsCommand(object obj)
        {
            return IsUserActionAllowed;
        }
    }
}
