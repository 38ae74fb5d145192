/*
 * Dialog button that adds an image brush to the base button's label. An image key passed in wins;
 * otherwise a static table maps the dialog result to a shared icon. If neither applies, Image
 * stays null.
 */
using System.Collections.Generic;
using Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.Dialogs
{
    public class MessageDialogImageButton : MessageDialogBaseButton
    {
        private static Dictionary<DialogResult, string> _imageMapping;

        private ImageBrush _image;

        #region Properties
        public ImageBrush Image
        {
            set
            {
                if (value != _image)
                {
                    _image = value;
                    NotifyPropertyChanged("Image");
                }
            }
            get { return _image; }
        }
        #endregion
        #region Constructors

        static MessageDialogImageButton()
        {
            // Filled once per type: OK and Yes share Icons_OK, and Cancel and No share
            // Icons_Cancel; other results have no entry.
            _imageMapping = new Dictionary<DialogResult, string>();
            _imageMapping.Add(DialogResult.OK, "Icons_OK");
            _imageMapping.Add(DialogResult.Yes, "Icons_OK");
            _imageMapping.Add(DialogResult.Cancel, "Icons_Cancel");
            _imageMapping.Add(DialogResult.No, "Icons_Cancel");
        }

        public MessageDialogImageButton(ILocalizationService localizationService, MessageDialogButtonData buttonData)
            : this(localizationService, buttonData.DialogResult, buttonData.ImageKey, buttonData.LocalizationKey)
        {
        }

        public MessageDialogImageButton(ILocalizationService localizationService, DialogResult dialogResult, string imageKey, string localizationKey)
            : base(localizationService, dialogResult, localizationKey)
        {
            // The base constructor has already set Label before this image lookup runs.
            if (!string.IsNullOrEmpty(imageKey))
            {
                Image = ImageResources.Find(imageKey);
            }
            else if (_imageMapping.TryGetValue(dialogResult, out imageKey))
            {
                // imageKey is reused as the out variable, so here it holds the mapped name, for
                // example Icons_Cancel for DialogResult.No.
                Image = ImageResources.Find(imageKey);
            }
        }

        #endregion
    }
}
