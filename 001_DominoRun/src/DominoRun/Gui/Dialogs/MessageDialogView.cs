/*
 * Backs the message dialog. When it is shown, it reads the display context's user data, which is
 * either a MessageDialogUserData or a bare string, and fills Title and Message, localizing them
 * when AutoLocalize is set. It then rebuilds the bindable Buttons collection. Bindable flags
 * choose between the dialog's own buttons and a single close button, and the title area hides when
 * the title is empty. ButtonCommand receives the clicked button and closes the dialog with that
 * button's DialogResult. Buttons and ButtonCommand are created in OnBeginPostInit, and AddButtons
 * relies on that collection existing.
 */
using System.Collections.ObjectModel;

using Noesis;

using UnityEngine;

using System.Collections.Generic;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;

namespace DominoRun.Gui.Dialogs
{
    /// <summary>
    /// Interaction logic for MessageDialogView.xaml
    /// </summary>
    [UserControlSource("Assets/[Gui]/Dialogs/MessageDialog/MessageDialogView.xaml")]
    public partial class MessageDialogView : BaseDialogViewModel, IMessageDialogViewModel
    {
        #region overrides

        public override string Key
        {
            get { return ViewNames.MessageDialog; }
        }
        #endregion

        #region dataproperties

        public System.Windows.Input.ICommand ButtonCommand{get; private set;}

        public ObservableCollection<MessageDialogBaseButton> Buttons
        {
            get; private set;
        }

        private bool _isTitleVisible;
        public bool IsTitleVisible
        {
            get { return this._isTitleVisible; }
            set
            {
                // Setters raise change notification only when the value really changes, so
                // assigning the same value again does not refresh the bindings.
                if (value != this._isTitleVisible)
                {
                    this._isTitleVisible = value;
                    this.NotifyPropertyChanged("IsTitleVisible");
                }
            }
        }

        bool _isCloseButtonVisible;
        public bool IsCloseButtonVisible
        {
            get { return this._isCloseButtonVisible; }
            set
            {
                if (value != this._isCloseButtonVisible)
                {
                    this._isCloseButtonVisible = value;
                    this.NotifyPropertyChanged("IsCloseButtonVisible");
                }
            }
        }

        private bool _areDialogButtonsVisible;
        public bool AreDialogButtonsVisible
        {
            get { return this._areDialogButtonsVisible; }
            set
            {
                if (value != this._areDialogButtonsVisible)
                {
                    this._areDialogButtonsVisible = value;
                    this.NotifyPropertyChanged("AreDialogButtonsVisible");
                }
            }
        }

        private string _title;
        public string Title
        {
            get { return this._title; }
            set
            {
                if (value != this._title)
                {
                    this._title = value;
                    this.NotifyPropertyChanged("Title");

                    // Visibility follows the title: null or "" hides the title area. It is updated
                    // only when the title changes, so setting the same title twice keeps the
                    // earlier flag.
                    this.IsTitleVisible = !string.IsNullOrEmpty(value);
                }
            }
        }

        private string _message;
        public string Message
        {
            get { return this._message; }
            set
            {
                if (value != this._message)
                {
                    this._message = value;
                    this.NotifyPropertyChanged("Message");
                }
            }
        }

        #endregion

        #region constructor
        public MessageDialogView()
        {
            InitializeComponent();
        }
        #endregion

        #region public methods

        public override  void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            if (guiDisplayContext.UserData is MessageDialogUserData)
            {
                MessageDialogUserData messageDialogUserData = guiDisplayContext.UserData as MessageDialogUserData;

                // Title and Message go through Localization only when AutoLocalize is true;
                // otherwise the strings are shown exactly as given.
                this.Title = messageDialogUserData.AutoLocalize ? Localization.Localize(messageDialogUserData.Title) : messageDialogUserData.Title;
                this.Message = messageDialogUserData.AutoLocalize ? Localization.Localize(messageDialogUserData.Message) : messageDialogUserData.Message;

                AddButtons(messageDialogUserData.Buttons);
            }
            else if (guiDisplayContext.UserData is string)
            {
                // A bare string is shown as the message with no title. Setting Title to null also
                // turns IsTitleVisible off whenever the title was not already null.
                this.Title = null;
                this.Message = guiDisplayContext.UserData  as string;
            }
        }
        #endregion

        #region overridden methods

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            // Builds the command and the collection the XAML binds to. OnShowing's AddButtons
            // calls Buttons.Clear and needs this collection to be present.
            ButtonCommand = new RelayCommand<MessageDialogBaseButton>(OnButtonCommand);
            Buttons=new ObservableCollection<MessageDialogBaseButton>();
        }

        #endregion

        #region private methods

        void AddButtons(IEnumerable<MessageDialogButtonData> buttons)
        {
            // Clearing first keeps buttons from an earlier showing from piling up.
            this.Buttons.Clear();

            // Null button data shows the close button alone.
            if (buttons == null)
            {
                this.AreDialogButtonsVisible = false;
                this.IsCloseButtonVisible = true;

                return;
            }

            foreach (MessageDialogButtonData buttonData in buttons)
            {
                // UseImages on each entry picks an image button or a text button. Both receive the
                // Localization service so they can label themselves.
                if (buttonData.UseImages)
                    this.Buttons.Add(new MessageDialogImageButton(this.Localization, buttonData));
                else
                    this.Buttons.Add(new MessageDialogTextButton(this.Localization, buttonData));
            }
            
            // An empty but non-null list ends up the same as null: no dialog buttons, with the
            // close button visible.
            if (this.Buttons.Count > 0)
            {
                this.AreDialogButtonsVisible = true;
                this.IsCloseButtonVisible = false;
            }
            else
            {
                this.AreDialogButtonsVisible = false;
                this.IsCloseButtonVisible = true;
            }
        }
        #endregion

        #region events

        void OnButtonCommand(MessageDialogBaseButton button)
        {
            Debug.Log("ButtonClick: " + button.DialogResult.ToString());

            // Hands the button's DialogResult to the one that opened the dialog, for example the
            // callback passed to ShowModal.
            this.Close(button.DialogResult);
        }

        #endregion
    }
}
