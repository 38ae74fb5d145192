/*
 * Base for message dialog buttons. It stores the localization service, the dialog result and an
 * optional localization key, then sets Label straight from the constructor. The data-based
 * constructor only unpacks a MessageDialogButtonData into the same three values.
 */
using System;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.Dialogs
{
    public abstract class MessageDialogBaseButton : BaseViewModel
    {
        private string _label;

        #region Properties
        public ILocalizationService Localization { get; private set; }
        public DialogResult DialogResult { get; private set; }
        public string LocalizationKey { get; private set; }

        public string Label
        {
            
            set
            {
                if (value != _label)
                {
                    _label = value;
                    NotifyPropertyChanged("Label");
                }
            }
            get { return _label; }
        }
        #endregion
        #region Constructors

        protected MessageDialogBaseButton(ILocalizationService localizationService, MessageDialogButtonData buttonData)
            : this(localizationService, buttonData.DialogResult, buttonData.LocalizationKey)
        {
        }

        protected MessageDialogBaseButton(ILocalizationService localizationService, DialogResult dialogResult, string localizationKey)
        {
            Localization = localizationService;
            DialogResult = dialogResult;
            LocalizationKey = localizationKey;

            // Because this virtual call runs inside the base constructor, an override runs before
            // the derived constructor's body.
            OnUpdateLocalization();
        }

        #endregion
        #region Methods

        protected virtual void OnUpdateLocalization()
        {
            // A non-empty key wins. With a null or empty key, the label comes from localizing the
            // DialogResult enum value itself, so a button built without a key still gets a label
            // from its result.
            Label = (!String.IsNullOrEmpty(LocalizationKey))
                        ? Localization.Localize(LocalizationKey)
                        : Localization.LocalizeEnum(DialogResult);
        }
        #endregion
    }
}
