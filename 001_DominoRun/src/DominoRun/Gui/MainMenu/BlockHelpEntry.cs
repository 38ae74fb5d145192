using System;
using System.Linq;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using DominoRun.Data;

namespace DominoRun.Gui.MainMenu
{
    /// <summary>
    /// Represents a help container for block help entries.
    /// </summary>
    public class BlockHelpEntry : BaseObjectHelpContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockHelpEntry" /> class.
        /// </summary>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="blockType">Type of the block.</param>
        /// <param name="rowID">The row identifier.</param>
        public BlockHelpEntry(ILocalizationService localizationService, BlockType blockType, int rowID)
            : base(localizationService, string.Concat("BlockType.", blockType.ToString()), blockType.ToString(), rowID)
        {
            BlockType = blockType;
        }

        /// <summary>
        /// Gets or sets the type of the block.
        /// </summary>
        private BlockType BlockType { get; set; }

        /// <summary>
        /// Gets the image prefix.
        /// </summary>
        protected override string ImagePrefix
        {
            get
            {
                return "Help_Blocks_";
            }
        }
    }
}
