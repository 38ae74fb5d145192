/*
 * Dialog view model that sends a lost-password request for a typed username. Each change to
 * Username reruns validation. The recover command is built during post-init and can fire only
 * while no request is pending and the name is non-empty. RecoverPassword marks the dialog as
 * waiting, shows a progress message and passes OnHandleRecoverPasswordResult to the server
 * provider as the callback. That callback either queues a login message and closes the dialog, or
 * shows a failure message.
 */
using System.Windows.Input;
using DominoRun.AccountManagement;
using Noesis;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using UnityEngine;

namespace DominoRun.Gui.AccountManagement
{
    [UserControlSource("Assets/[Gui]/AccountManagement/RecoverPasswordDialog/RecoverPasswordDialogView.xaml")]
    public class RecoverPasswordDialogView : BaseAccountManagementDialogViewModel,
                                             IRecoverPasswordDialogViewModel
    {
        private string _username = string.Empty;

        #region Properties
        #region DisplayUserControl
        public override string Key { get { return ViewNames.AccountManagementRecoverPassword; } }
        #endregion
        #region ICommand

        public ICommand RecoverPasswordCommand
        {
            get;
            private set;
        }

        #endregion

        public string Username
        {
            set
            {
                // Only a real change notifies and revalidates, so assigning an empty name when the
                // name is already empty does neither.
                if (value != _username)
                {
                    _username = value;
                    NotifyPropertyChanged("Username");

                    ValidateUserInput();
                }
            }
            get { return _username; }
        }
        #endregion
        #region Constructors

        public RecoverPasswordDialogView()
        {
        }

        #endregion

        #region Base Overrides

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            #region Commands

            // RecoverPasswordCommand stays null until this post-init step runs.
            RecoverPasswordCommand = new RelayCommand(OnRecoverPasswordCommand, OnCanRecoverPasswordCommand);

            #endregion
        }

        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Clears the input and the last message each time the dialog opens, so a reopened
            // dialog starts blank.
            Username = string.Empty;
            Message = string.Empty;
        }

        #endregion

        #region Methods

        private void ValidateUserInput()
        {
            // Any non-empty name counts as valid; no format is checked.
            IsUserInputValid = !string.IsNullOrEmpty(Username);
        }

        private void RecoverPassword(string username)
        {
            // When the base class reports user actions as not allowed, this returns without
            // sending a request or changing the message.
            if (!IsUserActionAllowed)
            {
                return;
            }

            // Set before the server call so the command's can-execute check turns false while the
            // request runs.
            IsWaitingForResponse = true;
            Message = Localization.Localize("AccountManagement_RecoverPassword_Message_RecoveringPassword");
            ServerDataProvider.RecoverLostPassword(OnHandleRecoverPasswordResult, username);
        }
        #endregion

        #region Event Handlers
        private void OnHandleRecoverPasswordResult(bool result)
        {
            if (result)
            {
                // On success, the login message and the close run inside AccountManager.Call
                // rather than directly here.
                SingletonBehaviour<AccountManager>.Instance.Call(() =>
                {
                    SingletonBehaviour<AccountManager>.Instance.AccountData.LoginMessage = 
                        Localization.Localize("AccountManagement_RecoverPassword_Message_RecoverPasswordSucceeded");
                    Close();
                });
            }
            else
            {
                Message = Localization.Localize("AccountManagement_RecoverPassword_Message_RecoverPasswordFailed");
            }

            // Cleared on both outcomes so the command can be used again.
            IsWaitingForResponse = false;
        }

        private void OnRecoverPasswordCommand(object obj)
        {
            RecoverPassword(Username);
        }

        private bool OnCanRecoverPasswordCommand(object obj)
        {
            // Applies the same emptiness rule as ValidateUserInput, plus the pending-request flag.
            return !IsWaitingForResponse && !string.IsNullOrEmpty(Username);
        }


        #endregion
    }
}
