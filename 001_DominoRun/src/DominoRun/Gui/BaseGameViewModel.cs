/*
 * Shared base for the game screens, driving one level on a GameField. OnBeginPostInit must run
 * first: it resolves the services and builds the GameField, DisplayedGameInfo and HighlightManager
 * that every other member uses. Navigating to the screen applies settings, subscribes to field
 * events, starts touch and camera input and loads the current level's parallax theme; navigating
 * away undoes this and clears the field. LoadLevel passes a level through DisplayedGameInfo,
 * LevelContentManager and the field manager. A win ends the level at once, while a loss is
 * reported from OnUpdate after a delay chosen by its lose causes.
 */
using DominoRun.Analytics;
using DominoRun.Core;
using Noesis;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Storage;
using Taldaza.Unity.Data;
using System;
using System.Collections.ObjectModel;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using DominoRun.GameObjects;
using DominoRun.Gui.Dialogs;
using DominoRun.Gui.Game;
using DominoRun.Storages;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Controls;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Gui.Noesis.Services.NavigationService;
using Taldaza.Unity.Services;
using Taldaza.Unity.Services.Achievements;
using Taldaza.Unity.Services.Analytics;
using Taldaza.Unity.Services.Statistics;
using System.Linq;
using UnityEngine;
using Taldaza.Unity.GamePlatformAdapter;

namespace DominoRun.Gui
{
    public abstract class BaseGameViewModel : NavigationUserControl
    {
        #region Fields

        /// <summary>
        /// Seconds since LevelLost fired. The handler sets it to 0, OnUpdate advances it, and
        /// OnUpdate sets it to -1 once the loss is reported. Because every lose delay is at least
        /// 0, the -1 value stops both counting and reporting, so the loss is handled once.
        /// </summary>
        private float _timeSinceLost;

        private bool _showObjectTooltip;
        private bool _showObjectDescriptionTooltip;

        private string _objectTooltip;
        private string _objectDescriptionTooltip;

        #endregion

        #region Properties

        public Canvas Canvas { get; private set; }
        public GameField GameField { get; private set; }
        public DisplayedGameInfo GameInfo { get; private set; }
        public HighlightManager HighlightManager { get; private set; }
        public ObservableCollection<string> LoseCauseTexts { get; private set; }

        /// <summary>
        /// Like the other three tooltip properties, it raises change notification only when the
        /// value actually differs.
        /// </summary>
        public bool ShowObjectTooltip
        {
            get { return _showObjectTooltip; }
            set
            {
                if (value != _showObjectTooltip)
                {
                    _showObjectTooltip = value;
                    NotifyPropertyChanged("ShowObjectTooltip");
                }
            }
        }

        public bool ShowObjectDescriptionTooltip
        {
            get { return _showObjectDescriptionTooltip; }
            set
            {
                if (value != _showObjectDescriptionTooltip)
                {
                    _showObjectDescriptionTooltip = value;
                    NotifyPropertyChanged("ShowObjectDescriptionTooltip");
                }
            }
        }

        public string ObjectTooltip
        {
            get { return _objectTooltip; }
            set
            {
                if (value != _objectTooltip)
                {
                    _objectTooltip = value;
                    NotifyPropertyChanged("ObjectTooltip");
                }
            }
        }

        public string ObjectDescriptionTooltip
        {
            get { return _objectDescriptionTooltip; }
            set
            {
                if (value != _objectDescriptionTooltip)
                {
                    _objectDescriptionTooltip = value;
                    NotifyPropertyChanged("ObjectDescriptionTooltip");
                }
            }
        }

        #endregion

        #region INavigationUserControl

        public override void OnNavigatingTo(NavigationContext navigationContext)
        {
            base.OnNavigatingTo(navigationContext);

            // Settings are applied before subscribing, so the tooltip flags are current before any
            // touch event can arrive.
            UpdateSettingsFromOptions();
            SubscribeToEvents();
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // Closes the DarkenScreen overlay, the same one GoBack shows, before input is started.
            GuiDisplayService.Close(DisplayControlViewNames.DarkenScreen);
            this.GameField.Interaction.Start();
            this.GameField.CameraInteraction.Start();

            Singleton<ParallaxThemeManager>.Instance.EndGuiMode();
            // Reads GameConfig.CurrentLevel without a null check, so a level must be set before
            // this screen is shown.
            Singleton<ParallaxThemeManager>.Instance.LoadTheme(Singleton<GameConfig>.Instance.CurrentLevel.ThemeID);
        }

        public override void OnNavigatingFrom(NavigationContext navigationContext)
        {
            base.OnNavigatingFrom(navigationContext);

            // The order matters: the game is resumed, then handlers are removed and input is
            // stopped before Clear and Reset, so nothing here reacts to the teardown.
            this.GameField.ResumeGame();
            UnsubscribeFromEvents();
            this.GameField.Interaction.Stop();
            this.GameField.CameraInteraction.Stop();
            this.GameField.Clear();
            this.GameField.CameraInteraction.Reset();
        }

        public override void GoBack()
        {
            //Darken the screen, wait 0.3 seconds, then go back with a 0.25s transition
            GuiDisplayService.ShowModal(DisplayControlViewNames.DarkenScreen);
            // Navigation runs from a coroutine, so GoBack returns before the screen is left.
            SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine(Coroutines.WaitThenExecute(0.3f, () =>
            {
                GuiNavigationService.GoBack(0.25f);
            }));
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Uses the world and level stored in GameConfig and does nothing when either is null.
        /// </summary>
        public virtual void LoadLevel()
        {
            if (Singleton<GameConfig>.Instance.CurrentWorld != null && Singleton<GameConfig>.Instance.CurrentLevel != null)
            {
                LoadLevel(Singleton<GameConfig>.Instance.CurrentLevel, Singleton<GameConfig>.Instance.CurrentWorld);
            }
        }

        /// <summary>
        /// Only level is required; world may be null and is passed on as is. The highlights and the
        /// field are cleared before the manager loads the new content. OnLevelLoaded is reached
        /// only through the LevelLoaded event, which is hooked only while the screen is subscribed.
        /// </summary>
        public void LoadLevel(LevelData level, WorldData world)
        {
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }

            this.GameInfo.Load(level, world);
            this.World = world;
            this.Level = level;
            this.LevelContent = this.LevelContentManager.Load(level);
            this.HighlightManager.Clear();
            this.GameField.Clear();
            this.GameField.Manager.LoadLevel(LevelContent);
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            this.GameField.Update(deltaTime);
            this.HighlightManager.Update(deltaTime);

            // Worked example: with BlockDestroyed set the delay is 1.5 s. At about 0.016 s per
            // frame, roughly 94 frames pass after LevelLost before OnLevelLost and OnLevelFinished
            // run. With a delay of 0 they run on the first update after the event.
            if (this.GameField.Logic.IsLose)
            {
                if (_timeSinceLost >= DetermineLoseDelay())
                {
                    _timeSinceLost = -1f;
                    OnLevelLost();
                    OnLevelFinished();
                }
                else if (_timeSinceLost >= 0f)
                {
                    _timeSinceLost += deltaTime;
                }
            }

        }

        /// <summary>
        /// Forwards to the resolved analytics service and returns its result unchanged.
        /// </summary>
        public bool SendAnalyticsEvent(IAnalyticsEvent analyticsEvent)
        {
            return this.AnalyticsService.Send(analyticsEvent);
        }

        #endregion

        #region GUI GameField Related

        /// <summary>
        /// Rebuilt from scratch, so texts from an earlier loss never remain. Several causes can be
        /// set at once, and each adds one localized line in this fixed order.
        /// </summary>
        protected void UpdateLoseCauseTexts()
        {
            LoseCauseTexts.Clear();

            if (this.GameField.Logic.LevelStatus.IsSet(LoseCauses.BlockDestroyed))
            {
                LoseCauseTexts.Add(Localization.LocalizeEnum(LoseCauses.BlockDestroyed));
            }
            if (this.GameField.Logic.LevelStatus.IsSet(LoseCauses.BlockLostInSpace))
            {
                LoseCauseTexts.Add(Localization.LocalizeEnum(LoseCauses.BlockLostInSpace));
            }
            if (this.GameField.Logic.LevelStatus.IsSet(LoseCauses.FinisherWasNotLast))
            {
                LoseCauseTexts.Add(Localization.LocalizeEnum(LoseCauses.FinisherWasNotLast));
            }
            if (this.GameField.Logic.LevelStatus.IsSet(LoseCauses.FinisherMustFallFlat))
            {
                LoseCauseTexts.Add(Localization.LocalizeEnum(LoseCauses.FinisherMustFallFlat));
            }
            if (this.GameField.Logic.LevelStatus.IsSet(LoseCauses.NotAllStonesResting))
            {
                LoseCauseTexts.Add(Localization.LocalizeEnum(LoseCauses.NotAllStonesResting));
            }
        }

        /// <summary>
        /// Read in OnBeginPostInit to construct the GameField, so an override must not depend on
        /// state that is set up later.
        /// </summary>
        protected abstract GameFieldType GameFieldType { get; }

        #endregion

        #region Displayed Game Information

        protected WorldData World { get; set; }
        protected LevelData Level { get; set; }

        #endregion

        #region View Model

        /// <summary>
        /// Use <see cref="UpdateSettingsFromOptions"/> in sub classes to update settings from <see cref="GameSettings"/>.
        /// </summary>
        protected virtual void UpdateSettingsFromOptions()
        {
            // Only the extended-tooltip setting is copied here. The basic ShowTooltips setting is
            // read again on every ShowTooltip call.
            this.ShowObjectDescriptionTooltip = UnityStorageSingleton<GameSettings>.Instance.ShowExtendedTooltips;
        }

        /// <summary>
        /// When tooltips are disabled, the text still gets updated by the touch handler, but the
        /// flag stays as it is.
        /// </summary>
        protected void ShowTooltip()
        {
            if (UnityStorageSingleton<GameSettings>.Instance.ShowTooltips)
            {
                this.ShowObjectTooltip = true;
            }
        }

        protected void HideTooltip()
        {
            this.ShowObjectTooltip = false;
        }

        #endregion

        #region Subscriptions

        protected virtual void SubscribeToEvents()
        {
            // GameField exists only after OnBeginPostInit. Keep this list exactly matched with
            // UnsubscribeFromEvents so that handlers are never added twice or left attached.
            if (this.GameField != null)
            {
                this.GameField.Manager.LevelLoaded += GameFieldManager_LevelLoaded;
                this.GameField.Logic.LevelWon += GameFieldLogic_LevelWon;
                this.GameField.Logic.LevelLost += GameFieldLogic_LevelLost;
                this.GameField.Interaction.GameObjectTouched += Interaction_GameObjectTouched;
                this.GameField.Interaction.GameObjectReleased += Interaction_GameObjectReleased;
                this.GameInfo.SubscribeToEvents();
            }
        }

        protected virtual void UnsubscribeFromEvents()
        {
            if (this.GameField != null)
            {
                this.GameField.Manager.LevelLoaded -= GameFieldManager_LevelLoaded;
                this.GameField.Logic.LevelWon -= GameFieldLogic_LevelWon;
                this.GameField.Logic.LevelLost -= GameFieldLogic_LevelLost;
                this.GameField.Interaction.GameObjectTouched -= Interaction_GameObjectTouched;
                this.GameField.Interaction.GameObjectReleased -= Interaction_GameObjectReleased;
                this.GameInfo.UnsubscribeFromEvents();
            }
        }

        #endregion

        #region Event Handling

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            // The order of construction matters: Canvas is found before HighlightManager receives
            // it, and GameField is built before DisplayedGameInfo and HighlightManager, which take
            // it.
            this.Canvas = FindName("Canvas") as Canvas;
            this.WorldDataProvider = Singleton<ServiceManager>.Instance.Resolve<IWorldDataProvider>();
            this.LevelDataProvider = Singleton<ServiceManager>.Instance.Resolve<ILevelDataProvider>();
            this.StatisticsService = Singleton<ServiceManager>.Instance.Resolve<IStatisticsService>();
            this.AchievementsService = Singleton<ServiceManager>.Instance.Resolve<IAchievementsService>();
            this.AnalyticsService = Singleton<ServiceManager>.Instance.Resolve<IAnalyticsService>();
            this.GamePlatformAdapter = Singleton<ServiceManager>.Instance.Resolve<IGamePlatformAdapter>();
            this.LoseCauseTexts = new ObservableCollection<string>();
            this.LevelContentManager = new LevelContentManager();
            this.GameField = new GameField(this.GameFieldType);
            this.GameInfo = new DisplayedGameInfo(this.GameField);
            this.HighlightManager = new HighlightManager(this, this.GameField, Canvas);
        }

        protected LevelContentManager LevelContentManager { get; private set; }

        protected LevelContent LevelContent { get; set; }

        protected virtual void OnLevelLoaded()
        {

        }

        protected virtual void OnLevelFinished()
        {
        }

        protected virtual void OnLevelWon()
        {
            this.GameField.Timer.Stop();
        }

        protected virtual void OnLevelLost()
        {
            UpdateLoseCauseTexts();
        }

        /// <summary>
        /// BlockDestroyed is checked first, so it wins. For example, BlockDestroyed together with
        /// NotAllStonesResting gives 1.5, not 0.5. A loss caused only by BlockLostInSpace gets 0
        /// and is reported on the next update.
        /// </summary>
        private float DetermineLoseDelay()
        {
            if (this.GameField.Logic.LevelStatus.IsSet(LoseCauses.BlockDestroyed))
            {
                return 1.5f;
            }
            if (this.GameField.Logic.LevelStatus.IsSet(LoseCauses.FinisherWasNotLast)
                || this.GameField.Logic.LevelStatus.IsSet(LoseCauses.FinisherMustFallFlat)
                || this.GameField.Logic.LevelStatus.IsSet(LoseCauses.NotAllStonesResting))
            {
                return 0.5f;
            }

            return 0f;
        }

        private void GameFieldManager_LevelLoaded(object sender, LevelLoadedEventArgs e)
        {
            OnLevelLoaded();
        }

        private void GameFieldLogic_LevelWon(object sender, LevelWonEventArgs e)
        {
            // Unlike a loss, a win is handled as soon as the event fires.
            OnLevelWon();
            OnLevelFinished();
        }

        private void GameFieldLogic_LevelLost(object sender, LevelLostEventArgs e)
        {
            // Only starts the countdown. OnUpdate reports the loss once DetermineLoseDelay has
            // elapsed.
            _timeSinceLost = 0f;
        }

        private void Interaction_GameObjectTouched(GameObject obj)
        {
            // Block is checked before SpecialObject. The description uses the same enum key with a
            // "_Hint" suffix. An object that has neither component leaves the tooltip unchanged.
            Block block = obj.GetComponent<Block>();
            if (block != null)
            {
                this.ObjectTooltip = Localization.LocalizeEnum(block.Type);
                this.ObjectDescriptionTooltip = Localization.LocalizeEnum(block.Type, null, "_Hint");
                ShowTooltip();
                return;
            }
            SpecialObject special = obj.GetComponent<SpecialObject>();
            if (special != null)
            {
                this.ObjectTooltip = Localization.LocalizeEnum(special.Type);
                this.ObjectDescriptionTooltip = Localization.LocalizeEnum(special.Type, null, "_Hint");
                ShowTooltip();
                return;
            }
        }

        private void Interaction_GameObjectReleased(GameObject obj)
        {
            // Hides the tooltip on any release, whatever object was touched.
            HideTooltip();
        }

        #endregion

        #region Services

        protected IWorldDataProvider WorldDataProvider { get; private set; }

        protected ILevelDataProvider LevelDataProvider { get; private set; }

        protected IStatisticsService StatisticsService { get; private set; }

        protected Taldaza.Unity.Services.Achievements.IAchievementsService AchievementsService { get; private set; }

        protected IAnalyticsService AnalyticsService { get; private set; }

        protected IGamePlatformAdapter GamePlatformAdapter { get; private set; }

        #endregion
    }
}
