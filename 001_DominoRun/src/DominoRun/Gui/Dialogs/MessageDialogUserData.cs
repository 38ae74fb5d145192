/*
 * Carries the settings a message dialog is shown with: its title, its message text, whether both
 * are localization keys, and an optional list of buttons. Every overload funnels into the
 * four-argument constructor, and the DialogResult overloads first turn each result into a
 * MessageDialogButtonData. AutoLocalize defaults to true wherever it is not passed.
 */
using System.Collections.Generic;
using System.Linq;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;

namespace DominoRun.Gui.Dialogs
{
    public class MessageDialogUserData
    {
        #region constructors

        /// <summary>
        /// The parameterless constructor is private, so instances only come from the overloads that
        /// set Title and Message.
        /// </summary>
        private MessageDialogUserData() { }

        public MessageDialogUserData(string title, string message) :
            this(true, title, message) { }

        /// <summary>
        /// Passes a null button array, so Buttons stays null and the dialog shows its close button
        /// instead of dialog buttons.
        /// </summary>
        public MessageDialogUserData( bool autoLocalize, string title, string message) :
            this( autoLocalize, title, message, (MessageDialogButtonData[])null) { }

        /// <summary>
        /// Each result becomes one button, in the order given. Calling with no results gives an
        /// empty array, which also leads to the close-button layout; a null array makes Select
        /// throw.
        /// </summary>
        public MessageDialogUserData(string title, string message, params DialogResult[] dialogResults) :
            this(title, message, dialogResults.Select(d => new MessageDialogButtonData(d)).ToArray()) { }

        public MessageDialogUserData(string title, string message, bool useButtonImages, params DialogResult[] dialogResults) :
             this(title, message, dialogResults.Select(d => new MessageDialogButtonData(d, useButtonImages)).ToArray()) { }

        public MessageDialogUserData(bool autoLocalize, string title, string message, params DialogResult[] dialogResults) :
            this(autoLocalize, title, message, dialogResults.Select(d => new MessageDialogButtonData(d)).ToArray()) { }

        public MessageDialogUserData(bool autoLocalize, string title, string message, bool useButtonImages, params DialogResult[] dialogResults) :
    this(autoLocalize, title, message, dialogResults.Select(d => new MessageDialogButtonData(d,useButtonImages)).ToArray()) { }

        public MessageDialogUserData( string title, string message, params MessageDialogButtonData[] buttons) :
            this(true, title, message, buttons) { }

        public MessageDialogUserData(bool autoLocalize, string title, string message, params MessageDialogButtonData[] buttons)
        {
            Title = title;
            Message = message;
            AutoLocalize = autoLocalize;

            // A null array leaves Buttons null rather than empty, and the view treats both cases
            // the same way.
            if (buttons != null)
            {
                Buttons = new List<MessageDialogButtonData>();
                Buttons.AddRange(buttons);
            }
        }

        #endregion

        #region data properties

        public string Title
        {
            get;
            private set;
        }

        public string Message
        {
            get;
            private set;
        }

        public bool AutoLocalize
        {
            get;
            private set;
        }

        public  List<MessageDialogButtonData> Buttons
        {
            get;
            private set;
        }

        #endregion

    }
}
