/*
 * Immutable description of one dialog button. Each constructor sets the DialogResult plus one
 * combination of label key, image flag and image key, and every value left out stays null or
 * false. The button classes read LocalizationKey and ImageKey from it, and no setter is public
 * after construction.
 */
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;

namespace DominoRun.Gui.Dialogs
{
    public class MessageDialogButtonData : BaseViewModel
    {
        #region Properties
        public DialogResult DialogResult { get; private set; }
        public bool UseImages { get; private set; }
        public string LocalizationKey { get; private set; }
        public string ImageKey { get; private set; }
        #endregion
        #region Constructors

        /// <summary>
        /// Only the result is set, so the button label falls back to the localized result name.
        /// </summary>
        public MessageDialogButtonData(DialogResult dialogResult)
        {
            DialogResult = dialogResult;
        }

        public MessageDialogButtonData(DialogResult dialogResult, string localizationKey)
        {
            DialogResult = dialogResult;
            LocalizationKey = localizationKey;
        }

        public MessageDialogButtonData(DialogResult dialogResult, bool useImages)
        {
            DialogResult = dialogResult;
            UseImages = useImages;
        }

        public MessageDialogButtonData(DialogResult dialogResult, bool useImages, string imageKey)
        {
            DialogResult = dialogResult;
            UseImages = useImages;
            ImageKey = imageKey;
        }

        #endregion
    }
}
