/*
 * Lists the levels of the world selected in GameConfig and lets the player pick one to play.
 * Entering the view starts the world theme's music, switches the parallax theme manager into GUI
 * mode and rebuilds Levels from the level data provider; leaving ends GUI mode. A play click
 * stores the chosen level as GameConfig's current level and opens the play dialog, whose OK result
 * darkens the screen and navigates to the game view. Two scroll viewers are kept at the same
 * horizontal offset, and each scroll shifts the parallax reference target. OnBeginPostInit must
 * run before any navigation callback, because it creates Levels, resolves the services and looks
 * up the controls they all use.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using Noesis;

using UnityEngine;

using Taldaza;
using Taldaza.Unity.Gui;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Controls;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;

using Taldaza.Unity.GamePlatformAdapter;
using Taldaza.Unity.Parallax;
using Taldaza.Unity.Storage;

using DominoRun.Core;
using DominoRun.DataProviders.Embedded;
using DominoRun.Gui.Dialogs;
using DominoRun.Storages;
using DominoRun.Data.Embedded;
using Taldaza.Unity;

namespace DominoRun.Gui.MainMenu
{
	/// <summary>
	/// Interaction logic for LevelSelectionView.xaml.
	/// </summary>
	[UserControlSource("Assets/[Gui]/MainMenu/LevelSelection/LevelSelectionView.xaml")]
	public class LevelSelectionView
	: NavigationUserControl
	, ILevelSelectionViewModel
	{
		// MainPanel
		private Panel _mainPanel   = null;
		private ItemsControl _itemsControl = null;
		private ScrollViewer _scrollViewer = null;
		/// <summary>
		/// Second level scroll viewer; the scroll handler keeps its horizontal offset equal to that
		/// of _scrollViewer.
		/// </summary>
		private ScrollViewer _scrollViewer2 = null;

		/// <summary>
		/// Horizontal offset of _scrollViewer last seen by the scroll handler, used to turn each
		/// scroll into a delta for the parallax; starts at 0.
		/// </summary>
		private float _oldHorizontalScrollOffset = 0;

        #region Properties

        public override string Key
        {
            get { return ViewNames.LevelSelection; }
        }

        #region PlayLevelCommand

        /// <summary>
        /// PlayLevelCommand.
        /// </summary>
        public ICommand PlayLevelCommand
        {
            get;
            private set;
        }

        #endregion // PlayLevelCommand

        /// <summary>
        /// Services.
        /// </summary>
        private ILevelDataProvider LevelDataProvider { get; set; }
		private IGamePlatformAdapter GamePlatformAdapter { get; set; }

		/// <summary>
		/// Backing store.
		/// </summary>

		public ObservableCollection<LevelContainer> Levels { get; private set; }

		#endregion // Properties

		/// <summary>
		/// Methods.
		/// </summary>

        #region Methods

		#region Overrides of NavigationUserControl

        public override void OnNavigatingTo(NavigationContext navigationContext)
        {
            base.OnNavigatingTo(navigationContext);

			if (Singleton<GameConfig>.Instance.CurrentWorld != null) {
				var themesDataProvider = Singleton<ServiceManager>.Instance.Resolve<IThemesDataProvider>();

				var theme = themesDataProvider.GetTheme(Singleton<GameConfig>.Instance.CurrentWorld.ThemeID);

				if (theme != null) {
					// The music is restarted only for a different playlist, so coming back to a
					// world with the same theme keeps the track running.
					if (AudioService.Music.Current != theme.Playlist) {
						AudioService.Music.Stop();
						AudioService.Music.Start(theme.Playlist);
					}
				}
			}

			// Paired with EndGuiMode in OnNavigatingFrom.
			Singleton<ParallaxThemeManager>.Instance.BeginGuiMode();

			LoadLevels();

			// Ask to rate app dialog
			if (navigationContext.From != null && navigationContext.From.Key == ViewNames.PlayGame) {
				// The prompt only appears when returning from the game view while AppRated is
				// still 0; HandleRateAppDialogResult writes a nonzero value for every answer.
				if (UnityStorageSingleton<GameData>.Instance.AppRated == 0) {
					var dialogTitle = Localization.Localize("RateAppDialog_Title");
					var dialogMessage = Localization.Localize("RateAppDialog_Message") + "\n\n" + Localization.Localize("RateAppDialog_Message2");

					GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData(
								false, 
								dialogTitle, 
								dialogMessage,
								new MessageDialogButtonData(DialogResult.Yes),
								new MessageDialogButtonData(DialogResult.Ignore, "RateAppDialog_ButtonRemindMeLater"),
								new MessageDialogButtonData(DialogResult.No, "RateAppDialog_ButtonNeverAskAgain")), HandleRateAppDialogResult);
				}
			}
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

			// Closes the darkening overlay left from the transition into this view, the same
			// overlay this view shows in GoBack and HandlePlayLevelDialogResult before leaving.
			GuiDisplayService.Close(DisplayControlViewNames.DarkenScreen);
        }

        public override void OnNavigatingFrom(NavigationContext navigationContext)
        {
            base.OnNavigatingFrom(navigationContext);

			Singleton<ParallaxThemeManager>.Instance.EndGuiMode();
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }

		public override void GoBack()
		{
			// Darkens the screen first and navigates back only after a 0.3 wait, so the overlay is
			// up before the transition starts.
			GuiDisplayService.ShowModal(DisplayControlViewNames.DarkenScreen);

			SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine(Taldaza.Unity.Coroutines.WaitThenExecute(0.3f, () =>
			{
				GuiNavigationService.GoBack(0.25f);
			}));
		}

		#endregion // Overrides of NavigationUserControl

        /// <summary>
        /// Called after view has been initialized and all controls have been loaded.
        /// This method is overridden to initialize the GUI.
        /// </summary>
        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            // Bindings
			PlayLevelCommand = new RelayCommand<LevelContainer>(OnPlayLevelCommand);
			// Levels is created here, so LoadLevels and UpdateLevelItemPosition depend on this
			// running first.
			Levels = new ObservableCollection<LevelContainer>();
			
			// Services
			LevelDataProvider = Singleton<ServiceManager>.Instance.Resolve<ILevelDataProvider>();
			GamePlatformAdapter = Singleton<ServiceManager>.Instance.Resolve<IGamePlatformAdapter>();

			// Store the controls.
			_mainPanel   = this.FindName("MainPanel")   as Panel;
			// The as casts give null for a missing or differently typed element, and the
			// subscriptions below would then throw NullReferenceException.
			_itemsControl = this.FindName("ItemsControl") as ItemsControl;
			_scrollViewer = this.FindName("LevelScrollViewer") as ScrollViewer;
			_scrollViewer2 = this.FindName("LevelScrollViewer2") as ScrollViewer;

			// Setup control event handlers
			_scrollViewer.ScrollChanged += this.ScrollViewer_ScrollChanged;
			// Both viewers share one handler, which tells them apart by sender.
			_scrollViewer2.ScrollChanged += this.ScrollViewer_ScrollChanged;
			// Positions are recomputed on every resize of the main panel.
			_mainPanel.SizeChanged += this.MainPanel_SizeChanged;
        }

		#endregion // Methods

		#region Private methods

		private void LoadLevels()
		{
			try {
				// Clearing first means re-entering the view never duplicates entries; with no
				// current world the list stays empty and neither scrolling nor theme loading
				// happens.
				Levels.Clear();

				if (Singleton<GameConfig>.Instance.CurrentWorld == null) {
					return;
				}

				var levelDatas = LevelDataProvider.GetAll(Singleton<GameConfig>.Instance.CurrentWorld);

				foreach (var levelData in levelDatas)
				{
					// Each level data item is wrapped in a LevelContainer that receives this
					// view's localization service.
					Levels.Add(new LevelContainer(this.Localization, levelData));
				}

				Debug.Log(levelDatas.Count + " levels found.");

				// Positions are computed before scrolling so ScrollToLevel works on placed items.
				UpdateLevelItemPosition();

				// Returning to the world played last scrolls to the last played level; any other
				// world starts at the level whose OrderID is 1.
				if (Singleton<GameConfig>.Instance.CurrentWorld.ID == UnityStorageSingleton<GameData>.Instance.LastPlayedWorld) {
					// Scroll to level
					ScrollToLevel(UnityStorageSingleton<GameData>.Instance.LastPlayedLevel);
				} else {
					// Scroll to first level
					ScrollToStart();
				}

				Singleton<ParallaxThemeManager>.Instance.LoadTheme(Singleton<GameConfig>.Instance.CurrentWorld.ThemeID);
			}
			catch (Exception exception) {
				// A failure is only logged, so Levels may be left partly filled and the theme not
				// loaded.
				UnityEngine.Debug.LogError("Exception caught: " + exception.ToString());
			}
		}

		private void UpdateLevelItemPosition()
		{
			Debug.Log("ScreenHeight: " + _mainPanel.ActualHeight);

			foreach (var level in Levels)
			{
				// Every container computes its position from the constant 1080; the panel height
				// is only logged.
				level.CalculatePosition(1080f);
			}
		}

		private void ScrollToStart()
		{
			// If no level has OrderID 1, FirstOrDefault gives null and no scrolling happens.
			ScrollToLevel(Levels.FirstOrDefault(l => l.LevelData.OrderID == 1));
		}

		private void ScrollToLevel(long levelID)
		{
			// An ID not in Levels yields null, which the overload below ignores.
			ScrollToLevel(Levels.FirstOrDefault(l => l.LevelData.ID == levelID));
		}

		private void ScrollToLevel(LevelContainer levelContainer)
		{
			if (levelContainer == null)
				return;

			// Forces a layout pass so freshly added items are arranged before scrolling to one of
			// them.
			_itemsControl.UpdateLayout();

			_itemsControl.ScrollIntoView(levelContainer);
		}

		#region Dialog result methods

		private void HandlePlayLevelDialogResult(DialogResult dialogResult)
		{
			// Any result other than OK just closes the dialog and stays on this view.
			if (dialogResult == DialogResult.OK)
			{
				GuiDisplayService.ShowModal(DisplayControlViewNames.DarkenScreen);

				SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine(Taldaza.Unity.Coroutines.WaitThenExecute(0.3f, () =>
				{
					GuiNavigationService.NavigateTo(ViewNames.PlayGame, 0.25f);
				}));
			}
		}

		private void HandleRateAppDialogResult(DialogResult dialogResult)
		{
			// Yes and No store -1 and any other answer stores 8; all are nonzero, so the prompt in
			// OnNavigatingTo is not shown again while the value stays.
			if (dialogResult == DialogResult.Yes)
			{
				UnityStorageSingleton<GameData>.Instance.AppRated = -1;
				GamePlatformAdapter.Utilities.OpenAppRatingPage(UnityStorageSingleton<GameData>.Instance.StoreUrl);
			}
			else if (dialogResult == DialogResult.No)
			{
				UnityStorageSingleton<GameData>.Instance.AppRated = -1;
			}
			else
			{

				UnityStorageSingleton<GameData>.Instance.AppRated = 8;
			}
		}

		#endregion // Dialog result methods

		#region Event handlers

		private void MainPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			UpdateLevelItemPosition();
		}

		private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// An event with no offset change does nothing, which also ends the exchange when
			// mirroring one viewer into the other raises an event that changes nothing.
			if (e.HorizontalChange == 0 && e.VerticalChange == 0)
			{
				return;
			}

			ScrollViewer scrollViewer = sender as ScrollViewer;
		
			// Whichever viewer scrolled, the other is set to the same horizontal offset.
			if (scrollViewer == _scrollViewer)
			{
				_scrollViewer2.ScrollToHorizontalOffset(e.HorizontalOffset);
			}
			else if (scrollViewer == _scrollViewer2)
			{
				_scrollViewer.ScrollToHorizontalOffset(e.HorizontalOffset);
			}

			// The delta is always taken from _scrollViewer against the stored offset, so the
			// deltas add up to its net offset change whichever viewer raised the event; a scroll
			// from 0 to 400 moves the reference target 400 / 200 = 2 units along x.
			float delta = _scrollViewer.HorizontalOffset - _oldHorizontalScrollOffset;
			_oldHorizontalScrollOffset = _scrollViewer.HorizontalOffset;

			Vector3 refPosition = SingletonBehaviour<ParallaxManager>.Instance.RefTargetPosition;
			refPosition += new Vector3(delta / 200f, 0, 0);

			Singleton<ParallaxThemeManager>.Instance.MoveReferenceTarget(refPosition);
		}

		#endregion // Event handlers

        #region Command handling

		/// <summary>
		/// Command handler when levels's play button is clicked.
		/// </summary>
		/// <param name="levelContainer"></param>
		private void OnPlayLevelCommand(LevelContainer levelContainer)
		{
			// A null parameter is ignored.
			if (levelContainer == null)
				return;

			Debug.Log("Level " + levelContainer.Name + " was clicked.");

			// Set before the dialog opens so the current level is already the chosen one when the
			// OK result navigates to the game view.
			Singleton<GameConfig>.Instance.CurrentLevel = levelContainer.LevelData;

			// The container goes in as user data, which PlayLevelDialogView.OnShowing puts into
			// its Level property; the result comes back in HandlePlayLevelDialogResult.
			GuiDisplayService.ShowModal(ViewNames.PlayLevelDialog, levelContainer, HandlePlayLevelDialogResult);
		}

        #endregion // Command handling

		#endregion // Private methods
    }
}
