using System.Collections.ObjectModel;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Gui.Noesis;
using DominoRun.Data;

namespace DominoRun.Gui.MainMenu
{
    /// <summary>
    /// The help view is accessed by the setting menu. It informs the player about rules and special blocks of the game.
    /// </summary>
    [Noesis.UserControlSource("Assets/[Gui]/MainMenu/Help/HelpView.xaml")]
    public class HelpView : BaseDialogViewModel, IHelpViewModel
    {
        /// <summary>
        /// Gets the name or key of the view.
        /// </summary>
        public override string Key
        {
            get
            {
                return ViewNames.Help;
            }
        }

        /// <summary>
        /// Gets the general help entries.
        /// </summary>
        public ObservableCollection<GeneralHelpContainer> GeneralHelpEntries { get; private set; }

        /// <summary>
        /// Gets the block help entries.
        /// </summary>
        public ObservableCollection<BaseObjectHelpContainer> BlockHelpEntries { get; private set; }

        /// <summary>
        /// Gets the other help entries.
        /// </summary>
        public ObservableCollection<BaseObjectHelpContainer> OtherHelpEntries { get; private set; }

        /// <summary>
        /// Should be called after initialization.
        /// </summary>
        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            Localization.DictionaryChanged += Localization_DictionaryChanged;

            GeneralHelpEntries = new ObservableCollection<GeneralHelpContainer>();
            BlockHelpEntries = new ObservableCollection<BaseObjectHelpContainer>();
            OtherHelpEntries = new ObservableCollection<BaseObjectHelpContainer>();

            LoadGeneralHelp();
            LoadBlockHelp();
            LoadOtherHelp();

            UpdateLocalization();
        }

        /// <summary>
        /// Loads the general help.
        /// </summary>
        private void LoadGeneralHelp()
        {
            GeneralHelpEntries.Add(new GeneralHelpContainer(Localization, "Help_General_Topic1", 1));
            GeneralHelpEntries.Add(new GeneralHelpContainer(Localization, "Help_General_Topic2", 0));
            GeneralHelpEntries.Add(new GeneralHelpContainer(Localization, "Help_General_Topic3", 1));
            GeneralHelpEntries.Add(new GeneralHelpContainer(Localization, "Help_General_Topic4", 0));
        }

        /// <summary>
        /// Loads the block help.
        /// </summary>
        private void LoadBlockHelp()
        {
            BlockHelpEntries.Add(new BlockHelpEntry(Localization, BlockType.Standard, 1));
            BlockHelpEntries.Add(new BlockHelpEntry(Localization, BlockType.Finisher, 0));
            BlockHelpEntries.Add(new BlockHelpEntry(Localization, BlockType.Stopper, 1));
            BlockHelpEntries.Add(new BlockHelpEntry(Localization, BlockType.Tumbler, 0));
            BlockHelpEntries.Add(new BlockHelpEntry(Localization, BlockType.Filler, 1));
            BlockHelpEntries.Add(new BlockHelpEntry(Localization, BlockType.Splitter, 0));
            BlockHelpEntries.Add(new BlockHelpEntry(Localization, BlockType.Exploder, 1));
            BlockHelpEntries.Add(new BlockHelpEntry(Localization, BlockType.Delayer, 0));
            BlockHelpEntries.Add(new BlockHelpEntry(Localization, BlockType.Vanisher, 1));
        }

        /// <summary>
        /// Loads the other help.
        /// </summary>
        private void LoadOtherHelp()
        {
            OtherHelpEntries.Add(new SpecialObjectHelpEntry(Localization, SpecialObjectType.RemotePusher, 1));
        }

        /// <summary>
        /// Updates the localization.
        /// </summary>
        private void UpdateLocalization()
        {
            foreach (GeneralHelpContainer generalHelpContainer in GeneralHelpEntries)
            {
                generalHelpContainer.UpdateLocalization();
            }

            foreach (BaseObjectHelpContainer baseObjectHelpContainer in BlockHelpEntries)
            {
                baseObjectHelpContainer.UpdateLocalization();
            }

            foreach (BaseObjectHelpContainer baseObjectHelpContainer in OtherHelpEntries)
            {
                baseObjectHelpContainer.UpdateLocalization();
            }
        }

        /// <summary>
        /// Is called when the localization dictionary changed.
        /// </summary>
        /// <param name="localizationDictionary">The localization dictionary.</param>
        private void Localization_DictionaryChanged(LocalizationDictionary localizationDictionary)
        {
            UpdateLocalization();
        }
    }
}
