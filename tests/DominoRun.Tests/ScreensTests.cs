using System;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Xunit;

namespace DominoRun.Tests
{
    /// <summary>
    /// The menu screens, each reached from the main menu of the running program by typed input.
    /// Every run starts on a new data folder, so the game-service hint dialog is closed first.
    /// </summary>
    public class ScreensTests
    {
        private static string Screen(params string[] actions)
        {
            return RunIn(ExampleProgram.NewDataFolder(), actions).Screen;
        }

        private static (string Screen, string Log) RunIn(string folder, params string[] actions)
        {
            var all = new string[actions.Length + 1];
            all[0] = "key Escape";
            actions.CopyTo(all, 1);
            return ExampleProgram.Run(folder, all);
        }

        [Fact]
        public void WorldSelectionListsWorldsInOrderAndEntersOnlyUnlockedOnes()
        {
            var run = RunIn(ExampleProgram.NewDataFolder(), "click PlayCommand", "show", "click ShowLeaderboardCommand Worlds 0",
                "click GoToLevelSelectionCommand Worlds 1", "click GoToLevelSelectionCommand Worlds 0", "show");

            Assert.Matches("Name=Beginnings(.|\n)*Name=Bridges(.|\n)*Name=Blasts(.|\n)*Name=Delays(.|\n)*Name=Coming soon", run.Screen);
            Assert.Contains("GamePlatform: ShowLeaderboard leaderboard_world1", run.Log);
            Assert.Contains("error: GoToLevelSelectionCommand cannot run now", run.Screen);
            Assert.Contains("page: LevelSelection", run.Screen);
        }

        [Fact]
        public void UnlockAllWorldsUnlocksTheLockedWorldsAndTheirFirstLevels()
        {
            string folder = ExampleProgram.NewDataFolder();
            string screen = RunIn(folder, "click PlayCommand", "click UnlockAllWorldsCommand", "click GoToLevelSelectionCommand Worlds 1", "show").Screen;

            Assert.Contains("page: LevelSelection", screen);
            Assert.Equal("3", ExampleProgram.Query(folder, "SELECT COUNT(*) FROM Worlds WHERE IsUnlocked = 1 AND ID IN (2, 3, 4)"));
            Assert.Equal("3", ExampleProgram.Query(folder, "SELECT COUNT(*) FROM Levels WHERE IsUnlocked = 1 AND ID IN (4, 6, 8)"));
        }

        [Fact]
        public void LevelSelectionPlaysALevelThroughTheDialogAndGoesBack()
        {
            string screen = Screen("click PlayCommand", "click GoToLevelSelectionCommand Worlds 0", "key Escape", "show",
                "click GoToLevelSelectionCommand Worlds 0", "show", "click PlayLevelCommand Levels 0", "show", "click PlayLevelCommand", "show");

            Assert.Contains("page: WorldSelection", screen);
            Assert.Contains("[0] Author=by , AimTime=00:10.00, BestTime=00:00.00", screen);
            Assert.Contains("Medal=None", screen);
            Assert.Contains("dialogs: PlayLevelDialog", screen);
            Assert.Contains("page: Game", screen);
        }

        [Fact]
        public void OptionsAreSavedOnCloseAndKeptAfterARestart()
        {
            string folder = ExampleProgram.NewDataFolder();
            RunIn(folder, "click OpenOptionsCommand", "set MusicVolume 30", "set ShowTooltips false",
                "set SelectedLanguage Languages 1", "key Escape");

            string screen = ExampleProgram.Run(folder, "click OpenOptionsCommand", "show", "key Escape", "key Escape", "show").Screen;

            Assert.Contains("MusicVolume = 30", screen);
            Assert.Contains("ShowTooltips = False", screen);
            Assert.Contains("Name=Niedrig", screen);
            Assert.Contains("Title = Beenden", screen);
        }

        [Fact]
        public void HelpAndCreditsOpenAndClose()
        {
            string screen = Screen("click OpenHelpCommand", "show", "key Escape", "click OpenCreditsCommand", "show", "key Escape", "show");

            Assert.Contains("dialogs: Help", screen);
            Assert.Contains("Name=Finisher, Description=Must fall last and lie flat.", screen);
            Assert.Contains("page: Credits", screen);
            Assert.Contains("page: MainMenu\ndialogs: (none)", screen);
        }

        [Fact]
        public void StatisticsPageListsStatisticsAndAchievementsAndSwitches()
        {
            var run = RunIn(ExampleProgram.NewDataFolder(), "click OpenStatisticsCommand", "show", "click ShowAchievementsCommand", "show",
                "click ShowGamePlatformAchievementsCommand");

            Assert.Contains("StatisticsControl.Entries: 23 items", run.Screen);
            Assert.Contains("[1] Category=General, Name=Moves, Value=0", run.Screen);
            Assert.Contains("[0] Category=General, Name=World 1 in bronze, Value=0/1", run.Screen);
            Assert.Contains("Header = Achievements", run.Screen);
            Assert.Contains("GamePlatform: ShowAchievements", run.Log);
        }

        [Fact]
        public void HelpOverlayOpensOverTheGameAndCloses()
        {
            string screen = Screen("click PlayCommand", "click GoToLevelSelectionCommand Worlds 0", "click PlayLevelCommand Levels 0",
                "click PlayLevelCommand", "click HelpOverlayManager.ShowHelpCommand", "show", "key Escape", "show");

            Assert.Contains("dialogs: HelpOverlayDialog", screen);
            Assert.Contains("Text = Select a help topic.", screen);
            Assert.Contains("page: Game\ndialogs: (none)", screen);
        }

        [Fact]
        public void DebugInfoOverlayOpensOnAltDI()
        {
            string screen = Screen("key LeftAlt D I", "show");

            Assert.Contains("dialogs: DebugInfo", screen);
        }

        private sealed class SelfClosingEntry : IGuiDisplayEntry
        {
            public BaseGuiDisplayService<SelfClosingEntry> Service;
            public event EventHandler<IsDisplayedChangedEventArgs> IsDisplayedChanged { add { } remove { } }
            public string Key { get { return "SelfClosing"; } }
            public bool IsDisplayed { get; private set; }
            public void OnShowing(GuiDisplayContext guiDisplayContext) { IsDisplayed = true; }
            public void OnShown(GuiDisplayContext guiDisplayContext) { }
            public void OnClosing() { }
            public void OnClosed() { IsDisplayed = false; }
            public void OnUpdate(float deltaTime) { Service.Close(this); }
            public void OnHandleInput() { Service.Close(this); }
        }

        private sealed class DisplayService : BaseGuiDisplayService<SelfClosingEntry>
        {
        }

        [Fact]
        public void AnEntryMayCloseItselfInItsUpdateOrInputHandling()
        {
            var service = new DisplayService();
            var entry = new SelfClosingEntry { Service = service };

            service.Show(entry);
            service.Update(0.1f);
            Assert.False(entry.IsDisplayed);

            service.Show(entry);
            service.HandleInput();
            Assert.False(entry.IsDisplayed);

            service.Register<SelfClosingEntry>("SelfClosing");
            Assert.True(service.Toggle("SelfClosing"));
            Assert.True(service.Get("SelfClosing").IsDisplayed);
        }

        public class Point { public int X; }

        private sealed class SoapClient : Taldaza.Unity.Webservice.WebserviceClient
        {
            public SoapClient() : base("http://127.0.0.1/", "IService") { }
            public string Telegram(Point point) { return BuildSoapTelegram(System.Reflection.MethodBase.GetCurrentMethod(), Namespace, -1, point); }
        }

        [Fact]
        public void ASoapTelegramWithAComplexArgumentIsWellFormedXml()
        {
            Assert.Contains("<X>3</X>", System.Xml.Linq.XDocument.Parse(new SoapClient().Telegram(new Point { X = 3 })).ToString());
        }
    }
}
