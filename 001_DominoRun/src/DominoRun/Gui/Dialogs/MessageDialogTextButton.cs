/*
 * Adds no behavior of its own: both constructors forward to MessageDialogBaseButton, one with a
 * prepared MessageDialogButtonData, the other with a dialog result and localization key passed
 * separately.
 */
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.Dialogs
{
    public class MessageDialogTextButton : MessageDialogBaseButton
    {
        public MessageDialogTextButton(ILocalizationService localizationService, MessageDialogButtonData buttonData)
            : base(localizationService, buttonData)
        {
        }

        public MessageDialogTextButton(
            ILocalizationService localizationService, DialogResult dialogResult, string localizationKey)
            : base(localizationService, dialogResult, localizationKey)
        {
        }
    }
}
