/*
 * Shared base for the account management dialogs. It tracks a validation message per input field,
 * the wait state of a server request and the combined text shown to the user. Subclasses register
 * their fields in OnRegisterUserInput, and their property setters report results through
 * HandleUserInputResult. That call rebuilds Message from every non-None entry and marks input
 * invalid while any entry remains. IsUserActionAllowed requires valid input and no pending
 * request, and subclasses check it before sending anything. OnBeginPostInit resolves the server
 * data provider, and each OnShowing re-registers and resets the inputs.
 */
using DominoRun;
using DominoRun.DataProviders.Webservice;
using Noesis;
using Taldaza;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using UnityEngine;

namespace DominoRun.Gui.AccountManagement
{
    public abstract class BaseAccountManagementDialogViewModel : BaseDialogViewModel
    {
        /// <summary>
        /// True only while ResetUserInput runs, so the empty values written by OnResetUserInput do
        /// not raise requirement messages.
        /// </summary>
        private bool _isExecutingReset;

        private bool _isWaitingForResponse;

        private bool _isUserInputValid;

        private bool _isMessageVisible;

        /// <summary>
        /// Holds one entry per registered input, where None means that field has no problem.
        /// </summary>
        private Dictionary<AccountManagementInput, AccountManagementMessage> _messageDictionary = new Dictionary<AccountManagementInput, AccountManagementMessage>();

        private string _message = string.Empty;

        protected BaseAccountManagementDialogViewModel()
        {
            
        }

        public AccountManagementView AccountManagementViewModel { get; set; }

        protected IServerDataProvider ServerDataProvider { get; private set; }

        public ICommand CancelCommand { get; private set; }

        protected override string ShowStoryboardName
        {
            get { return "DialogScaleShowStoryboard"; }
        }

        protected override string HideStoryboardName
        {
            get { return "DialogScaleHideStoryboard"; }
        }

        public bool IsWaitingForResponse
        {
            get { return _isWaitingForResponse; }
            set
            {
                if (value != _isWaitingForResponse)
                {
                    _isWaitingForResponse = value;
                    NotifyPropertyChanged("IsWaitingForResponse");
                    // IsUserActionAllowed has no backing field, so both setters it reads from
                    // raise its change notification.
                    NotifyPropertyChanged("IsUserActionAllowed");
                }
            }
        }

        public bool IsUserInputValid
        {
            get { return _isUserInputValid; }
            set
            {
                if (value != _isUserInputValid)
                {
                    _isUserInputValid = value;
                    NotifyPropertyChanged("IsUserInputValid");
                    NotifyPropertyChanged("IsUserActionAllowed");
                }
            }
        }

        public bool IsUserActionAllowed
        {
            get { return !IsWaitingForResponse && IsUserInputValid; }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                if (value != _message)
                {
                    _message = value;
                    NotifyPropertyChanged("Message");
                    // Keeps IsMessageVisible in step: any non-empty text shows the message area,
                    // and an empty string hides it.
                    IsMessageVisible = !string.IsNullOrEmpty(value);
                }
            }
        }

        public bool IsMessageVisible
        {
            get { return _isMessageVisible; }
            set
            {
                if (value != _isMessageVisible)
                {
                    _isMessageVisible = value;
                    NotifyPropertyChanged("IsMessageVisible");
                }
            }
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            // Resolved here and not in the constructor, so ServerDataProvider is null until
            // post-initialisation has run.
            ServerDataProvider = Singleton<ServiceManager>.Instance.Resolve<IServerDataProvider>();

            CancelCommand = new RelayCommand(OnCancelCommand, OnCanCancelCommand);
        }

        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Registration comes first so that the reset clears every registered entry, including
            // any added on this showing.
            OnRegisterUserInput();
            ResetUserInput();
        }

        protected void RegisterAccountManagementInput(AccountManagementInput accountManagementInput)
        {
            // Uses indexer assignment, so registering the same input again on a later showing just
            // resets it to None and does not throw.
            _messageDictionary[accountManagementInput] = AccountManagementMessage.None;
        }

        protected void HandleUserInputResult(AccountManagementInput accountManagementInput, AccountManagementMessage accountManagementMessage)
        {
            // Does nothing while Localization is null, because GenerateErrorMessage localizes each
            // entry, and does nothing during a reset.
            if (Localization == null || _isExecutingReset) return;

            Debug.Log(string.Format("HandleUserInputResult({0}, {1})", accountManagementInput, accountManagementMessage));

            _messageDictionary[accountManagementInput] = accountManagementMessage;

            GenerateErrorMessage();
        }

        protected void GenerateErrorMessage()
        {
            var message = string.Empty;
            var error = false;

            foreach (var pair in _messageDictionary)
            {
                if (pair.Value != AccountManagementMessage.None)
                {
                    // Each failing entry is localized and appended with a newline separator.
                    // Example: Email and PasswordConfirmation both flagged give two lines, and
                    // IsUserInputValid becomes false.
                    message = message.Append(Localization.LocalizeEnum(pair.Value), "\n");
                    error = true;
                }
            }

            Message = message;
            // Any non-None entry blocks user actions; input becomes valid again only once every
            // entry is None.
            IsUserInputValid = !error;
        }

        protected void ResetUserInput()
        {
            _isExecutingReset = true;

            OnResetUserInput();

            // The keys are copied first so values can be overwritten without changing the
            // collection being enumerated.
            foreach (var key in _messageDictionary.Keys.ToArray())
                _messageDictionary[key] = AccountManagementMessage.None;

            Message = string.Empty;

            // IsUserInputValid keeps its previous value here; only the entries and Message are
            // cleared.
            _isExecutingReset = false;
        }

        protected virtual void OnRegisterUserInput()
        {
        }

        protected virtual void OnResetUserInput()
        {
        }

        protected virtual void OnCancelCommand(object obj)
        {
            Close();
        }

        protected virtual bool OnCanCancelCommand(object obj)
        {
            return !IsWaitingForResponse;
        }

        protected override bool OnCanCloseCommand(object obj)
        {
            // The close command is blocked during a pending request, the same as cancel.
            return !IsWaitingForResponse;
        }
    }
}
