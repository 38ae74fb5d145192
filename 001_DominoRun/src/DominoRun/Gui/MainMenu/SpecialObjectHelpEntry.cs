using System;
using System.Linq;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using DominoRun.Data;

namespace DominoRun.Gui.MainMenu
{
    /// <summary>
    /// Represents a help container for special object help entries.
    /// </summary>
    public class SpecialObjectHelpEntry : BaseObjectHelpContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialObjectHelpEntry" /> class.
        /// </summary>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="specialObjectType">Type of the special object.</param>
        /// <param name="rowID">The row identifier.</param>
        public SpecialObjectHelpEntry(ILocalizationService localizationService, SpecialObjectType specialObjectType, int rowID)
            : base(localizationService, string.Concat("SpecialObjectType.", specialObjectType.ToString()), specialObjectType.ToString(), rowID)
        {
            ObjectType = specialObjectType;
        }

        /// <summary>
        /// Gets or sets the type of the special object.
        /// </summary>
        private SpecialObjectType ObjectType { get; set; }

        /// <summary>
        /// Gets the image prefix.
        /// </summary>
        protected override string ImagePrefix
        {
            get
            {
                return "Help_SpecialObjects_";
            }
        }
    }
}
