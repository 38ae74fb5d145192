/*
 * Shows the levels the player has downloaded and lets them play a level, delete one, or move on to
 * the server level gallery. OnBeginPostInit resolves the data providers, finds the world whose
 * type is DownloadedUserContent, and wires up the commands and two scroll viewers. Each navigation
 * to the view then makes that world current, switches the music and parallax theme, and reloads
 * Levels. Deleting stores the chosen level in _levelToDelete while a Yes/No dialog is open, and
 * the dialog's callback acts on it. Playing sets the current level, darkens the screen, and
 * navigates to the game after a short delay.
 */
using System.Collections.ObjectModel;
using System.Linq;

using DominoRun.DataProviders.Embedded;
using DominoRun.DataProviders.Webservice;
using DominoRun.Gui.Dialogs;
using DominoRun.Storages;
using DominoRun.Data;
using DominoRun.Data.Embedded;

using Noesis;

using Taldaza;

using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Controls;
using DominoRun.Core;

using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;
using Taldaza.Unity.Parallax;
using Taldaza.Unity.Storage;



using UnityEngine;


namespace DominoRun.Gui.DownloadedLevelGallery
{
    /// <summary>
    /// Interaction logic for DownloadedLevelGalleryView
    /// </summary>

    [UserControlSource("Assets/[Gui]/DownloadedLevelGallery/DownloadedLevelGalleryView.xaml")]
    public partial class DownloadedLevelGalleryView : NavigationUserControl, IDownloadedLevelGalleryViewModel
    {
        #region overrides

        public override string Key
        {
            get
            {
                return ViewNames.DownloadedLevelGallery;
            }
        }

        #endregion

        #region public data properties

        public System.Windows.Input.ICommand OpenServerLevelSelectionCommand { get; private set; }
        public System.Windows.Input.ICommand PlayLevelCommand { get; private set; }
        public System.Windows.Input.ICommand DeleteLevelCommand { get; private set; }

        public ObservableCollection<UserLevelContainer> Levels { get; private set; }

        #endregion

        #region private control properties

        /// <summary>
        /// Two scroll viewers from the XAML. Scrolling the first moves the second to the same
        /// horizontal offset.
        /// </summary>
        private Noesis.ScrollViewer _scrollViewer;
        private Noesis.ScrollViewer _scrollViewer2;

        private ILevelDataProvider _levelDataProvider;
        private IWorldDataProvider _worldDataProvider;
        private IServerDataProvider _serverDataProvider;
        private IThemesDataProvider _themeDataProvider;

        /// <summary>
        /// The world of type DownloadedUserContent, found once at post-init. It is null when the
        /// provider has no such world, and LoadLevels then adds nothing.
        /// </summary>
        private WorldData _downloadedLevelWorld;
        /// <summary>
        /// The level picked for deletion, held across the confirmation dialog because that dialog's
        /// callback only receives the DialogResult. It is reset after every answer.
        /// </summary>
        private UserLevelContainer _levelToDelete;

        private ItemsControl _itemsControl;

        #endregion

        #region constructors

        public DownloadedLevelGalleryView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region overriden navigation methods

        public override void OnNavigatingTo(NavigationContext navigationContext)
        {
            base.OnNavigatingTo(navigationContext);

            // Restarts the music only when another playlist is current, so arriving while
            // GameMusic already plays keeps the track running.
            if (this.AudioService.Music.Current != "GameMusic")
            {
                this.AudioService.Music.Stop();
                this.AudioService.Music.Start("GameMusic");
            }

            // LoadLevels checks CurrentWorld, so this assignment must come before that call.
            Singleton<GameConfig>.Instance.CurrentWorld = _downloadedLevelWorld;

            // Switches the parallax background into GUI mode and loads theme 100.
            Singleton<ParallaxThemeManager>.Instance.BeginGuiMode();
            Singleton<ParallaxThemeManager>.Instance.LoadTheme(100L);

            LoadLevels();
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // Closes the darkening overlay that OnPlayLevelCommand opens before leaving for the
            // game, so the overlay is gone when the player returns.
            this.GuiDisplayService.Close(DisplayControlViewNames.DarkenScreen);

            // The hint appears on each arrival until its dialog is answered, and any result marks
            // it as seen.
            if (!UnityStorageSingleton<GameData>.Instance.HasSeenHintDialog(HintDialogs.DownloadedLevels))
            {
                this.GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("HintDialogs.DownloadedLevels_Title", "HintDialogs.DownloadedLevels_Message"),
                    (result) => HandleShowHintDialogResult(result));
            }
        }

        #endregion

        #region overriden methods

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            this.OpenServerLevelSelectionCommand = new RelayCommand(this.OnOpenServerLevelSelectionCommand);
            this.PlayLevelCommand = new RelayCommand<UserLevelContainer>(this.OnPlayLevelCommand);
            this.DeleteLevelCommand = new RelayCommand<UserLevelContainer>(this.OnDeleteLevelCommand);

            this._serverDataProvider = ServiceManager.Instance.Resolve<IServerDataProvider>();
            this._levelDataProvider = ServiceManager.Instance.Resolve<ILevelDataProvider>();
            this._worldDataProvider = ServiceManager.Instance.Resolve<IWorldDataProvider>();
            this._themeDataProvider = ServiceManager.Instance.Resolve<IThemesDataProvider>();

            // FirstOrDefault yields null if no world has this type.
            this._downloadedLevelWorld = _worldDataProvider.GetAll(w => w.WorldType == (int)WorldType.DownloadedUserContent).FirstOrDefault();

            this.Levels = new ObservableCollection<UserLevelContainer>();

            this._itemsControl = this.FindName("ItemsControl") as ItemsControl;
            
            // Both names must exist in the XAML. Otherwise the "as" casts give null and the event
            // subscriptions below throw.
            this._scrollViewer = this.FindName("LevelScrollViewer") as ScrollViewer;
            this._scrollViewer2 = this.FindName("LevelScrollViewer2") as ScrollViewer;

            _scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
            _scrollViewer2.ScrollChanged += ScrollViewer_ScrollChanged;
        }

        /// <summary>
        /// Turns horizontal scroll movement into parallax movement at 1/200 of the offset change.
        /// For example, scrolling from offset 100 to 500 gives a delta of 400 and moves the
        /// reference target 2 units along x. _oldHorizontalScrollOffset keeps the last offset
        /// between calls.
        /// </summary>
        void _scrollViewer_ScrollChanged(object sender, Noesis.ScrollChangedEventArgs e)
        {
            var delta = _scrollViewer.HorizontalOffset - _oldHorizontalScrollOffset;
            _oldHorizontalScrollOffset = _scrollViewer.HorizontalOffset;

            Vector3 newPos = ParallaxManager.Instance.RefTargetPosition;
            newPos += new Vector3(delta / 200, 0.0f, 0.0f);

            Singleton<ParallaxThemeManager>.Instance.MoveReferenceTarget(newPos);

        }

        float _oldHorizontalScrollOffset = 0.0f;

        #endregion

        #region private methods

        void LoadLevels()
        {
            // Any exception while loading is caught and discarded, leaving Levels with whatever
            // had been added before it.
            try { 
                Levels.Clear();

                // When reached from OnNavigatingTo, CurrentWorld was just set to
                // _downloadedLevelWorld, so this check keeps the ID lookup off a null world.
                if (Singleton<GameConfig>.Instance.CurrentWorld != null)
                {
                    var levels = _levelDataProvider.GetAll(l => l.WorldID == _downloadedLevelWorld.ID);

                    foreach (var l in levels)
                    {

                        Levels.Add(new UserLevelContainer(Localization, l));
                    }

                    Debug.Log(levels.Count + " downloaded levels found.");
                }
            } catch
            {

            }
        }

        #endregion

        #region events


        void HandleShowHintDialogResult(DialogResult dialogResult)
        {
            UnityStorageSingleton<GameData>.Instance.SetHasSeenHintDialog(HintDialogs.DownloadedLevels);
        }


        void HandleDeleteLevelDialogResult(DialogResult dialogResult)
        {
            // Only Yes deletes. The entry leaves Levels only when the provider reports the whole
            // level as deleted, so a failed delete keeps it listed.
            if (dialogResult == DialogResult.Yes)
            {
                if (this._levelToDelete != null)
                {
                    bool isDeleted = _levelDataProvider.DeleteWholeLevel(this._levelToDelete.Level);

                    if (isDeleted)
                    {
                        this.Levels.Remove(this._levelToDelete);
                    }
                }
            }

            // Cleared for every result, so a later dialog cannot act on an earlier pick.
            this._levelToDelete = null;
        }

        void ScrollViewer_ScrollChanged(object sender, Noesis.ScrollChangedEventArgs e)
        {
            // Events with neither a horizontal nor a vertical change are ignored.
            if (e.HorizontalChange == 0.0f && e.VerticalChange == 0.0f)
            {
                return;
            }

            var scrollViewer = sender as ScrollViewer;

            // Only the first viewer drives the sync. Events from the second viewer, including
            // those caused by this call, end here, so the two viewers do not keep triggering each
            // other.
            if (scrollViewer == _scrollViewer)
            {
                _scrollViewer2.ScrollToHorizontalOffset(e.HorizontalOffset);
            }
        }

        void OnOpenServerLevelSelectionCommand(object obj)
        {
            this.GuiNavigationService.NavigateTo(ViewNames.ServerLevelGallery);
        }

        void OnPlayLevelCommand(UserLevelContainer levelContainer)
        {
            Singleton<GameConfig>.Instance.CurrentLevel = levelContainer.Level;

            var themesDataProvider = ServiceManager.Instance.Resolve<IThemesDataProvider>();
            var theme = themesDataProvider.GetTheme(levelContainer.Level.ThemeID);

            // Switches to the theme's playlist only when a theme is found and its playlist is not
            // already playing.
            if (theme != null)
            {
                if (theme.Playlist != AudioService.Music.Current)
                {
                    AudioService.Music.Stop();
                    AudioService.Music.Start(theme.Playlist);
                }
            }

            // Darkens the screen, then after 0.3 seconds navigates to the game with a 0.25-second
            // transition. OnNavigatedTo closes the overlay when this view is shown again.
            this.GuiDisplayService.ShowModal(DisplayControlViewNames.DarkenScreen);

            SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine
            (
                Coroutines.WaitThenExecute(0.3f, () =>
                {
                    this.GuiNavigationService.NavigateTo(ViewNames.PlayGame, transitionTime: 0.25f);
                })
            );
        }

        void OnDeleteLevelCommand(UserLevelContainer levelContainer)
        {
            if (levelContainer == null)
            {
                return;
            }

            _levelToDelete = levelContainer;

            // This overload takes true as useButtonImages, so Yes and No appear as image buttons.
            // The title and text are localization keys, since AutoLocalize defaults to true.
            this.GuiDisplayService.ShowModal(ViewNames.MessageDialog,
                                                        new MessageDialogUserData("DeleteLevel_Title", "DeleteLevel_Desc", true , DialogResult.Yes, DialogResult.No),
                                                        (result) => this.HandleDeleteLevelDialogResult(result));
            
        }

        #endregion

    }
}
