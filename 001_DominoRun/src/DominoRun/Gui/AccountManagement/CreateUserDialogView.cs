/*
 * Collects username, author name, email and password for a new account and validates each field
 * through the base message table as it changes. Every field is checked on each change, empty
 * values included. The create command stays disabled while any entry is flagged or a request is
 * pending. Creating sends the values to the server data provider. On success the dialog closes
 * with OK, the login dialog opens and AccountManager is asked to log in with the new credentials;
 * any other listed result is shown as a localized message.
 */
using DominoRun.Data;
using Noesis;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using System.Windows.Input;
using UnityEngine;

namespace DominoRun.Gui.AccountManagement
{
    [UserControlSource("Assets/[Gui]/AccountManagement/CreateUserDialog/CreateUserDialogView.xaml")]
    public class CreateUserDialogView : BaseAccountManagementDialogViewModel, ICreateUserDialogViewModel
    {
        private string _username;

        private string _authorName;

        private string _email;

        private string _emailConfirmation;

        private string _password;

        private string _passwordConfirmation;

        public CreateUserDialogView()
        {
        }

        public override string Key
        {
            get { return ViewNames.AccountManagementCreateUser; }
        }

        public ICommand CreateUserCommand { get; private set; }

        public string Username
        {
            get { return _username; }
            set
            {
                if (value != _username)
                {
                    _username = value;
                    NotifyPropertyChanged("Username");
                    Debug.Log("Username changed: " + value);

                    // Names shorter than four characters flag UsernameRequirements; "abc" fails
                    // and "abcd" passes.
                    HandleUserInputResult(AccountManagementInput.Username, UserInputValidator.CheckForValidUsername(value));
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

                    // Checked on every change, empty values included, unlike in the change-details
                    // dialog.
                    HandleUserInputResult(AccountManagementInput.Email, UserInputValidator.CheckForValidEmail(value));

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

                    // Re-checks the main Email field and not the confirmation, so the Email entry
                    // always describes Email itself.
                    HandleUserInputResult(AccountManagementInput.Email, UserInputValidator.CheckForValidEmail(Email));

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

                    HandleUserInputResult(AccountManagementInput.Password, UserInputValidator.CheckForValidPassword(value));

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

                    // Password works the same way: the Password entry always reflects Password,
                    // and the confirmation only affects the mismatch entry.
                    HandleUserInputResult(AccountManagementInput.Password, UserInputValidator.CheckForValidPassword(Password));
                    
                    HandleUserInputResult(AccountManagementInput.PasswordConfirmation, UserInputValidator.CheckForIdenticalPasswords(Password, value));
                }
            }
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            CreateUserCommand = new RelayCommand(OnCreateUserCommand, OnCanCreateUserCommand);
        }

        protected override void OnRegisterUserInput()
        {
            base.OnRegisterUserInput();

            RegisterAccountManagementInput(AccountManagementInput.Username);
            RegisterAccountManagementInput(AccountManagementInput.AuthorName);
            RegisterAccountManagementInput(AccountManagementInput.Email);
            RegisterAccountManagementInput(AccountManagementInput.EmailConfirmation);
            RegisterAccountManagementInput(AccountManagementInput.Password);
            RegisterAccountManagementInput(AccountManagementInput.PasswordConfirmation);
        }

        protected override void OnResetUserInput()
        {
            base.OnResetUserInput();

            Username = string.Empty;
            // These writes happen while the base reset flag is set, so they raise no messages.
            AuthorName = string.Empty;
            Email = string.Empty;
            EmailConfirmation = string.Empty;
            Password = string.Empty;
            PasswordConfirmation = string.Empty;
        }

        private void CreateUser(string username, string authorName, string email, string password)
        {
            // Returns without sending a request when any field is flagged or a request is already
            // pending.
            if (!IsUserActionAllowed)
                return;

            Message = Localization.Localize("AccountManagement_CreateUser_Message_CreatingUserAccount");
            IsWaitingForResponse = true;

            // Sends the properties rather than the parameters, with the password passed before the
            // email; called from OnCreateUserCommand, both sets hold the same values.
            ServerDataProvider.CreateUser(OnHandleCreateUserResult, Username, AuthorName, Password, Email);
        }

        private void OnHandleCreateUserResult(UserCreationResult userCreationResult)
        {
            Debug.Log("Result: " + userCreationResult);

            SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.Call(() =>
            {
                switch (userCreationResult)
                {
                    // Message is set before closing; then the login dialog is shown and auto-login
                    // is requested with the Username and Password still held here.
                    case UserCreationResult.Created:
                        Message = Localization.LocalizeEnum(userCreationResult);
                        Close(DialogResult.OK);
                        AccountManagementViewModel.ShowModalDialog(ViewNames.AccountManagementLogin);
                        SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.RequestAutoLogin(Username, Password);
                        break;
                    // Each listed failure shows its localized enum text and leaves the dialog open
                    // for correction; any unlisted value leaves Message unchanged.
                    case UserCreationResult.NotCreated:
                    case UserCreationResult.UsernameInUse:
                    case UserCreationResult.EmailInUse:
                    case UserCreationResult.NotCreatedEmailNotSent:
                    case UserCreationResult.NameInUse:
                        Message = Localization.LocalizeEnum(userCreationResult);
                        break;
                }

                // Cleared for every result, inside the same Call.
                IsWaitingForResponse = false;
            });
        }

        private void OnCreateUserCommand(object obj)
        {
            CreateUser(Username, AuthorName, Email, Password);
        }

        private bool OnCanCreateUserCommand(object obj)
        {
            return IsUserActionAllowed;
        }
    }
}
