/*
 * Lists the game's worlds on the world-selection screen and sends a chosen world on to level
 * selection. Navigating to the view puts the parallax backdrop into GUI mode, loads a fixed theme,
 * makes sure "GameMusic" is playing and rebuilds Worlds from the world data provider. Navigating
 * away ends GUI mode again. Every other method relies on the commands, collection, providers and
 * named controls that OnBeginPostInit sets up, so it has to have run first. A shared ScrollChanged
 * handler keeps two scroll viewers at the same horizontal offset. Choosing a world stores it in
 * GameConfig, darkens the screen and navigates after a short delay.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using DominoRun.Core;
using DominoRun.Data;
using DominoRun.DataProviders.Embedded;
using DominoRun.Gui.Dialogs;
using DominoRun.Gui.Game;
using DominoRun.Storages;
using Noesis;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Controls;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;
using Taldaza.Unity.GamePlatformAdapter;
using Taldaza.Unity.Storage;
using UnityEngine;
using TouchPhase = UnityEngine.TouchPhase;

namespace DominoRun.Gui.MainMenu
{
    /// <summary>
    /// Interaction logic for WorldSelectionView.xaml
    /// </summary>
    [UserControlSource("Assets/[Gui]/MainMenu/WorldSelection/WorldSelectionView.xaml")]
    public class WorldSelectionView : NavigationUserControl, IWorldSelectionViewModel
    {
        #region Fields

        /// <summary>
        /// Found by name in OnBeginPostInit; ScrollToWorld uses it to bring a world's item into
        /// view.
        /// </summary>
        private ItemsControl _itemsControl;
        /// <summary>
        /// This viewer and _scrollViewer2 form a pair whose horizontal offsets
        /// ScrollViewer_ScrollChanged copies onto each other.
        /// </summary>
        private ScrollViewer _scrollViewer;
        private ScrollViewer _scrollViewer2;
        /// <summary>
        /// Backing field for IsDevModeEnabled, set from Debug.isDebugBuild during post-init.
        /// </summary>
        private bool _isDevModeEnabled;

        #endregion

        #region Constructors

        public WorldSelectionView()
        {
        }

        #endregion

        #region Public Properties

        public override string Key
        {
            get { return ViewNames.WorldSelection; }
        }

        public ICommand GoToLevelSelectionCommand { get; private set; }
        public ICommand ShowLeaderboardCommand { get; private set; }
        public ICommand UnlockAllWorldsCommand { get; private set; }

        #endregion

        #region Private Properties

        private IWorldDataProvider WorldDataProvider { get; set; }
        private IThemesDataProvider ThemeDataProvider { get; set; }
        private IGamePlatformAdapter GamePlatformAdapter { get; set; }

        #endregion

        #region WorldSelectionView Members

        /// <summary>
        /// Created once in OnBeginPostInit, then cleared and refilled by LoadWorlds rather than
        /// replaced.
        /// </summary>
        public ObservableCollection<WorldContainer> Worlds { get; private set; }

        /// <summary>
        /// Raises the change notification only when the value really changes, so assigning the same
        /// value again notifies nothing.
        /// </summary>
        public bool IsDevModeEnabled
        {
            get { return _isDevModeEnabled; }
            set
            {
                if (value != _isDevModeEnabled)
                {
                    _isDevModeEnabled = value;
                    NotifyPropertyChanged("IsDevModeEnabled");
                }
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Music is restarted only when something other than "GameMusic" is current, so a track
        /// that is already playing continues without a break.
        /// </summary>
        public override void OnNavigatingTo(NavigationContext navigationContext)
        {
            base.OnNavigatingTo(navigationContext);

            Singleton<ParallaxThemeManager>.Instance.BeginGuiMode();
            Singleton<ParallaxThemeManager>.Instance.LoadTheme(100L);

            if (AudioService.Music.Current != "GameMusic")
            {
                AudioService.Music.Stop();
                AudioService.Music.Start("GameMusic");
            }

            LoadWorlds();
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // Removes the darken overlay that OnGoToLevelSelectionCommand shows modally before it
            // leaves this view.
            GuiDisplayService.Close(DisplayControlViewNames.DarkenScreen);
        }

        public override void OnNavigatingFrom(NavigationContext navigationContext)
        {
            base.OnNavigatingFrom(navigationContext);

            // Pairs with BeginGuiMode in OnNavigatingTo, so the parallax manager leaves GUI mode
            // whenever this view is left.
            Singleton<ParallaxThemeManager>.Instance.EndGuiMode();
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            // Both world commands receive the clicked WorldContainer; their can-execute predicates
            // decide which worlds respond.
            GoToLevelSelectionCommand = new RelayCommand<WorldContainer>(OnGoToLevelSelectionCommand, OnCanGoToLevelSelectionCommand);
            ShowLeaderboardCommand = new RelayCommand<WorldContainer>(OnShowLeaderboardCommand, OnCanShowLeaderboardCommand);
            UnlockAllWorldsCommand = new RelayCommand(OnUnlockAllWorldsCommand);
            
            Worlds = new ObservableCollection<WorldContainer>();

            WorldDataProvider = Singleton<ServiceManager>.Instance.Resolve<IWorldDataProvider>();
            ThemeDataProvider = Singleton<ServiceManager>.Instance.Resolve<IThemesDataProvider>();
            GamePlatformAdapter = Singleton<ServiceManager>.Instance.Resolve<IGamePlatformAdapter>();

            // The element names must match the XAML, because the ScrollChanged subscriptions below
            // dereference both scroll viewers.
            _itemsControl = FindName("ItemsControl") as ItemsControl;
            _scrollViewer = FindName("WorldScrollViewer") as ScrollViewer;
            _scrollViewer2 = FindName("WorldScrollViewer2") as ScrollViewer;

            _scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
            _scrollViewer2.ScrollChanged += ScrollViewer_ScrollChanged;

            // Dev mode is on only in debug builds.
            IsDevModeEnabled = Debug.isDebugBuild;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Exceptions thrown while rebuilding are logged rather than rethrown, so a failure can
        /// leave Worlds partly filled.
        /// </summary>
        private void LoadWorlds()
        {
            try
            {
                Worlds.Clear();

                // Only Standard, ComingSoon, Paid and Free worlds are listed, arranged by OrderID;
                // worlds of any other type never appear.
                var worldData = WorldDataProvider.GetAll(w => w.WorldType == (int)WorldType.Standard ||
                                                              w.WorldType == (int)WorldType.ComingSoon ||
                                                              w.WorldType == (int)WorldType.Paid ||
                                                              w.WorldType == (int)WorldType.Free,
                                                              w => w.OrderID,
                                                              true);
                foreach (var world in worldData)
                {
                    // load theme for preview only here
                    var theme = ThemeDataProvider.GetTheme(world.ThemeID);
                    Worlds.Add(new WorldContainer(Localization, world, theme));
                }

                // With no worlds the method returns before it marks a last element, scrolls or
                // localizes.
                if (Worlds.Count == 0)
                {
                    return;
                }

                var lastElement = Worlds.LastOrDefault();
                // Only the final container is flagged. Every container is newly created on each
                // load, so flags from an earlier load do not carry over.
                lastElement.IsLastElement = true;

                // do this so we show the world we actually played last
                // this is important for refinding our place after returning to the menu
                ScrollToWorld(UnityStorageSingleton<GameData>.Instance.LastPlayedWorld);

                // Refreshes each container's localized text after the list is complete.
                UpdateLocalization();
            }
            catch (System.Exception e)
            {
                // error happens if grid is updating after hiding animation completed
                Debug.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Does nothing when no listed world has the given ID. For example, if the stored
        /// last-played ID matches none of the filtered worlds, the list keeps its current position.
        /// </summary>
        private void ScrollToWorld(long worldID)
        {
            var worldContainer = Worlds.FirstOrDefault(w => w.WorldData.ID == worldID);
            if (worldContainer == null)
            {
                return;
            }

            // Forces a layout pass so the items that were just added are measured before
            // ScrollIntoView looks for them.
            _itemsControl.UpdateLayout();
            _itemsControl.ScrollIntoView(worldContainer);
        }

        /// <summary>
        /// After the provider unlocks the worlds, the list is rebuilt so the new containers reflect
        /// the unlocked state.
        /// </summary>
        private void UnlockAllWorlds()
        {
            Debug.Log("UnlockAllWorlds()");
            WorldDataProvider.UnlockAllWorlds();
            LoadWorlds();
        }

        private void UpdateLocalization()
        {
            foreach (var w in Worlds)
            {
                w.UpdateLocalization();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// A scroll event with no change returns at once, which ends the echo between the two
        /// viewers. For example, if the first viewer moves to offset 50, the second is set to 50.
        /// Its event then sets the first viewer to 50, which it already has, so any event that
        /// follows carries zero change. Vertical movement is never copied; only the horizontal
        /// offset is.
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.HorizontalChange == 0f && e.VerticalChange == 0f)
            {
                return;
            }

            var scrollViewer = sender as ScrollViewer;
            if (scrollViewer == _scrollViewer)
            {
                _scrollViewer2.ScrollToHorizontalOffset(e.HorizontalOffset);
            }
            else if (scrollViewer == _scrollViewer2)
            {
                _scrollViewer.ScrollToHorizontalOffset(e.HorizontalOffset);
            }
        }

        private void OnGoToLevelSelectionCommand(WorldContainer worldContainer)
        {
            // Sets the globally shared current world before any navigation happens.
            Singleton<GameConfig>.Instance.CurrentWorld = worldContainer.WorldData;

            // the wait before navigating, is because the parallax (theme3d) seems to stall the animation
            // of the darken screen.
            GuiDisplayService.ShowModal(DisplayControlViewNames.DarkenScreen);
            // The darken overlay appears first; navigation with a 0.25 argument follows 0.30
            // seconds later.
            SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine(
                Coroutines.WaitThenExecute(0.30f, () =>
                {
                    GuiNavigationService.NavigateTo(ViewNames.LevelSelection, 0.25f);
                }));
        }

        /// <summary>
        /// A world can be entered only when it is non-null, neither ComingSoon nor Paid, and
        /// playable.
        /// </summary>
        private bool OnCanGoToLevelSelectionCommand(WorldContainer worldContainer)
        {
            if (worldContainer == null)
            {
                return false;
            }

            if (worldContainer.WorldType == WorldType.ComingSoon)
            {
                return false;
            }

            if (worldContainer.WorldType == WorldType.Paid)
            {
                return false;
            }

            if (!worldContainer.IsPlayable)
            {
                return false;
            }

            return true;
        }

        private void OnShowLeaderboardCommand(WorldContainer worldContainer)
        {
            Debug.Log(string.Format("Show Leaderboard: {0}", worldContainer.LeaderboardID));
            
            // When the leaderboard ID is empty, the command only logs and shows nothing.
            if (!string.IsNullOrEmpty(worldContainer.LeaderboardID))
            {
                GamePlatformAdapter.Leaderboards.ShowLeaderboard(worldContainer.LeaderboardID);
            }
        }

        private bool OnCanShowLeaderboardCommand(WorldContainer worldContainer)
        {
            // Unlike level selection, Paid and unplayable worlds still allow the leaderboard; only
            // null and ComingSoon worlds are excluded.
            return worldContainer != null && worldContainer.WorldType != WorldType.ComingSoon;
        }

        /// <summary>
        /// The command parameter is ignored.
        /// </summary>
        private void OnUnlockAllWorldsCommand(object obj)
        {
            UnlockAllWorlds();
        }

        #endregion
    }
}
