using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DominoRun.Data;
using Xunit;
using static DominoRun.Tests.ExampleProgram;

namespace DominoRun.Tests
{
    /// <summary>
    /// Plays levels of the shipped first world in the example program: touches on field tiles,
    /// contacts between what stands on them, dialogs clicked.
    /// </summary>
    public class GameTests
    {
        // From the first start to the level selection of the first world.
        private static readonly string[] ToWorld1 = ToMainMenu.Concat(new[] { "click PlayCommand", "click GoToLevelSelectionCommand Worlds 0" }).ToArray();

        // Level 1: blocks on tiles 1 and 2, the finisher on 3, free platforms on 0 and 4.
        private static readonly string[] WinLevel1 = { "tap 1 0", "swipe 1 0 Right", "contact 1 0 2 0", "contact 2 0 3 0", "frames 300" };

        // Level 2 and its tutorial: the last block goes into the gap, then the first is pushed.
        private static readonly string[] WinLevel2 =
        {
            "click CloseCommand", "drag 4 0 1 0", "click CloseCommand", "tap 0 0", "swipe 0 0 Right", "contact 0 0 1 0", "contact 1 0 2 0", "frames 300"
        };

        // Level 3: the tumbler tumbles over the free tile onto the block before the finisher.
        private static readonly string[] WinLevel3 = { "tap 1 0", "swipe 1 0 Right", "frames 120", "contact 2 0 3 0", "contact 3 0 4 0", "frames 300" };

        private static string[] Play(int level, params string[][] parts)
        {
            return ToWorld1.Concat(new[] { "click PlayLevelCommand Levels " + level, "click PlayLevelCommand" }).Concat(parts.SelectMany(p => p)).ToArray();
        }

        private static float Value(string screen, string name)
        {
            return float.Parse(Regex.Match(screen, name + "=([0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ChoosingALevelLoadsItOntoTheFieldAndStartsTheTimer()
        {
            var run = ExampleProgram.Run(ExampleProgram.NewDataFolder(), Play(0, new[] { "show", "frames 60", "tap 3 0", "show" }));

            string loaded = After(run.Screen, "click PlayLevelCommand\n> show");
            Assert.Contains("page: Game", loaded);
            Assert.Contains("GameField: Type=Game, IsInEditorMode=False, SizeX=5, SizeY=1", loaded);
            Assert.Contains("AimTime=10, BestTime=0", loaded);
            Assert.Contains("AimMoves=0, BestMoves=0", loaded);

            string later = After(run.Screen, "tap 3 0");
            Assert.Contains("ObjectTooltip = Finisher", later);
            Assert.True(Value(later, "CurrentTime") >= Value(loaded, "CurrentTime") + 1f);
        }

        [Fact]
        public void ADragToAFreeTileIsAMoveAndOntoAnOccupiedOneIsUndone()
        {
            var run = ExampleProgram.Run(ExampleProgram.NewDataFolder(), Play(0, new[] { "drag 1 0 0 0", "show", "drag 0 0 2 0", "show", "drag 0 0 4 0", "show" }));

            Assert.Contains("CurrentMoves=1,", After(run.Screen, "drag 1 0 0 0"));
            Assert.Contains("CurrentMoves=1,", After(run.Screen, "drag 0 0 2 0"));
            Assert.Contains("CurrentMoves=2,", After(run.Screen, "drag 0 0 4 0"));
        }

        [Fact]
        public void PushingTheChainOverWinsTheLevelAndSavesTheBestValues()
        {
            string folder = ExampleProgram.NewDataFolder();
            var run = ExampleProgram.Run(folder, Play(0, new[] { "tap 1 0", "swipe 1 0 Right", "tap 2 0", "swipe 2 0 Left" }, WinLevel1.Skip(2).ToArray(), new[] { "show" }));

            string won = After(run.Screen, "show");
            Assert.Contains("dialogs: GameWonDialog", won);
            Assert.Contains("DisplayedWinMedal = Platinum", won);
            Assert.Contains("IsUpdatingWinScorePoints = False", won);

            Assert.Equal("1", Query(folder, "SELECT WinCount FROM Levels WHERE ID = 1 AND BestTime > 0 AND Score >= 5000 AND Medal = 4"));
            Assert.Equal("1", Query(folder, "SELECT IsUnlocked FROM Levels WHERE ID = 2"));
            Assert.Equal("1", Query(folder, "SELECT Value FROM Statistics WHERE Type = 51"));  // BlocksPushed: the second push was refused
            Assert.Equal("1", Query(folder, "SELECT Value FROM Statistics WHERE Type = 11"));  // LevelsWon
        }

        [Fact]
        public void ABlockLeftWaitingLosesTheLevelAndRestoreAndRestartBringItBack()
        {
            var run = ExampleProgram.Run(ExampleProgram.NewDataFolder(), Play(0, new[]
            {
                "drag 2 0 0 0", "tap 1 0", "swipe 1 0 Right", "frames 120", "show",
                "click RestoreCommand", "show", "tap 1 0", "swipe 1 0 Right", "frames 120",
                "click RestartCommand", "drag 2 0 4 0", "show", "key Escape", "click GoToMenuCommand", "show"
            }));

            Assert.Contains("dialogs: GameLostDialog", After(run.Screen, "frames 120\n> show"));

            string restored = After(run.Screen, "click RestoreCommand");
            Assert.Contains("dialogs: (none)", restored);
            Assert.Contains("CurrentMoves=1,", restored);
            Assert.Contains("[0] Not all blocks came to rest.", restored);

            // The block the first drag moved away is back on the tile it was loaded on, and the moves count from 0.
            Assert.Contains("CurrentMoves=1,", After(run.Screen, "drag 2 0 4 0"));
            Assert.Contains("page: LevelSelection", After(run.Screen, "click GoToMenuCommand"));
        }

        [Fact]
        public void TheTutorialOfALevelFromTheLevelSelectionRunsToItsEndAndTheLevelSolutionStartsFromTheGameMenu()
        {
            string folder = ExampleProgram.NewDataFolder();
            var run = ExampleProgram.Run(folder, Play(0, new[] { "key Escape", "click StartLevelSolutionCommand", "show", "click CloseCommand", "swipe 1 0 Left", "swipe 1 0 Right" },
                WinLevel1.Skip(2).ToArray(), new[] { "click GoToMenuCommand", "click PlayLevelCommand Levels 1", "click PlayLevelCommand", "show" }, WinLevel2, new[] { "show" }));

            // The solution lets the selected block be pushed only to the right.
            string solution = After(run.Screen, "click StartLevelSolutionCommand");
            Assert.Contains("Header = Level solution", solution);
            Assert.Contains("TutorialText = Push the highlighted block to the right.", solution);

            // Opened from the level selection, the tutorial's hint is the top dialog, above the darkening screen that closes under it.
            Assert.Contains("dialogs: TutorialDialog\nTutorialDialog:", After(run.Screen, "click PlayLevelCommand Levels 1"));
            Assert.Contains("TutorialText = Move the last block into the gap.", After(run.Screen, "click PlayLevelCommand Levels 1"));
            Assert.Contains("dialogs: GameWonDialog", After(run.Screen, "frames 300\n> show"));
            Assert.Equal("2", Query(folder, "SELECT COUNT(*) FROM Tutorials WHERE WasCompleted = 1 AND ID IN (1, 2)"));
        }

        [Fact]
        public void CompletingTheWorldUnlocksTheNextAndItsAchievements()
        {
            string folder = ExampleProgram.NewDataFolder();
            var run = ExampleProgram.Run(folder, Play(0, WinLevel1, new[] { "click NextLevelCommand" }, WinLevel2, new[] { "click NextLevelCommand" }, WinLevel3,
                new[] { "click GoToMenuCommand", "key Escape", "click GoToLevelSelectionCommand Worlds 1", "click PlayLevelCommand Levels 0", "click PlayLevelCommand",
                    "key Escape", "click StartLevelSolutionCommand", "show" }));

            Assert.Equal("1", Query(folder, "SELECT IsUnlocked FROM Worlds WHERE ID = 2"));
            Assert.Equal("4", Query(folder, "SELECT COUNT(*) FROM Achievements WHERE IsUnlocked = 1 AND Type BETWEEN 1011 AND 1014"));
            Assert.Contains("AchievementEarned", run.Log);

            // The solutions of the second world are not free: the store is offered.
            Assert.Contains("dialogs: GameMenuDialog, MessageDialog", After(run.Screen, "click StartLevelSolutionCommand"));
        }
    
        [Fact]
        public void TheLostDialogTellsWhyABlockOffTheFieldOrAFinisherNotFallingFlatLoses()
        {
            var run = ExampleProgram.Run(ExampleProgram.NewDataFolder(), Play(0, new[]
            {
                "drag 1 0 4 0", "tap 4 0", "swipe 4 0 Right", "frames 120", "click RestartCommand", "show",
                "drag 1 0 4 0", "tap 2 0", "swipe 2 0 Right", "contact 2 0 3 0", "frames 120", "click RestartCommand", "show"
            }));

            int second = run.Screen.LastIndexOf("> click RestartCommand");
            Assert.Contains("[0] A block fell off the field.", run.Screen.Substring(0, second));
            Assert.Contains("[0] The finisher must fall flat.", run.Screen.Substring(second));
        }

        [Fact]
        public void EachSecondOverTheAimTimeCostsPointsAndTheLastFractionItsShare()
        {
            // 12.5 s over the aim: 6 s at -150, 4 s at -100, 2 s at -50, and the half second's share of -150.
            Assert.Equal(5000 - 900 - 400 - 100 - 75, ScoreCalculator.CalculateScore(10f, 22.5f, 0, 0));
        }
    }
}
