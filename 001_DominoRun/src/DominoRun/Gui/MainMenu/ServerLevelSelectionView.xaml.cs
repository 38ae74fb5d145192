/*
 * Gallery screen that lists user levels from the server and lets the player download or delete
 * them. When the screen is navigated to, it reads the local levels of the downloaded-user-content
 * world, then requests the server list. Each returned level becomes a ServerLevelContainer whose
 * IsInLocalDB is set by matching local ReferenceID to server ID. A download converts the complete
 * level, stores it and adds it to the cached local list; a delete removes it from both. New
 * downloads are counted per visit and sent to analytics on leaving, and two scroll viewers are
 * kept at the same horizontal offset.
 */
using DominoRun.AccountManagement;
using DominoRun.Analytics;
using DominoRun.Core;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using DominoRun.GameObjects;
using DominoRun.Gui.Dialogs;
using DominoRun.Storages;
using Noesis;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Data;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Controls;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;
using Taldaza.Unity.Storage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using UnityEngine;

using DominoRun.DataProviders.Webservice;
using System.Collections;
using Taldaza.Unity.Services.Analytics;
using Taldaza.Unity.GamePlatformAdapter;

namespace DominoRun.Gui.MainMenu
{
    [UserControlSource("Assets/[Gui]/DownloadedLevelGallery/ServerLevelSelectionView.xaml")]
    public class ServerLevelSelectionView : NavigationUserControl, IServerLevelSelectionViewModel
    {
        #region Fields

        private ScrollViewer _scrollViewer;
        private ScrollViewer _scrollViewer2;

        private IServerDataProvider _serverDataProvider;
        private IWorldDataProvider _worldDataProvider;
        private ILevelDataProvider _levelDataProvider;
        private IAnalyticsService _analyticsService;

        /// <summary>
        /// Looked up once in OnBeginPostInit. HandleLevelDownloaded falls back to world ID 0 when
        /// it is null.
        /// </summary>
        private WorldData _userDataWorld;
        /// <summary>
        /// Reset on every visit in OnNavigatingTo and sent in OnNavigatingFrom.
        /// </summary>
        private int _numberOfNewlyDownloadedLevels;
        private bool _isReady = true;
        /// <summary>
        /// Local copies of server levels, each linked by ReferenceID to the server level ID. It is
        /// kept in step with the database by the download and delete handlers.
        /// </summary>
        private IList<LevelData> _downloadedLevels;

        #endregion

        #region IView

        public override string Key
        {
            get { return ViewNames.ServerLevelGallery; }
        }

        #endregion

        #region Properties

        public System.Windows.Input.ICommand DownloadLevelCommand { get; private set; }
        public System.Windows.Input.ICommand DeleteLevelCommand { get; private set; }
        public ObservableCollection<ServerLevelContainer> Levels { get; private set; }
        public bool IsReady
        {
            get { return _isReady; }
            set
            {
                if (value != _isReady)
                {
                    _isReady = value;
                    NotifyPropertyChanged("IsReady");
                }
            }
        }

        #endregion

        #region NavigationUserControl

        /// <summary>
        /// Event that is called when the user navigates from a different page
        /// to this page.
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatingTo(NavigationContext navigationContext)
        {
            base.OnNavigatingTo(navigationContext);

            // The local levels must be fetched first, because the server-list callback compares
            // against _downloadedLevels.
            FetchDownloadedLevels();
            LoadLevels();

            IsReady = true;
            _numberOfNewlyDownloadedLevels = 0;
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // Shown until the player first dismisses it. The result handler marks it as seen
            // whatever the result.
            if (!UnityStorageSingleton<GameData>.Instance.HasSeenHintDialog(HintDialogs.DownloadLevels))
            {
                GuiDisplayService.ShowModal(ViewNames.MessageDialog,
                    new MessageDialogUserData("HintDialogs.DownloadLevels_Title", "HintDialogs.DownloadLevels_Message"),
                    HandleShowHintDialogResult);
            }
        }

        public override void OnNavigatingFrom(NavigationContext navigationContext)
        {
            base.OnNavigatingFrom(navigationContext);

            // Reports how many levels this visit downloaded, with 0 as the second value.
            _analyticsService.Send(new LevelsDownloaded(_numberOfNewlyDownloadedLevels, 0f));
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            _serverDataProvider = Singleton<ServiceManager>.Instance.Resolve<IServerDataProvider>();
            _worldDataProvider = Singleton<ServiceManager>.Instance.Resolve<IWorldDataProvider>();
            _levelDataProvider = Singleton<ServiceManager>.Instance.Resolve<ILevelDataProvider>();
            _analyticsService = Singleton<ServiceManager>.Instance.Resolve<IAnalyticsService>();

            if(_worldDataProvider != null)
                _userDataWorld = _worldDataProvider.GetAll(w => w.WorldType == (int)WorldType.DownloadedUserContent).FirstOrDefault();

            DownloadLevelCommand = new RelayCommand<ServerLevelContainer>(OnDownloadLevelCommand);
            DeleteLevelCommand = new RelayCommand<ServerLevelContainer>(OnDeleteLevelCommand);
            Levels = new ObservableCollection<ServerLevelContainer>();

            // Both viewers are found by name, and their handlers are attached without a null
            // check, so the XAML must define both.
            _scrollViewer = FindName("LevelScrollViewer") as ScrollViewer;
            _scrollViewer2 = FindName("LevelScrollViewer2") as ScrollViewer;
            _scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
            _scrollViewer2.ScrollChanged += ScrollViewer_ScrollChanged;
        }

        #endregion

        private void FetchDownloadedLevels()
        {
            _downloadedLevels = _levelDataProvider.GetAll(l => l.WorldID == _userDataWorld.ID);
        }

        private void LoadLevels()
        {
            try
            {
                // The list is cleared at once and refilled only when the callback runs. An
                // exception from starting the request is swallowed, which leaves the list empty.
                Levels.Clear();
                _serverDataProvider.GetAllUserLevel(HandleUserLevelListFetched);
            }
            catch { }
        }

        private void HandleUserLevelListFetched(IList<Data.Webservice.LevelData> webserviceLevelList)
        {
            // A null list is ignored, so the gallery stays empty.
            if (webserviceLevelList == null)
            {
                return;
            }

            Debug.Log("Fetched Levels: " + webserviceLevelList.Count);

            // The containers are added inside AccountManager.Call rather than directly in the
            // callback.
            SingletonBehaviour<AccountManager>.Instance.Call(() =>
            {
                foreach (var webserviceLevel in webserviceLevelList)
                {
                    var levelContainer = new ServerLevelContainer(Localization, webserviceLevel);
                    levelContainer.IsInLocalDB = _downloadedLevels.Any(l => l.ReferenceID == webserviceLevel.ID);

                    Levels.Add(levelContainer);
                }
            });
        }

        private bool HandleLevelDownloaded(Data.Webservice.LevelData webserviceLevel)
        {
            bool result = false;

            if (webserviceLevel == null)
            {
                throw new ArgumentNullException("webserviceLevel");
            }

            Debug.Log("Got complete Level " + webserviceLevel.Name);

            List<BlockData> blocks = new List<BlockData>();
            List<PlatformTileData> platformTiles = new List<PlatformTileData>();
            List<SpecialObjectData> specialObjects = new List<SpecialObjectData>();

            // The converter fills the three lists passed by ref, and these are stored together
            // with the level.
            LevelData localLevel = WebserviceToLocalLevelConverter.Convert(webserviceLevel, ref blocks, ref platformTiles, ref specialObjects);
            localLevel.WorldID = _userDataWorld != null ? _userDataWorld.ID : 0;

            // The level counts as downloaded only when AddOrUpdateWholeLevel reports success. Only
            // then is it cached and counted.
            var isDownloaded = _levelDataProvider.AddOrUpdateWholeLevel(localLevel, platformTiles, blocks, specialObjects);

            if (isDownloaded)
            {
                _downloadedLevels.Add(localLevel);
                _numberOfNewlyDownloadedLevels++;
                result = true;
            }

            return result;
        }

        private void HandleShowHintDialogResult(DialogResult dialogResult)
        {
            UnityStorageSingleton<GameData>.Instance.SetHasSeenHintDialog(HintDialogs.DownloadLevels);
        }

        #region Event Handling

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            //Stop if nothing has scrolled
            if (e.HorizontalChange == 0f && e.VerticalChange == 0f)
            {
                return;
            }

            var scrollViewer = sender as ScrollViewer;
            // Only the horizontal offset is mirrored; vertical positions stay independent.
            if (scrollViewer == _scrollViewer)
            {
                _scrollViewer2.ScrollToHorizontalOffset(e.HorizontalOffset);
            }
            else if (scrollViewer == _scrollViewer2)
            {
                _scrollViewer.ScrollToHorizontalOffset(e.HorizontalOffset);
            }
        }

        private void OnDownloadLevelCommand(ServerLevelContainer levelContainer)
        {
            if (levelContainer == null)
            {
                return;
            }

            // IsReady stays false until the callback runs. IsDownloading is reset whether or not
            // the download succeeded, and IsInLocalDB is set only when it succeeded.
            IsReady = false;
            levelContainer.IsDownloading = true;
            _serverDataProvider.GetCompleteLevelByID(serverLevelData =>
            {
                if (serverLevelData != null && HandleLevelDownloaded(serverLevelData))
                {
                    levelContainer.IsInLocalDB = true;
                }

                levelContainer.IsDownloading = false;
                IsReady = true; 
            }, levelContainer.Level.ID);
        }

        private void OnDeleteLevelCommand(ServerLevelContainer levelContainer)
        {
            if (levelContainer == null)
            {
                return;
            }

            // The local copy is found by ReferenceID. A level that was never downloaded is
            // ignored.
            var downloadedLevel = _downloadedLevels.FirstOrDefault(l => l.ReferenceID == levelContainer.Level.ID);
            if (downloadedLevel == null)
            {
                return;
            }

            // The cache and the flag are updated only when the database delete reports success.
            if (_levelDataProvider.DeleteWholeLevel(downloadedLevel))
            {
                _downloadedLevels.Remove(downloadedLevel);
                levelContainer.IsInLocalDB = false;
            }
        }

        #endregion
    }
}
