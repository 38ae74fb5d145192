/*
 * Dialog view model that asks the server to recover a lost username for a typed email address.
 * Every change to Email is checked with UserInputValidator, and the result goes to the base class
 * under the Email input. The recover command is created during post-init and calls
 * RecoverUsername. RecoverUsername marks the dialog as waiting, shows a progress message and sends
 * the request with OnHandleRecoverUsernameResult as the callback. That handler closes the dialog
 * after queuing a login message on success, or shows a failure message.
 */
using System.Windows.Input;
using DominoRun.AccountManagement;
using Noesis;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;

namespace DominoRun.Gui.AccountManagement
{
    [UserControlSource("Assets/[Gui]/AccountManagement/RecoverUsernameDialog/RecoverUsernameDialogView.xaml")]
    public class RecoverUsernameDialogView : BaseAccountManagementDialogViewModel,
                                             IRecoverUsernameDialogViewModel
    {        
        private string _email = string.Empty;

        #region Properties
        #region DisplayUserControl
        public override string Key { get { return ViewNames.AccountManagementRecoverUsername; } }
        #endregion

        #region ICommand

        public ICommand RecoverUsernameCommand
        {
            get;
            private set;
        }
        #endregion

        public string Email
        {
            set
            {
                // Validation runs only on a real change, so resetting an address that is already
                // empty sends no new result to the base class.
                if (value != _email)
                {
                    _email = value;
                    NotifyPropertyChanged("Email");

                    HandleUserInputResult(AccountManagementInput.Email, UserInputValidator.CheckForValidEmail(value));
                }
            }
            get { return _email; }
        }        
        #endregion
        #region Constructors

        public RecoverUsernameDialogView()
        {
        }

        #endregion

        #region BaseAccountManagementDialogViewModel

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            #region Commands

            // RecoverUsernameCommand is null until this post-init step runs.
            RecoverUsernameCommand = new RelayCommand(OnRecoverUsernameCommand, OnCanRecoverUsernameCommand);

            #endregion
        }

        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Resetting on each showing clears the address and any message left from an earlier
            // attempt.
            Email = string.Empty;
            Message = string.Empty;
        }

        #endregion

        #region Methods
        
        private void RecoverUsername(string email)
        {
            // A disallowed action leaves the waiting flag, the message and the server untouched.
            if (!IsUserActionAllowed)
            {
                return;
            }

            IsWaitingForResponse = true;
            Message = Localization.Localize("AccountManagement_RecoverUsername_Message_RecoveringUsername");
            ServerDataProvider.RecoverLostUsername(OnHandleRecoverUsernameResult, email);
        }
        #endregion

        #region Event Handlers

        private void OnHandleRecoverUsernameResult(bool result)
        {
            if (result)
            {
                // The account data update and the close are deferred through AccountManager.Call.
                SingletonBehaviour<AccountManager>.Instance.Call(() =>
                {
                    SingletonBehaviour<AccountManager>.Instance.AccountData.LoginMessage = 
                        Localization.Localize("AccountManagement_RecoverUsername_Message_RecoverUsernameSucceeded");
                    Close();
                });
            }
            else
            {
                Message = Localization.Localize("AccountManagement_RecoverUsername_Message_RecoverUsernameFailed");
            }

            // Reset on success and failure alike.
            IsWaitingForResponse = false;
        }

        private void OnRecoverUsernameCommand(object obj)
        {
            RecoverUsername(Email);
        }

        private bool OnCanRecoverUsernameCommand(object obj)
        {
            // Enablement depends only on the base class's action flag, not on the email check.
            return IsUserActionAllowed;
        }
        #endregion
    }
}
