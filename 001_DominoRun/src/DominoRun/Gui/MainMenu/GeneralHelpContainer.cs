using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.MainMenu
{
    /// <summary>
    /// Represents a general help entry.
    /// </summary>
    public class GeneralHelpContainer : BaseContainer
    {
        /// <summary>
        /// The text;
        /// </summary>
        private string _text;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralHelpContainer" /> class.
        /// </summary>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="localizationKey">The localization key.</param>
        /// <param name="rowID">The row identifier.</param>
        public GeneralHelpContainer(ILocalizationService localizationService, string localizationKey, int rowID)
            : base(localizationService, localizationKey)
        {
            RowID = rowID;
        }

        /// <summary>
        /// Gets or sets the row id.
        /// </summary>
        public int RowID { get; private set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }

            set
            {
                if (value != _text)
                {
                    _text = value;
                    NotifyPropertyChanged("Text");
                }
            }
        }

        /// <summary>
        /// Called when localization needs to be updated.
        /// </summary>
        protected override void OnUpdateLocalization()
        {
            Text = Localization.Localize(LocalizationKey);
        }
    }
}
