/*
 * Game-specific startup on top of BaseGameManager. Its overridden hooks open the DominoRun.sqlite
 * database, register data providers and services, bring the stored version up to date, choose a
 * GUI style by screen width, register languages and apply saved settings. A TypeInstantiated
 * handler on the ServiceManager catches the achievements service and the platform adapter as they
 * are created. Each unlocked achievement can then be forwarded to the platform and to analytics.
 */
using DominoRun.AccountManagement;
using DominoRun.Analytics;
using DominoRun.Content;
using DominoRun.DataProviders.Webservice;
using DominoRun.Game.Webservice;
using DominoRun.Storages;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.DataProviders;
using Taldaza.Unity.DataProviders.Orm;
using Taldaza.Unity.Game;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Controls;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Services.Achievements;
using Taldaza.Unity.Services.Analytics;
using Taldaza.Unity.Services.Audio;
using Taldaza.Unity.Services.Audio.MasterAudio;
using Taldaza.Unity.Services.DebugInfo;
using Taldaza.Unity.Services.Statistics;
using Taldaza.Unity.Storage;
using Taldaza.Updates;
using System;
using System.IO;
using UnityEngine;
using Taldaza.Unity.GamePlatformAdapter;
using Taldaza.Unity.GamePlatformAdapter.Android;


namespace DominoRun.Game
{
    public class GameManager : BaseGameManager<GameManager>
    {
        /// <summary>
        /// Set only by Instance_TypeInstantiated when an IGamePlatformAdapter is created. It stays
        /// null until then, and achievement unlocks are ignored while it is null.
        /// </summary>
        private IGamePlatformAdapter _gamePlatformAdapter;

        private IAnalyticsService _analyticsService;

        protected override void OnSetupDatabase()
        {
            base.OnSetupDatabase();

            // This file name must match the one OnApplyUpdates checks with File.Exists, which uses
            // it to tell a first run from a later one.
            OrmModule.SetupAndRegisterOrm("DominoRun.sqlite", GetPersistentDataPath());
        }

        protected override void OnRegisterDataProviders()
        {
            base.OnRegisterDataProviders();

            // The unqualified OrmModule comes from Taldaza.Unity.DataProviders.Orm. The next line
            // registers the game's own providers from DominoRun.DataProviders.Orm.
            OrmModule.RegisterDataProviders();
            DominoRun.DataProviders.Orm.OrmModule.RegisterDataProviders();
            // Registered with RegisterType, unlike the providers above, which use
            // RegisterTypeAsSingleton.
            Singleton<ServiceManager>.Instance.RegisterType<IServerDataProvider, ServerDataProvider>();

            Debug.Log("DPI: " + Screen.dpi);
        }

        protected override void OnRegisterServices()
        {
            base.OnRegisterServices();
            // The value is discarded. Instance is read only to get the AccountManager singleton in
            // place during service registration.
            var dummy = SingletonBehaviour<AccountManager>.Instance;

            AutoStringPropertiesConverter.RegisterTypeConverter<Data.Index>(new Data.IndexTypeConverter());

            RegisterService<IStatisticsService, StatisticsService>(true);
            RegisterService<IAchievementsService, AchievementsService>(true);
            RegisterService<IDebugInfoService, DebugInfoService>(true);
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<IAnalyticsService, Taldaza.Unity.Services.Analytics.Unity.UnityAnalyticsService>();
            Singleton<ServiceManager>.Instance.RegisterTypeAsSingleton<IGamePlatformAdapter, AndroidGamePlatformAdapter>();

            // The handler sees only instances created after this subscription. It must be attached
            // before the achievements service or the platform adapter is first resolved.
            Singleton<ServiceManager>.Instance.TypeInstantiated += Instance_TypeInstantiated;

            RegisterService<IAudioService, MasterAudioAudioService>();

            // Cached for GameManager_AchievementUnlocked, which uses it without a null check.
            _analyticsService = Singleton<ServiceManager>.Instance.Resolve<IAnalyticsService>();
        }

        /// <summary>
        /// Check if we have to apply updates and execute them
        /// </summary>
        protected override void OnApplyUpdates()
        {
            // A fresh VersionInfo stays as the current version when the database file is absent or
            // the stored Version entry is null or empty.
            VersionInfo currentVersion = new VersionInfo();

            IConfigurationDataProvider configurationDataProvider = Singleton<ServiceManager>.Instance.Resolve<IConfigurationDataProvider>();

            // If the game database file exists (game started at least once), retrieve the version
            if (File.Exists(GetPersistentDataPath() + "/DominoRun.sqlite"))
            {
                Taldaza.Unity.Data.Configuration versionConfiguration = configurationDataProvider.GetByName("Version");
                if (versionConfiguration!=null && !String.IsNullOrEmpty(versionConfiguration.Value))
                {
                    VersionInfo.TryParse(versionConfiguration.Value, out currentVersion);
                }
            }

            // A null result is taken to mean the version did not change, so nothing is written.
            VersionInfo newVersion = DiscoverAndApplyUpdates(currentVersion);

            // Check if the current version is different, if so we write it to the database
            // so the next loads don't have to re-update
            if (newVersion != null)
            {
                // Looked up again rather than reused, because the first lookup only happens when
                // the file already existed. A missing entry is created with the name Version.
                Taldaza.Unity.Data.Configuration versionConfiguration = configurationDataProvider.GetByName("Version");
                if (versionConfiguration == null)
                {
                    versionConfiguration = new Taldaza.Unity.Data.Configuration() { Name = "Version" };
                }

                versionConfiguration.Value = newVersion.ToString();
                configurationDataProvider.AddOrUpdate(versionConfiguration);
            }

        }

        protected override void OnSetupGui()
        {
            base.OnSetupGui();

            // The thresholds are on pixel width: a width of 480 picks the small style, 720 the
            // normal one, and 800 or more the large one.
            if (Screen.width < 500)
            {
                SingletonBehaviour<GuiBehaviour>.Instance.SetStyleFile("Assets/[Gui]/Shared/Styles/Mobile/DefinitionsSmall.xaml");
            }
            else if(Screen.width < 800)
            {
                SingletonBehaviour<GuiBehaviour>.Instance.SetStyleFile("Assets/[Gui]/Shared/Styles/Mobile/DefinitionsNormal.xaml");
            }
            else
            {
                SingletonBehaviour<GuiBehaviour>.Instance.SetStyleFile("Assets/[Gui]/Shared/Styles/Mobile/DefinitionsLarge.xaml");
            }

        }

        protected override void OnRegisterLanguages()
        {
            // Only the English dictionary gets the third argument true; German is registered
            // without it.
            RegisterLanguageResource("en", "Assets/[Gui]/Shared/Localization/Dictionary.en.xaml", true);
            RegisterLanguageResource("de", "Assets/[Gui]/Shared/Localization/Dictionary.de.xaml");
        }

        protected override void OnApplyGameSettings()
        {
            base.OnApplyGameSettings();

            // Apply graphics and display settings
            QualitySettings.SetQualityLevel(UnityStorageSingleton<GameSettings>.Instance.GraphicsQuality);

            // The stored settings are cast straight to Noesis enums, so saved numbers must follow
            // those enums' numbering.
            SingletonBehaviour<GuiBehaviour>.Instance.NoesisGUIPanel.AntiAliasingMode = (Noesis.AntialiasingMode)UnityStorageSingleton<GameSettings>.Instance.GuiAntiAliasingMode;
            SingletonBehaviour<GuiBehaviour>.Instance.NoesisGUIPanel.TessellationQuality = (Noesis.TessellationQuality)UnityStorageSingleton<GameSettings>.Instance.GuiTesselationQuality;
            SetActiveLanguage(UnityStorageSingleton<GameSettings>.Instance.SelectedLanguage);

            // Apply volume settings
            IAudioService audioService = ResolveService<IAudioService>();
            audioService.Volumes.MasterVolume = UnityStorageSingleton<GameSettings>.Instance.MasterVolume;
            audioService.Volumes.MusicVolume = UnityStorageSingleton<GameSettings>.Instance.MusicVolume;
            audioService.Volumes.SoundVolume = UnityStorageSingleton<GameSettings>.Instance.SoundVolume;
            audioService.Volumes.GuiVolume = UnityStorageSingleton<GameSettings>.Instance.GuiVolume;

            // ContentManager is initialized last, after the language and volumes are in place.
            Singleton<ContentManager>.Instance.Initialize();
        }

        protected override void OnHandleInput()
        {
            base.OnHandleInput();

            if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
            {
                if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.I))
                {
                    IGuiDisplayService guiDisplayService = Singleton<ServiceManager>.Instance.Resolve<IGuiDisplayService>();
                    guiDisplayService.Show(DisplayControlViewNames.DebugInfo);
                }
            }

       
        }


        private void Instance_TypeInstantiated(object instance)
        {


            // The achievements service is hooked for unlock events; the platform adapter is only
            // stored for later use.
            if (instance is IAchievementsService)
            {
                (instance as IAchievementsService).AchievementUnlocked += GameManager_AchievementUnlocked;
            }
            else if (instance is IGamePlatformAdapter)
            {
                this._gamePlatformAdapter = instance as IGamePlatformAdapter;
            }
        }

        private void GameManager_AchievementUnlocked(Taldaza.Unity.Data.Achievement achievement)
        {
            Debug.Log("GameManager:Achievement unlocked: " + achievement.Name);

            // Returning here also skips the analytics event, so unlocks that happen before the
            // adapter exists reach neither the platform nor analytics.
            if (_gamePlatformAdapter == null)
            {
                return;
            }

            // An achievement with a null or empty platform ID skips the platform call but still
            // produces the analytics event below.
            if (!String.IsNullOrEmpty(achievement.GetPlatformAchievementID()))
            {
                _gamePlatformAdapter.Achievements.UnlockAchievement(achievement.GetPlatformAchievementID());
            }

            _analyticsService.Send(new AchievementEarned(achievement.GetAchievementType().ToString(), achievement.CurrentValue));
        }
        
    }
}
