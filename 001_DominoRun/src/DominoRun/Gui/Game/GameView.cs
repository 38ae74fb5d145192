/*
 * Drives the play screen for one level. On navigation it subscribes to achievement unlocks, resets
 * the restart and restore counters and loads the level. It then reacts to the base class's won,
 * lost, finished and loaded hooks: it shows the win or lose dialog, stores level and world data,
 * sends analytics events and saves statistics and achievements. Dialog results return through
 * HandleMenuWinLoseDialogResult, which routes them to going back, restarting, restoring, the next
 * level, options or replaying a tutorial. _autostartTutorial carries a requested tutorial across
 * the level reload done by RestartTutorial, and unlocked achievements are queued and shown at most
 * three at a time, counted down by OnUpdate.
 */
using DominoRun.Analytics;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.GameObjects;
using DominoRun.Gui;
using DominoRun.Storages;
using DominoRun.Tutorials;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Data;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Storage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using UnityEngine;
using DominoRun.Achievements;
using Noesis;

namespace DominoRun.Gui.Game {

    /// <summary>
    /// Interaction logic for GameView.xaml
    /// </summary>
    [UserControlSource("Assets/[Gui]/Game/GameView.xaml")]
    public class GameView : BaseGameViewModel, IGameViewModel, IGameViewModel2 {

        /// <summary>
        /// Raised only by RaiseTutorialVisibilityChanged, which passes its argument through
        /// unchanged.
        /// </summary>
        public event Action<bool> TutorialVisibilityChanged;

        /// <summary>
        /// Upper bound on banners in RecentAchievements at once; further unlocks wait in
        /// _queuedAchievements until a slot frees.
        /// </summary>
        public const int MaxRecentAchievements = 3;
        /// <summary>
        /// Banner lifetime in milliseconds; UpdateRecentAchievements subtracts deltaTime*1000 per
        /// update, so with a 0.016 s frame it removes 16 per call and a banner lasts 313 updates.
        /// </summary>
        public const int RecentAchievementDuration = 5000;

        /// <summary>
        /// Receives every display control in OnDisplayUserControlAdded; it is looked up by name in
        /// OnBeginPostInit, so it is null before that runs.
        /// </summary>
        Panel _mainGrid;

        /// <summary>
        /// Set by RestartTutorial just before it reloads the level; TutorialManager_TutorialsLoaded
        /// matches it by ID against the reloaded tutorials and then clears it.
        /// </summary>
        TutorialData _autostartTutorial = null;

        /// <summary>
        /// First-in, first-out queue of unlocked achievements waiting for a free banner slot;
        /// created in OnBeginPostInit.
        /// </summary>
        List<AchievementContainer> _queuedAchievements;

        #region Constructor
        public GameView() 
		{
        }
        #endregion

        #region Properties
        public override string Key { 
			get { return ViewNames.PlayGame; }
		}

        protected override GameFieldType GameFieldType {
            get { return GameFieldType.Game; }
        }
        
        public ICommand OpenOptionsCommand { get; private set; }
		 
		public ICommand OpenHelpCommand { get; private set; }
		
		public ICommand ShowTutorialDialogCommand { get; private set; }
		
		public HelpOverlayManager HelpOverlayManager { get; private set; } 

		bool _isMenuOpen;
		public bool IsMenuOpen {
			get {
				return _isMenuOpen;
			}
			set {
				if(value != _isMenuOpen) {
					_isMenuOpen = value;
					NotifyPropertyChanged("IsMenuOpen");
				}
			}
		}   
		
        public ObservableCollection<AchievementContainer> RecentAchievements { get; private set; }
        
        bool _isAchievementVisible;
		public bool IsAchievementVisible {
			get {
				return _isAchievementVisible;
			}
			set {
				if (value != _isAchievementVisible) {
					_isAchievementVisible = value;
					NotifyPropertyChanged("IsAchievementVisible");
				}
			}
		}
		        
        LevelData _nextLevel;
        public LevelData NextLevel {
			get {
				return _nextLevel;
			}
			set {
                if (value != _nextLevel) {
					_nextLevel = value;
					NotifyPropertyChanged("NextLevel");

                    // Keeps the availability flag in step with NextLevel; because of the guard
                    // above, it is only recomputed when NextLevel actually changes.
                    IsNextLevelAvailable = (value != null);
                }
			}
		}

        bool _isNextLevelAvailable;
        public bool IsNextLevelAvailable {
            get {
                return _isNextLevelAvailable;
            }
            set {
                if (value != _isNextLevelAvailable) {
                    _isNextLevelAvailable = value;
                    NotifyPropertyChanged("IsNextLevelAvailable");
                }
            }
        }

        /// <summary>
        /// Counts RestartLevel calls since the screen was entered or the next level was loaded;
        /// sent with the finish analytics and used by GoBack to decide whether leaving counts as an
        /// unfinished attempt.
        /// </summary>
        int _numberOfRestarts;
        public int NumberOfRestarts {
            get {
                return _numberOfRestarts;
            }
            set {
                if (value != _numberOfRestarts) {
                    _numberOfRestarts = value;
                    NotifyPropertyChanged("NumberOfRestarts");
                }
            }
        }

        /// <summary>
        /// Counts RestoreLevel calls with the same reset points and uses as NumberOfRestarts.
        /// </summary>
        int _numberOfRestores;
        public int NumberOfRestores {
            get {
                return _numberOfRestores;
            }
            set {
                if (value != _numberOfRestores) {
                    _numberOfRestores = value;
                    NotifyPropertyChanged("NumberOfRestores");
                }
            }
        }

        /// <summary>
        /// Created in OnBeginPostInit and registered there as a ServiceManager singleton, so it is
        /// null before post-init.
        /// </summary>
        public TutorialManager TutorialManager { get; private set; }

        bool _isShowTutorialDialogButtonVisible;
        public bool IsShowTutorialDialogButtonVisible {
            get {
                return _isShowTutorialDialogButtonVisible;
            }
            set {
                if (value != _isShowTutorialDialogButtonVisible) {
                    _isShowTutorialDialogButtonVisible = value;
                    NotifyPropertyChanged("IsShowTutorialDialogButtonVisible");
                }
            }
        }

        bool _showFastForwardButton;
        public bool ShowFastForwardButton {
            get {
                return _showFastForwardButton;
            }
            set {
                if (value != _showFastForwardButton) {
                    _showFastForwardButton = value;
                    NotifyPropertyChanged("ShowFastForwardButton");
                }
            }
        }

        bool _isFastForwardActive;
        public bool IsFastForwardActive {
            get {
                return _isFastForwardActive;
            }
            set {
                if (value != _isFastForwardActive) {
                    _isFastForwardActive = value;
                    NotifyPropertyChanged("IsFastForwardActive");

                    // The game field is told only on a real change; OnLevelLoaded and
                    // OnLevelFinished both set this to false, so fast forward is off after each
                    // load and finish.
                    GameField.EnableFastForward(value);
                }
            }
        }

        bool _showAimMovesTime;
        public bool ShowAimMovesTime {
            get {
                return _showAimMovesTime;
            }
            set {
                if (value != _showAimMovesTime) {
                    _showAimMovesTime = value;
                    NotifyPropertyChanged("ShowAimMovesTime");
                }
            }
        }
        #endregion

        #region Public methodss

        #region Overridden methods

        /// <summary>
        /// The counters and NextLevel are reset before LoadLevel so the won and lost hooks that
        /// follow start from zero for this visit.
        /// </summary>
        public override void OnNavigatingTo(NavigationContext navigationContext) {
            base.OnNavigatingTo(navigationContext);

            AchievementsService.ActivateAchievementObserver(AchievementObserverNames.WorldComplete);
            // Paired with the unsubscription in OnNavigatingFrom, so the handler is attached only
            // while the screen is shown and repeated visits don't stack handlers.
            AchievementsService.AchievementUnlocked += AchievementsService_AchievementUnlocked;

            IsShowTutorialDialogButtonVisible = false;

            NumberOfRestarts = NumberOfRestores = 0;
            NextLevel = null;
            
            LoadLevel();
        }

        /// <summary>
        /// Undoes the subscriptions made in OnNavigatingTo, clears highlights and tutorial state,
        /// then persists statistics and achievements.
        /// </summary>
        public override void OnNavigatingFrom(NavigationContext navigationContext) {
            base.OnNavigatingFrom(navigationContext);

            AchievementsService.DeactivateAchievementObserver(AchievementObserverNames.WorldComplete);
            AchievementsService.AchievementUnlocked -= AchievementsService_AchievementUnlocked;

            HighlightManager.Clear();

            TutorialManager.CleanUp();
            StatisticsService.Save();
            AchievementsService.Save();
        }

        public override void OnUpdate(float deltaTime) {
            base.OnUpdate(deltaTime);

            UpdateRecentAchievements(deltaTime);
        }

        /// <summary>
        /// Leaving sends an unfinished-level event when the level was lost, or when it was neither
        /// won nor lost but restarted or restored at least once; e.g. leaving after one restart
        /// without a win sends completed=false. Downloaded user levels and standard, free or paid
        /// worlds use different events, and other worlds send none.
        /// </summary>
        public override void GoBack() {
            if (GameField.Logic.IsLose ||
                (!GameField.Logic.IsWin && (NumberOfRestarts > 0 || NumberOfRestores > 0))) {
                if (World.IsDownloadedUserContent()) {
                    SendTrackUserLevelFinished(false);
                }
                else if (World.IsStandardOrFreeOrPaid()) {
                    SendTrackLevelFinished(false);
                }
            }

            base.GoBack();
        }

        public void RestartLevel() {
            Debug.Log("Restart Level");
            // The attempt's time is scaled by 1000 and truncated to a long before the timer is
            // reset, e.g. 12.5 adds 12500 to PlayTime.
            StatisticsService.IncreaseValue(StatisticType.PlayTime, (long)(GameField.Timer.CurrentTime*1000));
            GameField.Timer.Restart();
            StatisticsService.IncreaseValue(StatisticType.LevelsRestarted);
            ++NumberOfRestarts;

            HighlightManager.Clear();
            GameField.Manager.RestoreLevelStartState();
        }

        /// <summary>
        /// Unlike RestartLevel, this records no play time and leaves the timer running; it only
        /// returns the field to its last saved state.
        /// </summary>
        public void RestoreLevel() {
            Debug.Log("Restore Level");
            StatisticsService.IncreaseValue(StatisticType.LevelsRestored);
            ++NumberOfRestores;

            GameField.Manager.RestoreLastSavedState();
        }

        /// <summary>
        /// Does nothing without an unlocked next level; otherwise it resets the counters, makes the
        /// next level current in GameConfig, loads it in the current world and clears NextLevel, so
        /// a second call returns early.
        /// </summary>
        public void LoadNextLevel() {
            Debug.Log("Load Next Level? " + ((NextLevel != null) ? "Yes" : "No"));
            if (NextLevel == null) {
                return;
            }

            NumberOfRestarts = NumberOfRestores = 0;

            GameConfig.Instance.CurrentLevel = NextLevel;
            LoadLevel(NextLevel, GameConfig.Instance.CurrentWorld);

            NextLevel = null;
        }

        public void StartTutorial(Tutorial tutorial) {
            if (tutorial == null) {
                throw new ArgumentNullException("tutorial");
            }

            TutorialManager.Activate(tutorial);
        }

        /// <summary>
        /// Replays the level's regular tutorial, if one exists, by reloading the level with it
        /// queued for autostart.
        /// </summary>
        public void RestartTutorial() {
            if (TutorialManager.IsTutorialAvailable) {
                RestartTutorial(TutorialManager.Tutorial);
            }
        }

        /// <summary>
        /// Same as RestartTutorial, but for the level solution tutorial.
        /// </summary>
        public void RestartLevelSolution() {
            if (TutorialManager.IsLevelSolutionAvailable) {
                RestartTutorial(TutorialManager.LevelSolution);
            }
        }

        /// <summary>
        /// Cancels the running tutorial, remembers the requested tutorial's data and reloads the
        /// level; the start itself happens later in TutorialManager_TutorialsLoaded, which matches
        /// the remembered data by ID.
        /// </summary>
        public void RestartTutorial(Tutorial tutorial) {
            if (tutorial == null) {
                throw new ArgumentNullException("tutorial");
            }

            TutorialManager.CancelActiveTutorial();

            _autostartTutorial = tutorial.TutorialData;

            LoadLevel();
        }

        public void RaiseTutorialVisibilityChanged(bool isVisible) {
            Debug.Log("RaiseTutorialVisibilityChanged: " + isVisible);
            if (TutorialVisibilityChanged != null) {
                TutorialVisibilityChanged(isVisible);
            }
        }

        /// <summary>
        /// Hides the reopen button while the dialog is open; HandleTutorialDialogResult decides
        /// afterwards whether it comes back.
        /// </summary>
        public void ShowTutorialText(string tutorialText) {
            Debug.Log("ShowHint: " + tutorialText);
            IsShowTutorialDialogButtonVisible = false;

            GuiDisplayService.ShowModal(ViewNames.TutorialDialog, tutorialText, HandleTutorialDialogResult);
        }
        #endregion

        #region Overriden base handlers
        /// <summary>
        /// Builds the collections, commands and tutorial manager that the handlers, commands and
        /// OnUpdate use, so they rely on this having run.
        /// </summary>
        protected override void OnBeginPostInit() {
            base.OnBeginPostInit ();

            // The 'as' cast yields null if MainGrid isn't a Panel; OnDisplayUserControlAdded adds
            // children to it without a check.
            _mainGrid = FindName("MainGrid") as Panel;

            _queuedAchievements = new List<AchievementContainer>();
            RecentAchievements = new ObservableCollection<AchievementContainer>();

			ShowTutorialDialogCommand = new RelayCommand(OnShowTutorialDialogCommand, OnCanShowTutorialDialogCommand);
			OpenOptionsCommand = new RelayCommand(OnOpenOptionsCommand);
			OpenHelpCommand = new RelayCommand(OnOpenHelpCommand);

			HelpOverlayManager = new HelpOverlayManager();

            TutorialManager = new TutorialManager(GameField, this);
            // These handlers are attached once for the view's lifetime, not per navigation like
            // the achievement handler.
            TutorialManager.TutorialsLoaded += TutorialManager_TutorialsLoaded;
            TutorialManager.TutorialCompleted += TutorialManager_TutorialCompleted;
            TutorialManager.TutorialCancelled += TutorialManager_TutorialCancelled;
            ServiceManager.Instance.RegisterInstanceAsSingleton<TutorialManager>(TutorialManager);

            // register observers
            AchievementsService.RegisterAchievementObserver(new WorldCompleteAchievementObserver(GameField));
        }

        protected override void OnEndPostInit ()
        {
		    base.OnEndPostInit ();

            AddDisplayEntry(new TutorialDialogView());
            AddDisplayEntry(new LostDialogView());
            AddDisplayEntry(new WinDialogView());
            AddDisplayEntry(new MenuDialogView());
		}

        /// <summary>
        /// Every display control is placed in MainGrid; only game dialogs also receive a
        /// back-reference to this view, which they need to act on it.
        /// </summary>
        protected override void OnDisplayUserControlAdded(DisplayUserControl displayUserControl) {
            _mainGrid.Children.Add(displayUserControl);

            BaseGameDialogViewModel baseGameDialog = displayUserControl as BaseGameDialogViewModel;
            if(baseGameDialog != null) {
                baseGameDialog.GameViewModel = this;
            }
        }
        #endregion

        protected override void UpdateSettingsFromOptions() {
            base.UpdateSettingsFromOptions();

            ShowFastForwardButton = GameSettings.Instance.ShowFastForwardButton;
            ShowAimMovesTime = GameSettings.Instance.ShowAimMovesTime;
        }

		#region Level handling
		/// <summary>
		/// Any open modal is closed first so the win dialog replaces it. After that, play time is
		/// recorded and a completed analytics event is sent. The level's results are stored, world
		/// medals and score are recomputed, the rate counter is lowered and the next level and
		/// world are unlocked.
		/// </summary>
		protected override void OnLevelWon() {
            base.OnLevelWon();

            // close life dialog if it is open
            if (GuiDisplayService.IsModalDisplayEntryVisible) {
                GuiDisplayService.ModalDisplayEntry.Close();
            }

            GuiDisplayService.ShowModal(ViewNames.GameWonDialog, HandleMenuWinLoseDialogResult);

            // update play time statistics
            StatisticsService.IncreaseValue(StatisticType.PlayTime, (long)(GameField.Timer.CurrentTime * 1000));

            if (World.IsDownloadedUserContent()) {
                SendTrackUserLevelFinished(true);
            }
            else if (World.IsStandardOrFreeOrPaid()) {
                SendTrackLevelFinished(true);
            }

		    UpdateLevelDataAfterWin ();
			UpdateWorldMedalsAndScore ();

            // update rate game display
		    var gameData = UnityStorageSingleton<GameData>.Instance;
		    // Lowered by one per win but never below zero, e.g. 2 becomes 1 and 0 stays 0.
		    if (gameData.AppRated > 0) {
		        gameData.AppRated--;
		    }

            CheckForNextLevel();
        }

		/// <summary>
		/// Replaces any open modal with the lost dialog like a win does, but only the lost counter
		/// is stored here; no play time or analytics is recorded, and GoBack sends the unfinished
		/// event when the player leaves.
		/// </summary>
		protected override void OnLevelLost() {
            base.OnLevelLost();
            
            // close life dialog if it is open
            if(GuiDisplayService.IsModalDisplayEntryVisible) {
                GuiDisplayService.ModalDisplayEntry.Close();
            }
            
            GuiDisplayService.ShowModal(ViewNames.GameLostDialog, HandleMenuWinLoseDialogResult);

            UpdateLevelDataAfterLose();
		}

        /// <summary>
        /// Switches fast forward off and persists statistics and achievements whenever the base
        /// reports the level finished.
        /// </summary>
        protected override void OnLevelFinished() {
            base.OnLevelFinished();

            IsFastForwardActive = false;

            StatisticsService.Save();
            AchievementsService.Save();
        }

        /// <summary>
        /// Each load, including reloads from RestartTutorial and next-level loads, switches fast
        /// forward off, records the last played world and level, loads the level's tutorials and
        /// restarts the timer.
        /// </summary>
        protected override void OnLevelLoaded() {
            base.OnLevelLoaded();

            IsFastForwardActive = false;

            UpdateLastPlayedWorldAndLevel();

            TutorialManager.Load(Level);

            GameField.Timer.Restart();
        }

        /// <summary>
        /// Copies the score's Best* values rather than this attempt's values, then counts the win,
        /// marks the level unlocked and stores it.
        /// </summary>
        void UpdateLevelDataAfterWin() {
            Level.BestTime = GameField.Score.BestTime;
            Level.BestMoves = GameField.Score.BestMoves;
            Level.Score = GameField.Score.BestScore;
            Level.Medal = (int)GameField.Score.BestMedal;
            Level.WinCount++;
            Level.IsUnlocked = true;

            LevelDataProvider.AddOrUpdate(Level);
        }

        /// <summary>
        /// Only standard, free or paid worlds have a next level; any other world clears NextLevel
        /// and unlocks nothing.
        /// </summary>
        void CheckForNextLevel() {
            if(!World.IsStandardOrFreeOrPaid()) {
                NextLevel = null;
                return;
            }

            NextLevel = LevelDataProvider.UnlockNextLevel(Level);
            Debug.Log("Next level available? " + ((NextLevel != null) ? "Yes" : "No"));

            // if the current level was the last level in the world
            // or we don't have a next level in the world,
            // then we have finished the world by unlocking the next world if there is one left
            if (Level.OrderID == 25 || NextLevel == null) {
                WorldDataProvider.UnlockNextWorld(GameConfig.Instance.CurrentWorld);
            }
        }

        /// <summary>
        /// Recomputes the world's totals and submits to the platform leaderboard only when the
        /// score rose, a leaderboard ID exists and the player is connected; e.g. 40 to 55 submits
        /// 55, while 55 to 55 submits nothing.
        /// </summary>
        void UpdateWorldMedalsAndScore() {
            WorldData world = GameConfig.Instance.CurrentWorld;

            var previousScore = world.Score;
            WorldDataProvider.UpdateWorldMedalsAndScore(world);

            Debug.Log("OWS: " + previousScore + ", NWS: " + world.Score);
            if (world.Score > previousScore) {
                Debug.Log("Submitting new world score");
                // submit new world score to leaderboard ...
                if (!String.IsNullOrEmpty(world.GetPlatformLeaderboardID()) && 
                    GamePlatformAdapter.IsPlayerConnected) {
                    GamePlatformAdapter.Leaderboards.SubmitScore(world.GetPlatformLeaderboardID(), world.Score);
                }
            }

            // Writes the updated world back into GameConfig as the current world.
            GameConfig.Instance.CurrentWorld = world;
        }

        void UpdateLevelDataAfterLose() {
            Level.LostCount++;
            LevelDataProvider.AddOrUpdate(Level);
        }

        /// <summary>
        /// Only standard, free or paid worlds are saved as last played; for other worlds the saved
        /// IDs stay unchanged.
        /// </summary>
        void UpdateLastPlayedWorldAndLevel() {
            if (World.IsStandardOrFreeOrPaid()) {
                UnityStorageSingleton<GameData>.Instance.LastPlayedWorld = World.ID;
                UnityStorageSingleton<GameData>.Instance.LastPlayedLevel = Level.ID;
            }
        }
        #endregion

        #region Achievements
        /// <summary>
        /// Queues the unlock and refreshes with zero elapsed time, so it shows at once if a slot is
        /// free without shortening running banners.
        /// </summary>
        void AchievementsService_AchievementUnlocked(Achievement achievement) {
            _queuedAchievements.Add(new AchievementContainer(Localization, "AchievementType." + achievement.GetAchievementType(), achievement));
            UpdateRecentAchievements(0);
        }

        /// <summary>
        /// Counts every banner down by the elapsed milliseconds, drops those at or below zero, then
        /// fills free slots from the front of the queue with a fresh duration. For example, with
        /// three banners shown and two queued, the queue waits until one expires.
        /// </summary>
        void UpdateRecentAchievements(float deltaTime) {
            foreach(var recentAchievement in RecentAchievements) {
                recentAchievement.DisplayDuration -= deltaTime*1000f;
            }

            // Expired banners are copied to a list first because the collection can't be changed
            // while it is being enumerated.
            var achievementsToRemove = RecentAchievements.Where(a => a.DisplayDuration <= 0f).ToList();
            RecentAchievements.RemoveRange(achievementsToRemove);

            while (RecentAchievements.Count < MaxRecentAchievements) {
                if (_queuedAchievements.Count == 0) {
                    break;
                }

                AchievementContainer recentAchievement = _queuedAchievements.FirstOrDefault();
                _queuedAchievements.RemoveAt(0);

                recentAchievement.DisplayDuration = RecentAchievementDuration;
                RecentAchievements.Add(recentAchievement);
            }

            // Visibility follows the banner count after the refill, so it turns off once the last
            // banner expires and the queue is empty.
            IsAchievementVisible = RecentAchievements.Count > 0;
        }
        #endregion

        #region Statistics
        /// <summary>
        /// User levels are identified by ReferenceID; the moves, time, score, medal and both
        /// counters are taken at the moment of sending.
        /// </summary>
        private void SendTrackUserLevelFinished(bool completed) {
            UserLevelCompleted analyticsEvent = new UserLevelCompleted(
                Level.ReferenceID, 
                GameField.Logic.CurrentMoves,
                GameField.Timer.CurrentTime,
                GameField.Score.Score,
                GameField.Score.Medal,
                NumberOfRestarts,
                NumberOfRestores,
                completed);

            SendAnalyticsEvent(analyticsEvent);
        }

        /// <summary>
        /// Standard levels are identified by world ID and OrderID, with the same per-attempt values
        /// as the user-level event.
        /// </summary>
        private void SendTrackLevelFinished(bool completed) {
            LevelCompleted analyticsEvent = new LevelCompleted(
                World.ID,
                Level.OrderID,
                GameField.Logic.CurrentMoves,
                GameField.Timer.CurrentTime,
                GameField.Score.Score,
                GameField.Score.Medal,
                NumberOfRestarts,
                NumberOfRestores,
                completed);

            SendAnalyticsEvent(analyticsEvent);
        }
        #endregion

        #region Tutorials
        /// <summary>
        /// OK keeps the reopen button only while a tutorial is active; Cancel on an active tutorial
        /// stops it, clears its block restrictions and highlights and resumes the game.
        /// </summary>
        void HandleTutorialDialogResult(DialogResult dialogResult) {
            IsShowTutorialDialogButtonVisible = dialogResult == DialogResult.OK && TutorialManager.ActiveTutorial != null;
            if (dialogResult == DialogResult.Cancel && TutorialManager.ActiveTutorial != null) {
                TutorialManager.CancelActiveTutorial();
                GameField.Blocks.ClearAllRestrictions();
                GameField.Highlighting.Reset();
                HighlightManager.Clear();
                GameField.ResumeGame();
            }
        }

        /// <summary>
        /// Shared by the menu, win and lost dialogs. A result with no mapped action leaves the
        /// screen only if the level is finished, so closing the menu mid-level returns to play.
        /// </summary>
        void HandleMenuWinLoseDialogResult(DialogResult dialogResult) {
            if(dialogResult == DialogResult.Custom1) { //Back to world select
                GoBack();
            }
            else if(dialogResult == DialogResult.Custom2) { //Restart level
                RestartLevel();
            }
            else if(dialogResult == DialogResult.Custom3) { //Restore level
                RestoreLevel();
            }
            else if(dialogResult == DialogResult.Custom4) { //Next level
                LoadNextLevel();
            }
            else if(dialogResult == DialogResult.Custom6) { //Options
                GuiDisplayService.ShowModal(ViewNames.Options, HandleOptionsDialogResult);
            }
            else if(dialogResult == DialogResult.Custom8) { //Replay tutorial
                RestartTutorial();
            }
            else if(dialogResult == DialogResult.Custom9) { //Restart level solution
                RestartLevelSolution();
            }
            else if(GameField.Logic.IsFinished) {
                GoBack();
            }
        }

        /// <summary>
        /// Any result, including cancel, re-reads the fast-forward and aim-time settings.
        /// </summary>
        void HandleOptionsDialogResult(DialogResult dialogResult) {
            UpdateSettingsFromOptions();
        }

        /// <summary>
        /// An uncompleted regular tutorial starts first; otherwise a pending autostart request is
        /// matched by ID against the regular tutorial, then the level solution. When that branch
        /// runs, the request is cleared even if neither matches.
        /// </summary>
        void TutorialManager_TutorialsLoaded(object sender, TutorialsLoadedEventArgs e) {
            TutorialManager tutorialManager = sender as TutorialManager;
            if (tutorialManager == null) {
                return;
            }

            if (tutorialManager.Tutorial != null && !tutorialManager.Tutorial.WasCompleted) {
                StartTutorial(tutorialManager.Tutorial);
            }
            // check if we have an autostart tutorial, otherwise this step was already completed
            else if (_autostartTutorial != null) {
                // check if autostart tutorial is the normal level tutorial
                if (tutorialManager.Tutorial != null && _autostartTutorial.ID == tutorialManager.Tutorial.TutorialData.ID) {
                    StartTutorial(tutorialManager.Tutorial);
                }
                // check if autostart tutorial is the level solution tutorial
                else if (tutorialManager.LevelSolution != null && _autostartTutorial.ID == tutorialManager.LevelSolution.TutorialData.ID) {
                    StartTutorial(tutorialManager.LevelSolution);
                }

                // reset autostart tutorial state
                _autostartTutorial = null;
            }
        }

        /// <summary>
        /// Completion and cancellation send the same event type; the final argument tells them
        /// apart.
        /// </summary>
        void TutorialManager_TutorialCompleted(object sender, TutorialEventArgs e) {
            IsShowTutorialDialogButtonVisible = false;

            TutorialCompleted analyticsEvent = new TutorialCompleted(GameConfig.Instance.CurrentWorld.ID,
                GameConfig.Instance.CurrentLevel.ID, e.Tutorial, true);

            SendAnalyticsEvent(analyticsEvent);
        }

        void TutorialManager_TutorialCancelled(object sender, TutorialEventArgs e) {
            TutorialCompleted analyticsEvent = new TutorialCompleted(GameConfig.Instance.CurrentWorld.ID,
                GameConfig.Instance.CurrentLevel.ID, e.Tutorial, false);

            SendAnalyticsEvent(analyticsEvent);
        }

        #endregion

        #region Commands
        /// <summary>
        /// Back opens the in-game menu rather than leaving; the menu's result decides through
        /// HandleMenuWinLoseDialogResult.
        /// </summary>
        protected override void OnGoBackCommand(object obj) {
            IsMenuOpen = false;
            GuiDisplayService.ShowModal(ViewNames.GameMenuDialog, HandleMenuWinLoseDialogResult);
        }

        void OnOpenOptionsCommand(object obj) {
            IsMenuOpen = false;
            GuiDisplayService.ShowModal(ViewNames.Options, HandleOptionsDialogResult);
        }

        void OnOpenHelpCommand(object obj) {
            IsMenuOpen = false;
            GuiDisplayService.ShowModal(ViewNames.Help);
        }

        void OnShowTutorialDialogCommand(object obj) {
            IsMenuOpen = false;
            IsShowTutorialDialogButtonVisible = false;
            GuiDisplayService.ShowModal(ViewNames.TutorialDialog, HandleTutorialDialogResult);
        }
        
        /// <summary>
        /// Enables the tutorial dialog command only while a tutorial is active.
        /// </summary>
        bool OnCanShowTutorialDialogCommand(object obj) {
            return TutorialManager.ActiveTutorial != null;
        }
        #endregion
		#endregion
    }
}
