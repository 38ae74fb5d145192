using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Taldaza.Data.SQLite;
using Xunit;

namespace DominoRun.Tests
{
    /// <summary>
    /// Starts the example program (the engine's part) as a child process on a data folder, types
    /// the given actions and gives back what it printed: the screen on standard output, the log on
    /// standard error.
    /// </summary>
    public static class ExampleProgram
    {
        /// <summary>From a first start to the main menu: the game service's sign-in declined, its answer closed.</summary>
        public static readonly string[] ToMainMenu = { "click ButtonCommand Buttons 1", "click CloseCommand" };

        public static string NewDataFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dominorun-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static (string Screen, string Log) Run(string dataFolder, params string[] actions)
        {
            var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string root = bin.Parent.Parent.Parent.Parent.Parent.FullName;
            var start = new ProcessStartInfo("dotnet", Path.Combine(root, "example", "bin", bin.Parent.Name, bin.Name, "example.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataFolder;
            // The game's web calls go to this machine, where no server answers unless a test starts one.
            start.Environment["DOMINORUN_SERVER_ADDRESS"] = Environment.GetEnvironmentVariable("DOMINORUN_SERVER_ADDRESS") ?? "http://127.0.0.1:9";

            using (var process = Process.Start(start))
            {
                var log = process.StandardError.ReadToEndAsync();
                process.StandardInput.Write(string.Join("\n", actions) + "\n");
                process.StandardInput.Close();
                string screen = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(120000), "the program did not end");
                return (screen, log.Result);
            }
        }

        /// <summary>
        /// Runs one SQL statement on the game's database in the data folder and gives back its
        /// first value as text.
        /// </summary>
        public static string Query(string dataFolder, string sql)
        {
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(dataFolder, "DominoRun.sqlite")))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                {
                    return Convert.ToString(command.ExecuteScalar(), CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// What the program printed from the last time it echoed the action on.
        /// </summary>
        public static string After(string screen, string action)
        {
            return screen.Substring(screen.LastIndexOf("> " + action));
        }
    }

    public class StartTests
    {
        [Fact]
        public void TheGameStartsAtTheMainMenuAndQuitsOnYes()
        {
            // The first start greets with the game service hint, closed by the back key; the back
            // key on the main menu asks whether to quit.
            string screen = ExampleProgram.Run(ExampleProgram.NewDataFolder(), "key Escape", "show", "key Escape", "show", "click ButtonCommand Buttons 0").Screen;

            Assert.Contains("page: MainMenu", screen);
            Assert.Contains("PlayCommand (command)", screen);
            Assert.Contains("dialogs: MessageDialog", screen);
            Assert.Contains("Title = Quit", screen);
            Assert.EndsWith("The game has quit." + Environment.NewLine, screen);
        }

        [Fact]
        public void UpdatesAreAppliedOnceAndTheVersionIsStored()
        {
            string folder = ExampleProgram.NewDataFolder();

            var first = ExampleProgram.Run(folder, "quit");
            Assert.Contains("Applying update 1.0", first.Log);
            Assert.Equal("1.0", ExampleProgram.Query(folder, "SELECT Value FROM Configuration WHERE Name = 'Version'"));
            Assert.NotEqual("0", ExampleProgram.Query(folder, "SELECT COUNT(*) FROM Levels"));

            var second = ExampleProgram.Run(folder, "quit");
            Assert.DoesNotContain("Applying update", second.Log);
        }
    }
}
