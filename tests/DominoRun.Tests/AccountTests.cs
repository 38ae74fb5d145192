/*
 * Drives the game's account dialogs through scripted runs against the game server from
 * stubs/GameServer, started as a child process, or against a loopback port where nothing answers.
 * GameServer picks a free port, publishes its address in the DOMINORUN_SERVER_ADDRESS environment
 * variable, and gathers the server's printed lines so tests can read the keys, passwords and user
 * names its mails carry; it can also create activated users over HTTP. Each test runs lists of
 * clicks, field settings, key presses and "show" dumps through ExampleProgram.Run and searches the
 * screen text. Runs on one data folder continue from what earlier runs stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace DominoRun.Tests
{
    /// <summary>
    /// The stand-in game server (stubs/GameServer) as a child process on a free loopback port, with
    /// the program that ExampleProgram starts pointed at it. Not started, the address names a port
    /// where nothing answers.
    /// </summary>
    public sealed class GameServer : IDisposable
    {
        private readonly Process _process;
        private readonly List<string> _lines = new List<string>();
        private readonly string _address;

        public GameServer(bool start = true)
        {
            // Binding port 0 lets the system pick a free loopback port; the listener is stopped at
            // once so the server process can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _address = "http://127.0.0.1:" + port;
            // Set before the start check, so an unstarted instance still points the program at the
            // chosen port, where nothing listens; the variable is process-wide, so a GameServer
            // must exist before the runs it serves.
            Environment.SetEnvironmentVariable("DOMINORUN_SERVER_ADDRESS", _address);
            if (!start) return;

            // With the default output layout the tests run from
            // <root>/tests/DominoRun.Tests/bin/<configuration>/<framework>, so five Parent steps
            // reach the root, and the server is taken from the same configuration and framework
            // folders under stubs/GameServer/bin.
            var bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string dll = Path.Combine(bin.Parent.Parent.Parent.Parent.Parent.FullName, "stubs", "GameServer", "bin", bin.Parent.Name, bin.Name, "GameServer.dll");
            // The port is the server's only argument; its standard output is redirected so the
            // mails it prints can be read.
            _process = Process.Start(new ProcessStartInfo("dotnet", dll + " " + port) { RedirectStandardOutput = true });
            // The handler runs on another thread while tests call Mails, hence the lock; the null
            // Data that ends the stream is dropped.
            _process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (_lines) _lines.Add(e.Data); };
            _process.BeginOutputReadLine();
            // Polls every 50 ms, at most 200 times (10 s), until the server has printed any line
            // containing a colon, then goes on whether or not one came.
            for (int i = 0; i < 200 && Mails(":").Count == 0; i++) Thread.Sleep(50);
        }

        /// <summary>The lines the server printed that contain the text (its mails name the user).</summary>
        public List<string> Mails(string text)
        {
            // Returns a copy taken under the lock, so later output doesn't change a list the
            // caller holds.
            lock (_lines) return _lines.Where(l => l.Contains(text)).ToList();
        }

        /// <summary>The last word of the newest mail to the user: the key, password or user name it sends.</summary>
        public string LastWord(string user)
        {
            // For a newest line ending "(dora): your user name is dora" this gives "dora"; with no
            // line for the user, Last throws InvalidOperationException.
            return Mails("(" + user + ")").Last().Split(' ').Last();
        }

        /// <summary>A user the server holds, activated with the key from its mail.</summary>
        public void CreateActiveUser(string user, string password)
        {
            // The JSON is concatenated without escaping, so user names and passwords must hold no
            // quotes or backslashes.
            Post("/CreateUser", "{\"username\":\"" + user + "\",\"name\":\"" + user + " A\",\"password\":\"" + password + "\",\"email\":\"" + user + "@example.org\"}");
            // The session is the fourth piece when splitting the reply at quotes: for
            // {"a":"S",...} the pieces are {, a, :, S, so the first field's value is taken.
            string session = Post("/Login", "{\"username\":\"" + user + "\",\"password\":\"" + password + "\"}").Split('"')[3];
            // The key is the last word of the newest mail naming the user, which at this point is
            // the one the account creation caused.
            Post("/Activate", "{\"sessionString\":\"" + session + "\",\"appToken\":\"" + LastWord(user) + "\"}");
        }

        /// <summary>
        /// A blocking POST with a new client per call; the body is returned whatever the status
        /// code.
        /// </summary>
        private string Post(string path, string json)
        {
            using (var client = new HttpClient())
                return client.PostAsync(_address + path, new StringContent(json, Encoding.UTF8)).Result.Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            // Cleared first, also for an unstarted instance, so later runs get no address from
            // this one.
            Environment.SetEnvironmentVariable("DOMINORUN_SERVER_ADDRESS", null);
            if (_process == null) return;
            _process.Kill();
            _process.Dispose();
        }
    }

    public class AccountTests
    {
        /// <summary>From a first start to the account dialog: the two hint dialogs closed on the way.</summary>
        public static readonly string[] FirstStart = ExampleProgram.ToMainMenu.Concat(new[] { "click OpenEditorCommand", "click CloseCommand", "click ManageAccountCommand" }).ToArray();

        private static string Run(string folder, params string[] actions)
        {
            return ExampleProgram.Run(folder, actions).Screen;
        }

        [Fact]
        public void ANewUserIsLoggedInAndActivatedByTheMailedKey()
        {
            using (var server = new GameServer())
            {
                string folder = ExampleProgram.NewDataFolder();
                // The create sends one activation mail and the resend a second, which is why two
                // mails are expected below.
                string first = Run(folder, FirstStart.Concat(new[] { "click OpenCreateUserDialogCommand", "set HasEulaRead True", "click AcceptEulaCommand",
                    "set Username alice", "set AuthorName Alice A", "set Email alice@example.org", "set EmailConfirmation alice@example.org",
                    "set Password Secret12", "set PasswordConfirmation Secret12", "click CreateUserCommand", "show", "click ResendActivationKeyCommand", "show" }).ToArray());
                Assert.Contains("dialogs: AccountManagement, AccountManagementActivation", first);
                Assert.Contains("Message = The activation key was sent.", first);
                Assert.Equal(2, server.Mails("(alice): your activation key").Count);

                // A start that can't reach the server keeps the stored session and sends no key; the next start logs in with it and refuses a wrong key.
                string address = Environment.GetEnvironmentVariable("DOMINORUN_SERVER_ADDRESS");
                using (new GameServer(start: false))
                    Assert.Contains("Message = The activation key could not be sent.", Run(folder, "click OpenEditorCommand", "click ManageAccountCommand",
                        "click OpenActivationDialogCommand", "click ResendActivationKeyCommand", "show"));
                // The unstarted instance overwrote the variable with a dead port and its Dispose
                // cleared it, so the saved address is restored for the second run.
                Environment.SetEnvironmentVariable("DOMINORUN_SERVER_ADDRESS", address);
                // WRONG1 is refused first; the real key is then the last word of the newest
                // activation mail, since the offline run sent none.
                string second = Run(folder, "click OpenEditorCommand", "click ManageAccountCommand", "show", "click OpenActivationDialogCommand",
                    "set ActivationToken WRONG1", "click ActivateCommand", "show", "set ActivationToken " + server.LastWord("alice"), "click ActivateCommand", "show");
                Assert.Contains("AccountStateText = Waiting for activation", second);
                Assert.Contains("Message = Your account could not be activated.", second);
                Assert.Contains("AccountStateText = Active", second);
            }
        }

        [Fact]
        public void LoginLogoutAndTheValidatorStopsWhatItRefuses()
        {
            using (var server = new GameServer())
            {
                server.CreateActiveUser("bob", "Secret12");
                // "set Username" with no value leaves the name too short and the two email
                // addresses differ, so the validator lists both messages and the create can't run.
                string screen = Run(ExampleProgram.NewDataFolder(), FirstStart.Concat(new[] { "click OpenLoginDialogCommand", "set Username bob",
                    "set Password Wrong123", "click LoginCommand", "show", "set Password Secret12", "click LoginCommand", "show", "click LogoutCommand", "show",
                    "click OpenCreateUserDialogCommand", "set HasEulaRead True", "click AcceptEulaCommand", "set Username carl", "set Username",
                    "set Email carl@example.org", "set EmailConfirmation carl@example.com", "show", "click CreateUserCommand" }).ToArray());
                Assert.Contains("Message = Wrong username or password.", screen);
                Assert.Contains("IsLoggedIn = True", screen);
                Assert.Contains("IsLoggedOut = True", screen);
                Assert.Contains("The username needs at least 4 characters.\nThe emails do not match.", screen);
                Assert.Contains("error: CreateUserCommand cannot run now", screen);
                Assert.Empty(server.Mails("(carl)"));
            }
        }

        [Fact]
        public void RecoveredPasswordAndUserNameAreMailedAndChangedDetailsAreFetched()
        {
            using (var server = new GameServer())
            {
                server.CreateActiveUser("dora", "Secret12");
                string folder = ExampleProgram.NewDataFolder();
                string first = Run(folder, FirstStart.Concat(new[] { "click OpenLoginDialogCommand", "click RecoverPasswordCommand", "set Username dora",
                    "click RecoverPasswordCommand", "show", "click RecoverUserCommand", "set Email dora@example.org", "click RecoverUsernameCommand", "show" }).ToArray());
                Assert.Contains("Message = Your password was sent by mail.", first);
                Assert.Contains("Message = Your username was sent by mail.", first);
                Assert.Contains("(dora): your user name is dora", server.Mails("(dora)").Last());

                // The last word of the newest recovery mail is the new password the server set;
                // the second run logs in with it and then changes it.
                string password = server.Mails("(dora): your new password").Last().Split(' ').Last();
                string second = Run(folder, "click OpenEditorCommand", "click ManageAccountCommand", "click OpenLoginDialogCommand", "set Username dora",
                    "set Password " + password, "click LoginCommand", "click OpenChangeUserdetailsDialogCommand", "set AuthorName Dora New", "set Email dora2@example.org",
                    "set EmailConfirmation dora2@example.org", "set Password Changed1", "set PasswordConfirmation Changed1", "set CurrentPassword " + password,
                    "click UpdateUserdetailsCommand", "click LogoutCommand", "click OpenLoginDialogCommand", "set Username dora", "set Password Changed1", "click LoginCommand", "show");
                // Logging out and back in with the changed password shows the change reached the
                // server, and the details shown come back from it.
                Assert.Contains("IsLoggedIn = True", second);
                Assert.Contains("AuthorName = Dora New", second);
                Assert.Contains("Email = dora2@example.org", second);
            }
        }

        [Fact]
        public void WithoutTheServerEachCallEndsInItsFailureMessage()
        {
            using (new GameServer(start: false))
            {
                string screen = Run(ExampleProgram.NewDataFolder(), FirstStart.Concat(new[] { "click OpenLoginDialogCommand", "set Username erin", "set Password Secret12",
                    "click LoginCommand", "show", "click RecoverPasswordCommand", "set Username erin", "click RecoverPasswordCommand", "show", "click CancelCommand",
                    "click CancelCommand", "click OpenCreateUserDialogCommand", "set HasEulaRead True", "click AcceptEulaCommand", "set Username erin", "set AuthorName Erin E",
                    "set Email erin@example.org", "set EmailConfirmation erin@example.org", "set Password Secret12", "set PasswordConfirmation Secret12",
                    "click CreateUserCommand", "show", "key Escape", "key Escape", "key Escape", "key Escape", "click OpenServerLevelGalleryCommand", "click CloseCommand",
                    "click OpenServerLevelSelectionCommand", "click CloseCommand", "show" }).ToArray());
                Assert.Contains("Message = The login failed.", screen);
                Assert.Contains("Message = Your password could not be recovered.", screen);
                Assert.Contains("Message = The account was not created.", screen);
                Assert.Contains("page: ServerLevelGallery", screen);
                Assert.Contains("Levels: 0 items", screen);
            }
        }
    }
}
