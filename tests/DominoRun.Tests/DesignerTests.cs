using System.Linq;
using Xunit;
using static DominoRun.Tests.ExampleProgram;

namespace DominoRun.Tests
{
    /// <summary>
    /// The level designer in the example program: the own levels' list, the tools on field tiles,
    /// undo and redo, the field size, saving and test play. What the field holds is read from the
    /// rows a save writes.
    /// </summary>
    public class DesignerTests
    {
        // From the first start to a new level in the designer.
        private static readonly string[] ToNewLevel =
            ToMainMenu.Concat(new[] { "click OpenEditorCommand", "click CloseCommand", "click CreateLevelCommand", "click CloseCommand" }).ToArray();

        // Platforms on tiles 0 to 3 of the bottom row (the platform tool is chosen first).
        private static readonly string[] Platforms = { "tap 0 0", "tap 1 0", "tap 2 0", "tap 3 0" };

        // A standard block on tile 0 and the finisher (second block tool) on tile 1.
        private static readonly string[] BlockAndFinisher = { "key B", "tap 0 0", "set Toolbox.SelectedTool Tools 1", "tap 1 0" };

        private static string[] Script(params string[][] parts)
        {
            return ToNewLevel.Concat(parts.SelectMany(p => p)).ToArray();
        }

        /// <summary>
        /// The saved own level (the last one): size, theme and version, then its platforms, blocks
        /// and special objects.
        /// </summary>
        private static string Saved(string folder)
        {
            const string Level = "(SELECT MAX(ID) FROM Levels WHERE WorldID = 998)";
            return Query(folder, "SELECT SizeX || 'x' || SizeY || ' theme ' || ThemeID || ' v' || Version FROM Levels WHERE ID = " + Level)
                + " P:" + Query(folder, "SELECT GROUP_CONCAT(X || ',' || Y, ' ') FROM (SELECT X, Y FROM PlatformTiles WHERE LevelID = " + Level + " ORDER BY X, Y)")
                + " B:" + Query(folder, "SELECT GROUP_CONCAT(X || ',' || Y || '=' || Type, ' ') FROM (SELECT X, Y, Type FROM Blocks WHERE LevelID = " + Level + " ORDER BY X, Y)")
                + " S:" + Query(folder, "SELECT GROUP_CONCAT(X || ',' || Y || '=' || Type, ' ') FROM (SELECT X, Y, Type FROM SpecialObjects WHERE LevelID = " + Level + " ORDER BY X, Y)");
        }

        private static string Run(string folder, params string[] actions)
        {
            var run = ExampleProgram.Run(folder, actions);
            Assert.DoesNotContain("error:", run.Screen);
            return run.Screen;
        }

        [Fact]
        public void TheListShowsTheOwnLevelsOpensAndDeletesThem()
        {
            string folder = ExampleProgram.NewDataFolder();

            string screen = Run(folder, Script(new[]
            {
                "tap 0 0", "set LevelName First", "click SaveCommand", "key Escape", "click CreateLevelCommand", "tap 1 0", "set LevelName Second", "click SaveCommand", "key Escape", "show",
                "click EditLevelCommand Levels 0", "show", "key Escape", "click DeleteLevelCommand Levels 0", "show", "click ButtonCommand Buttons 0", "show"
            }));

            Assert.Contains("Levels: 2 items", After(screen, "key Escape\n> show"));
            Assert.Contains("LevelName = First", After(screen, "click EditLevelCommand"));
            Assert.Contains("Message = Do you really want to delete this level?", After(screen, "click DeleteLevelCommand"));
            string list = After(screen, "click ButtonCommand Buttons 0");
            Assert.Contains("Levels: 1 items", list);
            Assert.Contains("Name=Second", list);
            Assert.Equal("0", Query(folder, "SELECT COUNT(*) FROM PlatformTiles WHERE X = 0 AND LevelID IN (SELECT ID FROM Levels WHERE WorldID = 998)"));
        }

        [Fact]
        public void EachToolUseAndResizeIsUndoneAndRedoneExactly()
        {
            // Block, finisher, the block on 0 demolished, the finisher dragged with the hand from 1 to 3,
            // the field one tile wider: four steps after the block.
            string[] build = { "key D", "tap 0 0", "set Toolbox.SelectedTool Tools 0", "drag 1 0 3 0", "click IncreaseGameFieldWidth" };
            string[] undo = Enumerable.Repeat("key LeftControl Z", 4).ToArray();
            string[] redo = Enumerable.Repeat("key LeftControl Y", 4).ToArray();

            string undone = ExampleProgram.NewDataFolder(), redone = ExampleProgram.NewDataFolder();
            Run(undone, Script(Platforms, BlockAndFinisher, build, undo, new[] { "click SaveCommand" }));
            Run(redone, Script(Platforms, BlockAndFinisher, build, undo, redo, new[] { "click SaveCommand" }));

            Assert.Equal("8x4 theme 1 v0 P:0,0 1,0 2,0 3,0 B:0,0=0 S:", Saved(undone));
            Assert.Equal("9x4 theme 1 v0 P:0,0 1,0 2,0 3,0 B:3,0=4 S:", Saved(redone));
        }

        [Fact]
        public void ASaveWritesWhatTheFieldShowsAndReopeningShowsTheSame()
        {
            string folder = ExampleProgram.NewDataFolder();

            Run(folder, Script(Platforms, BlockAndFinisher, new[] { "set Toolbox.SelectedTool Tools 7", "tap 2 0", "click SaveCommand" }));
            string saved = Saved(folder);
            Assert.Equal("8x4 theme 4 v1 P:0,0 1,0 2,0 3,0 B:0,0=0 1,0=4 2,0=1 S:", saved);

            // Reopened, resized there and back, and saved again: the field it saves is the one loaded.
            Run(folder, "click OpenEditorCommand", "click EditLevelCommand Levels 0", "click IncreaseGameFieldHeight", "click DecreaseGameFieldHeight", "click SaveCommand");
            Assert.Equal(saved, Saved(folder));
        }

        [Fact]
        public void TestPlayPlaysTheLevelAndLeavingItBringsTheEditedFieldBack()
        {
            string folder = ExampleProgram.NewDataFolder();

            string screen = Run(folder, Script(Platforms, BlockAndFinisher, new[]
            {
                "click PlayLevelCommand", "show", "tap 0 0", "swipe 0 0 Right", "contact 0 0 1 0", "frames 300", "show", "click CloseCommand", "show", "click SaveCommand"
            }));

            Assert.Contains("IsInPlayMode = True", After(screen, "click PlayLevelCommand"));
            Assert.Contains("Title = Level won", After(screen, "frames 300"));
            Assert.Contains("IsInPlayMode = False", After(screen, "click CloseCommand"));
            Assert.Equal("8x4 theme 1 v0 P:0,0 1,0 2,0 3,0 B:0,0=0 1,0=4 S:", Saved(folder));
            Assert.NotEqual("0", Query(folder, "SELECT AimTime FROM Levels WHERE WorldID = 998"));
        }

        [Fact]
        public void ASaveIsRefusedWhileTheLevelIsTestPlayed()
        {
            string screen = ExampleProgram.Run(ExampleProgram.NewDataFolder(), Script(Platforms, BlockAndFinisher, new[] { "click PlayLevelCommand", "drag 0 0 2 0", "click SaveCommand" })).Screen;

            Assert.Contains("error: SaveCommand cannot run now", screen);
        }

        [Fact]
        public void PlayWithoutOneFinisherAndAnOverlongNameAreRefused()
        {
            string screen = Run(ExampleProgram.NewDataFolder(), Script(Platforms, new[]
            {
                "key B", "tap 0 0", "click PlayLevelCommand", "show", "click CloseCommand", "set LevelName AVeryLongLevelName", "show"
            }));

            Assert.Contains("Title = Finisher required", After(screen, "click PlayLevelCommand"));
            string designer = After(screen, "set LevelName");
            Assert.Contains("IsInPlayMode = False", designer);
            Assert.Contains("LevelName = My Level", designer);
        }
    }
}
