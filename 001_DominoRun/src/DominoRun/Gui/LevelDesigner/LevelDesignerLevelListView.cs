/*
 * Lists the player's own created levels and lets them play, edit, delete, upload or create levels.
 * OnBeginPostInit looks up the named XAML elements, builds the commands and the Levels collection,
 * resolves the data providers, and starts an asynchronous lookup of the server's
 * downloaded-user-content world. OnNavigatingTo relies on that setup: it sets the world, theme and
 * music, then refills Levels. The play, edit and create commands store their choice in the
 * GameConfig singleton, darken the screen and navigate 0.3 seconds later. Delete keeps the level
 * in a field until the confirmation dialog answers. Upload checks the server world, a login
 * session and the level's goals, then writes the server's ID and author back to the local level.
 */
using Noesis;
using Taldaza;
using Taldaza.Data.Repositories;
using Taldaza.Unity;
using Taldaza.Unity.Data;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Controls;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;
using Taldaza.Unity.Parallax;
using Taldaza.Unity.Storage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows.Input;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using DominoRun.DataProviders.Webservice;
using DominoRun.Core;
using DominoRun.Storages;
using System.Collections.ObjectModel;
using DominoRun.Gui.Dialogs;

namespace DominoRun.Gui.LevelDesigner
{
    /// <summary>
    /// The attribute names the XAML layout; OnBeginPostInit looks up its elements called MainGrid
    /// and ItemsControl.
    /// </summary>
    [UserControlSource("Assets/[Gui]/LevelDesigner/LevelDesignerLevelListView.xaml")]
    public class LevelDesignerLevelListView : NavigationUserControl, ILevelDesignerLevelListViewModel
    {
        #region Members

        public override string Key { get { return ViewNames.LevelDesignerLevelList; } }
        
        #endregion

        #region Properties

        /// <summary>
        /// Host panel for display user controls; it stays null if the layout has no MainGrid, and
        /// then added controls are not shown.
        /// </summary>
        private Panel _mainGrid;
        public ICommand PlayLevelCommand { get; private set; }
        public ICommand EditLevelCommand { get; private set; }
        public ICommand DeleteLevelCommand { get; private set; }
        public ICommand UploadLevelCommand { get; private set; }
        public ICommand CreateLevelCommand { get; private set; }
        public ICommand ManageAccountCommand { get; private set; }
        /// <summary>
        /// Created once in OnBeginPostInit and only cleared and refilled by LoadLevels, so bindings
        /// keep the same instance across reloads.
        /// </summary>
        public ObservableCollection<UserLevelContainer> Levels { get; private set; }
        /// <summary>
        /// Re-read by every LoadLevels call and handed to GameConfig by the edit and create
        /// commands; null if no own-content world exists.
        /// </summary>
        private WorldData _currentWorld;
        /// <summary>
        /// Filled by the asynchronous GetAllWorld callback; until it arrives, or if no world
        /// matches, it stays null and upload returns without any message.
        /// </summary>
        private Data.Webservice.WorldData _serverWorld;
        /// <summary>
        /// Looked up once at init with the same query as _currentWorld; it is not refreshed on
        /// later navigations.
        /// </summary>
        private WorldData _userContentWorld;
        /// <summary>
        /// Carries the level from OnDeleteLevelCommand to the dialog callback; a No answer leaves
        /// it set until the next delete request overwrites it.
        /// </summary>
        private LevelData _levelToDelete;

        private ItemsControl _itemsControl;
        private ScrollViewer _scrollViewer;
        /// <summary>
        /// Last horizontal offset seen by the scroll handler, so each event works with a delta; it
        /// starts at 0.
        /// </summary>
        private float _oldHorizontalScrollOffset;

        public IWorldDataProvider WorldDataProvider { get; private set; }
        public ILevelDataProvider LevelDataProvider { get; private set; }
        public IBlockDataProvider BlockDataProvider { get; private set; }
        public IPlatformTilesDataProvider PlatformDataProvider { get; private set; }
        public ISpecialObjectsDataProvider SpecialObjectDataProvider { get; private set; }
        public IServerDataProvider ServerDataProvider { get; private set; }
        public HelpOverlayManager HelpOverlayManager { get; private set; }

        /// <summary>
        /// Level whose author and name come from localized strings, built in OnBeginPostInit.
        /// </summary>
        public LevelData HelpLevel { get; private set; }

        private bool _isMenuOpen;
        /// <summary>
        /// Notifies only on a real change; each command sets it to false before opening a dialog or
        /// leaving the view.
        /// </summary>
        public bool IsMenuOpen
        {
            get { return _isMenuOpen; }
            set
            {
                if(value != _isMenuOpen)
                {
                    _isMenuOpen = value;
                    NotifyPropertyChanged("IsMenuOpen");
                }
            }
        }
        #endregion

        #region Constructor & destructor

        public LevelDesignerLevelListView()
        {
        }

        #endregion

        #region Methods

        #region Protected
        public override void OnNavigatingTo(NavigationContext navigationContext)
        {
            base.OnNavigatingTo(navigationContext);
            // Uses the own-content world captured in OnBeginPostInit, not the one LoadLevels finds
            // below.
            Singleton<GameConfig>.Instance.CurrentWorld = _userContentWorld;

            // Puts the parallax background in GUI mode before loading theme 100; the edit and
            // create commands end this mode before opening the designer.
            Singleton<ParallaxThemeManager>.Instance.BeginGuiMode();
            Singleton<ParallaxThemeManager>.Instance.LoadTheme(100);

            // set the background music
            if (AudioService.Music.Current != "Editor")
            {
                AudioService.Music.Stop();
                AudioService.Music.Start("Editor");
            }

            // Reloading on every navigation shows levels that were added or changed in the
            // designer.
            LoadLevels();
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // Removes the darkening overlay that is shown modally before a navigation, so the list
            // is not left covered.
            GuiDisplayService.Close(DisplayControlViewNames.DarkenScreen);
            
            // open hint dialog, if not seen yet
            if(!UnityStorageSingleton<GameData>.Instance.HasSeenHintDialog(HintDialogs.LevelDesignerLevelList))
            {
                // The result handler marks the hint as seen whichever button closes the dialog, so
                // it appears at most until answered once.
                GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("HintDialogs.LevelDesignerLevelList_Title", "HintDialogs.LevelDesignerLevelList_Message"), HandleShowHintDialogResult);
            }
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            _mainGrid = FindName("MainGrid") as Panel;

            _itemsControl = FindName("ItemsControl") as ItemsControl;

            if (_itemsControl != null)
            {
                // Takes the ItemsControl's first visual child to be its ScrollViewer; if the
                // template differs, the cast gives null and scrolling no longer moves the
                // parallax.
                _scrollViewer = VisualTreeHelper.GetChild(_itemsControl, 0) as ScrollViewer;

                if (_scrollViewer != null)
                {
                    _scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
                }
            }
            
            PlayLevelCommand = new RelayCommand<UserLevelContainer>(OnPlayLevelCommand);
            EditLevelCommand = new RelayCommand<UserLevelContainer>(OnEditLevelCommand);
            DeleteLevelCommand = new RelayCommand<UserLevelContainer>(OnDeleteLevelCommand);
            UploadLevelCommand = new RelayCommand<UserLevelContainer>(OnUploadLevelCommand);
            CreateLevelCommand = new RelayCommand(OnCreateLevelCommand);
            ManageAccountCommand = new RelayCommand(OnManageAccountCommand);
            // Commands and Levels must exist before navigation, since OnNavigatingTo calls
            // LoadLevels, which clears this collection.
            Levels = new ObservableCollection<UserLevelContainer>();

            WorldDataProvider = Singleton<ServiceManager>.Instance.Resolve<IWorldDataProvider>();
            LevelDataProvider = Singleton<ServiceManager>.Instance.Resolve<ILevelDataProvider>();
            BlockDataProvider = Singleton<ServiceManager>.Instance.Resolve<IBlockDataProvider>();
            PlatformDataProvider = Singleton<ServiceManager>.Instance.Resolve<IPlatformTilesDataProvider>();
            SpecialObjectDataProvider = Singleton<ServiceManager>.Instance.Resolve<ISpecialObjectsDataProvider>();
            ServerDataProvider = Singleton<ServiceManager>.Instance.Resolve<IServerDataProvider>();

            HelpLevel = new LevelData();
            HelpLevel.Author = Localization["Help_Level_Author"];
            HelpLevel.Name = Localization["Help_Level_Name"];
            HelpOverlayManager = new HelpOverlayManager();

            // The cast is needed because the local world stores its type as an int.
            _userContentWorld = WorldDataProvider.Get(w => w.WorldType == (int)DominoRun.Data.WorldType.OwnCreatedContent);

            // The callback runs later; _serverWorld keeps the first world of type
            // DownloadedUserContent, and OnUploadLevelCommand checks it for null.
            ServerDataProvider.GetAllWorld(delegate(List<Data.Webservice.WorldData> resultList)
                {
                    _serverWorld = resultList.FirstOrDefault(w => w.WorldType == DominoRun.Data.WorldType.DownloadedUserContent);

	            }
            );
        }
        
        protected override void OnEndPostInit()
        {
            base.OnEndPostInit();
        }

        /// <summary>
        /// Dialogs and overlays shown through the display service are placed inside MainGrid;
        /// without that panel they are not added anywhere.
        /// </summary>
        protected override void OnDisplayUserControlAdded(DisplayUserControl displayUserControl)
        {
            if (_mainGrid != null)
            {
                _mainGrid.Children.Add(displayUserControl);
            }
        }
        
        #endregion

        #region Private

        /// <summary>
        /// Moves the parallax reference target along x by the scroll delta divided by 200. Example:
        /// scrolling from offset 400 to 600 gives a delta of 200 and moves the target 1 unit;
        /// scrolling back gives a negative delta.
        /// </summary>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            float deltaHorizontalScrollOffset = _scrollViewer.HorizontalOffset - _oldHorizontalScrollOffset;

            _oldHorizontalScrollOffset = _scrollViewer.HorizontalOffset;
            UnityEngine.Vector3 targetPosition = SingletonBehaviour<ParallaxManager>.Instance.RefTargetPosition;
            
            targetPosition += new UnityEngine.Vector3(deltaHorizontalScrollOffset / 200, 0, 0);

            Singleton<ParallaxThemeManager>.Instance.MoveReferenceTarget(targetPosition);
        }
        
        /// <summary>
        /// Any exception stops loading silently and leaves whatever levels were added before it.
        /// </summary>
        private void LoadLevels()
        {
            try
            {
                Levels.Clear();

                // The world is looked up again on each call, so a null result leaves the list
                // empty.
                _currentWorld = WorldDataProvider.Get(w => w.WorldType == (int)DominoRun.Data.WorldType.OwnCreatedContent);

                if (_currentWorld != null)
                {
                    // Only levels whose WorldID matches the own-content world are listed.
                    IList<LevelData> levels = LevelDataProvider.GetAll(l => l.WorldID == _currentWorld.ID);

                    foreach (LevelData level in levels)
                    {
                        Levels.Add(new UserLevelContainer(Localization, level));
                        UnityEngine.Debug.Log("Added level " + level.Name + " RefID " + level.ReferenceID);
                    }

                    UnityEngine.Debug.Log(levels.Count + " levels found.");
                }
            }
            catch { }
        }

        private void HandleShowHintDialogResult(DialogResult dialogResult)
        {
            UnityStorageSingleton<GameData>.Instance.SetHasSeenHintDialog(HintDialogs.LevelDesignerLevelList);
        }

        /// <summary>
        /// Deletes only on Yes with a pending level, through DeleteWholeLevel, then rebuilds the
        /// list so the removed entry disappears.
        /// </summary>
        private void HandleDeleteLevelDialogResult(DialogResult dialogResult)
        {
            UnityEngine.Debug.Log("Delete Result: " + dialogResult);
            if(dialogResult == DialogResult.Yes && _levelToDelete != null)
            {
                LevelDataProvider.DeleteWholeLevel(_levelToDelete);
                _levelToDelete = null;
                LoadLevels();
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Sets only the level; CurrentWorld keeps the own-content world set in OnNavigatingTo.
        /// </summary>
        private void OnPlayLevelCommand(UserLevelContainer levelContainer)
        {
            Singleton<GameConfig>.Instance.CurrentLevel = levelContainer.Level;

            // If the level's theme uses another playlist, change the music
            IThemesDataProvider themesDataProvider = Singleton<ServiceManager>.Instance.Resolve<IThemesDataProvider>();
            Theme theme = themesDataProvider.GetTheme(levelContainer.Level.ThemeID);
            // Switches music only when the theme exists and its playlist differs from the current
            // one.
            if (theme != null && theme.Playlist != AudioService.Music.Current)
            {
                AudioService.Music.Stop();
                AudioService.Music.Start(theme.Playlist);
            }
            IsMenuOpen = false;
            GuiDisplayService.ShowModal(DisplayControlViewNames.DarkenScreen);
            // The 0.3 second wait lets the darkening overlay appear before the 0.25 second
            // navigation starts.
            SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine(Coroutines.WaitThenExecute(0.3f, delegate
            {
                GuiNavigationService.NavigateTo(ViewNames.PlayGame, 0.25f);
            }));
            
        }

        /// <summary>
        /// Unlike play, this ends parallax GUI mode before handing the world and level to the
        /// designer view.
        /// </summary>
        private void OnEditLevelCommand(UserLevelContainer levelContainer)
        {
            Singleton<GameConfig>.Instance.CurrentWorld = _currentWorld;
            Singleton<GameConfig>.Instance.CurrentLevel = levelContainer.Level;

            Singleton<ParallaxThemeManager>.Instance.EndGuiMode();


            IsMenuOpen = false;
            GuiDisplayService.ShowModal(DisplayControlViewNames.DarkenScreen);
            SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine(Coroutines.WaitThenExecute(0.3f, delegate
            {
                GuiNavigationService.NavigateTo(ViewNames.LevelDesigner, 0.25f);
            }));
        }

        private void OnDeleteLevelCommand(UserLevelContainer levelContainer)
        {
            // Kept in a field because the dialog answers later, through
            // HandleDeleteLevelDialogResult.
            _levelToDelete = levelContainer.Level;
            IsMenuOpen = false;
            // The dialog offers Yes and No; only Yes deletes anything.
            GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("DeleteLevel_Title", 
                                                                                           "DeleteLevel_Desc", 
                                                                                           true, 
                                                                                           DialogResult.Yes, 
                                                                                           DialogResult.No), 
                                                                                           HandleDeleteLevelDialogResult);
        }

        private void OnUploadLevelCommand(UserLevelContainer levelContainer)
        {
            // Returns until the server world has been found.
            if (_serverWorld == null)
            {
                return;
            }

            IsMenuOpen = false;
            // An empty or missing session string counts as not logged in; the user sees a
            // login-required message and nothing is sent.
            if (string.IsNullOrEmpty(UnityStorageSingleton<GameData>.Instance.LastSessionString))
            {
                GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("LevelDesignerLevelGallery_LoginRequired_Title", 
                                                                                               "LevelDesignerLevelGallery_LoginRequired_Desc"));
                return;
            }

            // Both goals must be nonzero. Example: AimMoves 12 and AimTime 0 give a message that
            // lists only the time line and then the win-level note.
            if(levelContainer.Level.AimMoves == 0 || levelContainer.Level.AimTime == 0)
            {
                string title = Localization.Localize("LevelDesignerLevelGallery_UploadRequirements_Title");
                string desc = Localization.Localize("LevelDesignerLevelGallery_UploadRequirements_Desc") + "\n";
                if (levelContainer.Level.AimMoves == 0)
                {
                    desc += "\n- " + Localization.Localize("LevelDesignerLevelGallery_UploadRequirements_NumberOfMoves");
                }

                if (levelContainer.Level.AimTime == 0)
                {
                    desc += "\n- " + Localization.Localize("LevelDesignerLevelGallery_UploadRequirements_Time");
                }

                desc += "\n\n" + Localization.Localize("LevelDesignerLevelGallery_UploadRequirements_WinLevel");

                GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData(false,
                                                                                               title,
                                                                                               desc));
                return;
            }

            UnityEngine.Debug.Log("Upload Level ReferenceID " + levelContainer.Level.ReferenceID);


            // Blocks, platform tiles and special objects are gathered by the local level ID and
            // converted with it into a server level inside the server world.
            IList<BlockData> blocks = BlockDataProvider.GetAll(b => b.LevelID == levelContainer.Level.ID);
            IList<PlatformTileData> platformTiles = PlatformDataProvider.GetAll(p => p.LevelID == levelContainer.Level.ID);
            IList<SpecialObjectData> specialObjects = SpecialObjectDataProvider.GetAll(s => s.LevelID == levelContainer.Level.ID);

            // On success the container is flagged as existing on the server, and the server ID and
            // author are saved into the local level; a failed result changes nothing.
            ServerDataProvider.AddOrUpdateCompleteLevel(delegate(AddOrUpdateResult<Data.Webservice.LevelData> result)
            {
                if (result.Result)
                {
                    UnityEngine.Debug.Log("Result LevelID " + result.Entity.ID);
                    levelContainer.ExistsOnServer = true;
                    levelContainer.Level.ReferenceID = result.Entity.ID;
                    levelContainer.Level.Author = result.Entity.Author;
                    LevelDataProvider.AddOrUpdate(levelContainer.Level);
                }
            },
            UnityStorageSingleton<GameData>.Instance.LastSessionString,
            WebserviceToLocalLevelConverter.Convert(levelContainer.Level, 
                                                                                                                    blocks.ToList(),
                                                                                                                    platformTiles.ToList(),
                                                                                                                    specialObjects.ToList(),
                                                                                                                    _serverWorld.ID));
        }

        /// <summary>
        /// Clears CurrentLevel, so the designer opens with no level set, only the own-content
        /// world.
        /// </summary>
        private void OnCreateLevelCommand(object obj)
        {
            Singleton<GameConfig>.Instance.CurrentWorld = _currentWorld;
            Singleton<GameConfig>.Instance.CurrentLevel = null;

            Singleton<ParallaxThemeManager>.Instance.EndGuiMode();


            IsMenuOpen = false;
            GuiDisplayService.ShowModal(DisplayControlViewNames.DarkenScreen);
            SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine(Coroutines.WaitThenExecute(0.3f, delegate
            {
                GuiNavigationService.NavigateTo(ViewNames.LevelDesigner, 0.25f);
            }));
        }

        /// <summary>
        /// Opens account management as a modal over this view without navigating away.
        /// </summary>
        private void OnManageAccountCommand(object obj)
        {
            IsMenuOpen = false;
            GuiDisplayService.ShowModal(ViewNames.AccountManagement);
        }
        #endregion
        #endregion
    }
}
