/*
 * Registers the GUI's screens and overlays with the root view model and then opens the main menu.
 * OnBeginPostInit adds some entries as ready-made instances and others as a type under a view
 * name, split into navigation entries and display entries. OnEndPostInit runs afterwards, so every
 * entry exists before the first navigation.
 */
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using Taldaza.Unity.Gui.Noesis;


namespace DominoRun.Gui
{
    public class RootViewModel : BaseRootViewModel
    {
        #region Constructors

        public RootViewModel()
        {
        }

        #endregion

        #region Private Methods

        protected override void OnBeginPostInit()
        {
            // MAIN UI AREA
            AddNavigationEntry(new MainMenu.MainMenuView());
            // Added as an instance, so its Key property (ViewNames.WorldSelection) is the name
            // used to reach it.
            AddNavigationEntry(new MainMenu.WorldSelectionView());
            AddNavigationEntry(new MainMenu.LevelSelectionView());
            AddNavigationEntry(new Game.GameView());

            // Registered by type under an explicit view name rather than as an instance.
            RegisterNavigationEntry<MainMenu.CreditsView>(ViewNames.Credits);

            RegisterNavigationEntry<DownloadedLevelGallery.DownloadedLevelGalleryView>(ViewNames.DownloadedLevelGallery);
            RegisterNavigationEntry<MainMenu.ServerLevelSelectionView>(ViewNames.ServerLevelGallery);

            RegisterNavigationEntry<LevelDesigner.LevelDesignerLevelListView>(ViewNames.LevelDesignerLevelList);
            RegisterNavigationEntry<LevelDesigner.LevelDesignerView>(ViewNames.LevelDesigner);
            
            RegisterDisplayEntry<MainMenu.HelpView>(ViewNames.Help);
            RegisterDisplayEntry<MainMenu.Options.OptionsView>(ViewNames.Options);

            // this overlays the LevelSelectionView
            AddDisplayEntry(new MainMenu.PlayLevelDialogView());

            // OPTIONS
            AddNavigationEntry(new MainMenu.StatisticsMainView());
            RegisterDisplayEntry<AccountManagement.AccountManagementView>(ViewNames.AccountManagement);

            RegisterDisplayEntry<Store.StoreView>(ViewNames.Store);

            // MISC
            AddDisplayEntry(new Dialogs.MessageDialogView());
            RegisterDisplayEntry<Dialogs.HelpOverlayDialog.HelpOverlayDialogView>(ViewNames.HelpOverlayDialog);

            // these are only resident here so they don't get unloaded by navigation
            RegisterDisplayEntry<Taldaza.Unity.Gui.Noesis.Controls.DebugInfoView>(Taldaza.Unity.Gui.Noesis.Controls.DisplayControlViewNames.DebugInfo);
            AddDisplayEntry(new Taldaza.Unity.Gui.Noesis.Controls.DarkenScreenView());
        }

        /// <summary>
        /// The base post-init completes before navigating to ViewNames.MainMenu, which must already
        /// be among the registered entries.
        /// </summary>
        protected override void OnEndPostInit()
        {
            base.OnEndPostInit();
        
            GuiNavigationService.NavigateTo(ViewNames.MainMenu);
        }

        #endregion
    }
}
