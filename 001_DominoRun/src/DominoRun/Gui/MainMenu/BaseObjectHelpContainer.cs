using System.ComponentModel;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.MainMenu
{
    /// <summary>
    /// Represents a help container for block help entries.
    /// </summary>
    public abstract class BaseObjectHelpContainer : BaseContainer
    {
        /// <summary>
        /// The name.
        /// </summary>
        private string _name;

        /// <summary>
        /// The description
        /// </summary>
        private string _description;


        /// <summary>
        /// Initializes a new instance of the <see cref="BaseObjectHelpContainer" /> class.
        /// </summary>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="localizationKey">The localization key.</param>
        /// <param name="imageName">Name of the image.</param>
        /// <param name="rowID">The row identifier.</param>
        public BaseObjectHelpContainer(ILocalizationService localizationService, string localizationKey, string imageName, int rowID)
            : base(localizationService, localizationKey)
        {
            ImageBrush = ImageResources.Find(ImagePrefix + imageName);
            RowID = rowID;
        }

        /// <summary>
        /// Gets or sets the row id.
        /// </summary>
        public int RowID { get; private set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                if (value != _description)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Gets the image brush.
        /// </summary>
        public Noesis.ImageBrush ImageBrush { get; private set; }

        /// <summary>
        /// Gets the image prefix.
        /// </summary>
        protected abstract string ImagePrefix { get; }

        /// <summary>
        /// Called when localization needs to be updated.
        /// </summary>
        protected override void OnUpdateLocalization()
        {
            Name = Localization.Localize(LocalizationKey);
            Description = Localization.Localize(LocalizationKey + "_Desc");
        }
    }
}
