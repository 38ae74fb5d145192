/*
 * Drives the account activation dialog, where the user enters an activation token and then submits
 * it or asks for the key email to be sent again. Typing a token sets IsUserInputValid from whether
 * the token is empty, and that flag, together with IsWaitingForResponse, gates submission.
 * Submitting and resending both call the server data provider with the session string from
 * AccountManager's account data. Both report progress and outcome through Message. A successful
 * activation closes the dialog and triggers a fresh user-details fetch.
 */
using Noesis;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using System.Windows.Input;
using UnityEngine;

namespace DominoRun.Gui.AccountManagement
{
    [UserControlSource("Assets/[Gui]/AccountManagement/ActivationDialog/ActivationDialogView.xaml")]
    public class ActivationDialogView : BaseAccountManagementDialogViewModel, IActivationDialogViewModel
    {
        private string _activationToken;

        /// <summary>
        /// Allows one resend request per showing: ResendActivationKey clears this flag when it
        /// sends, and only OnShowing sets it back.
        /// </summary>
        private bool _canRequestActivationKey;

        public ActivationDialogView()
        {
        }

        public override string Key
        {
            get { return ViewNames.AccountManagementActivation; }
        }

        public ICommand ActivateCommand { get; private set; }

        public ICommand ResendActivationKeyCommand { get; private set; }

        public string ActivationToken
        {
            get { return _activationToken; }
            set
            {
                if (value != _activationToken)
                {
                    _activationToken = value;
                    NotifyPropertyChanged("ActivationToken");

                    // Activation registers no inputs with the base message table, so validity here
                    // comes only from the token being non-empty.
                    ValidateUserInput();
                }
            }
        }

        public bool CanRequestActivationKey
        {
            get { return _canRequestActivationKey; }
            set
            {
                if (value != _canRequestActivationKey)
                {
                    _canRequestActivationKey = value;
                    NotifyPropertyChanged("CanRequestActivationKey");
                }
            }
        }

        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Runs after the base reset, so the dialog opens with an empty token, resend enabled
            // and no message.
            ActivationToken = string.Empty;
            CanRequestActivationKey = true;
            Message = string.Empty;
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            // The activate check matches IsUserActionAllowed; the resend check only looks at the
            // one-resend flag.
            ActivateCommand = new RelayCommand(OnActivateCommand, OnCanActivateCommand);
            ResendActivationKeyCommand = new RelayCommand(OnResendActivationKeyCommand, OnCanResendActivationKeyCommand);
        }

        private void ValidateUserInput()
        {
            IsUserInputValid = !string.IsNullOrEmpty(ActivationToken);
        }

        private void Activate(string activationToken)
        {
            // Stops a second submission while a request is pending and stops submission of an
            // empty token.
            if (!IsUserActionAllowed)
                return;

            IsWaitingForResponse = true;
            Message = Localization.Localize("AccountManagement_Activation_Message_SubmittingActivationKey");
            ServerDataProvider.Activate(OnHandleActivateResult, SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.SessionString, activationToken);
        }

        private void OnHandleActivateResult(bool result)
        {
            if (result)
            {
                // Closing and the user-details fetch run inside AccountManager's Call, while the
                // failure branch sets Message directly.
                SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.Call(() =>
                {
                    Close();
                    SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.PerformFetchUserdetails();
                });
            }
            else
            {
                Message = Localization.Localize("AccountManagement_Activation_Message_ActivationFailed");
            }

            // Cleared on both outcomes, which re-enables the activate, cancel and close commands.
            IsWaitingForResponse = false;
        }

        private void ResendActivationKey()
        {
            if (CanRequestActivationKey)
            {
                Message = Localization.Localize("AccountManagement_Activation_Message_RequestingResendActivationKey");
                ServerDataProvider.ResendActivationKeyEmail(OnHandleResendActivationKeyResult, SingletonBehaviour<DominoRun.AccountManagement.AccountManager>.Instance.AccountData.SessionString);
                // Set false right after the request is issued, whatever its result, so further
                // clicks do nothing until the dialog is shown again.
                CanRequestActivationKey = false;
            }
        }

        private void OnHandleResendActivationKeyResult(bool result)
        {
            // Only the message changes here; CanRequestActivationKey stays false even when sending
            // failed.
            Message = Localization.Localize(result ? "AccountManagement_Activation_Message_ActivationKeySent" : "AccountManagement_Activation_Message_ResendActivationKeyFailed");
        }

        private void OnActivateCommand(object obj)
        {
            Activate(ActivationToken);
        }

        private bool OnCanActivateCommand(object obj)
        {
            return !IsWaitingForResponse && !string.IsNullOrEmpty(ActivationToken);
        }

        private void OnResendActivationKeyCommand(object obj)
        {
            ResendActivationKey();
        }

        private bool OnCanResendActivationKeyCommand(object obj)
        {
            return CanRequestActivationKey;
        }
    }
}
