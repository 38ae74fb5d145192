using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using DominoRun.Gui;
using Taldaza;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static DominoRun.Tests.ExampleProgram;

namespace DominoRun.Tests
{
    /// <summary>
    /// The store and the ownership of level solutions, over the billing stand-in that answers unpaid.
    /// </summary>
    public class StoreTests
    {
        // The first level of the second world, with its game menu open; world 2 is unlocked beforehand
        // (after a first start that answered the main menu's hint).
        private static readonly string[] ToWorld2GameMenu =
        {
            "click PlayCommand", "click GoToLevelSelectionCommand Worlds 1", "click PlayLevelCommand Levels 0", "click PlayLevelCommand", "key Escape"
        };

        private static string NewDataFolderWithWorld2Unlocked()
        {
            string folder = ExampleProgram.NewDataFolder();
            ExampleProgram.Run(folder, ToMainMenu);
            Query(folder, "UPDATE Worlds SET IsUnlocked = 1 WHERE ID = 2");
            Query(folder, "UPDATE Levels SET IsUnlocked = 1 WHERE WorldID = 2 AND OrderID = 1");
            return folder;
        }

        /// <summary>
        /// Runs the example program inside the test process, so that a test can take a step of its
        /// own between the actions (an Action among them, run when the program reads past it); gives
        /// back what it printed.
        /// </summary>
        private static string RunInProcess(string folder, params object[] actions)
        {
            string example = Path.Combine(Path.GetDirectoryName(typeof(StoreTests).Assembly.Location).Replace("tests/DominoRun.Tests", "example"), "example.dll");
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            SynchronizationContext context = SynchronizationContext.Current;
            var screen = new StringWriter();
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
            EngineHost.Reset();
            Console.SetIn(new ActionReader(actions));
            Console.SetOut(screen);
            try
            {
                Assembly.LoadFrom(example).GetType("DominoRun.Example.Program").GetMethod("Main").Invoke(null, null);
            }
            finally
            {
                Console.SetIn(input);
                Console.SetOut(output);
                SynchronizationContext.SetSynchronizationContext(context);
                EngineHost.Reset();
                Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
            }
            return screen.ToString();
        }

        /// <summary>
        /// Standard input for RunInProcess: the actions one a line, and the test's steps run in between.
        /// </summary>
        private sealed class ActionReader : TextReader
        {
            private readonly Queue<object> _actions;

            public ActionReader(object[] actions) { _actions = new Queue<object>(actions); }

            public override string ReadLine()
            {
                while (_actions.Count > 0 && _actions.Peek() is Action step)
                {
                    _actions.Dequeue();
                    step();
                }
                return _actions.Count > 0 ? (string)_actions.Dequeue() : null;
            }
        }

        /// <summary>
        /// What the billing service does after a payment for the product: it hands the purchase to
        /// the game's store listener, the store dialog. The stand-in never does; only this test code.
        /// </summary>
        private static void AnswerPaid(string productId)
        {
            var store = (IStoreListener)Singleton<ServiceManager>.Instance.Resolve<IGuiDisplayService>().Get(ViewNames.Store);
            const BindingFlags inner = BindingFlags.Instance | BindingFlags.NonPublic;
            object product = Activator.CreateInstance(typeof(Product), inner, null, new object[] { new ProductDefinition(productId, ProductType.NonConsumable) }, null);
            store.ProcessPurchase((PurchaseEventArgs)Activator.CreateInstance(typeof(PurchaseEventArgs), inner, null, new[] { product }, null));
        }

        [Fact]
        public void TheStoreListsTheItemsInOrderWithPricesAndNothingOwned()
        {
            var run = ExampleProgram.Run(ExampleProgram.NewDataFolder(), ToMainMenu.Concat(new[] { "click OpenStoreCommand", "show" }).ToArray());

            string store = After(run.Screen, "show");
            Assert.Contains("dialogs: Store", store);
            Assert.Contains("StoreEntries: 5 items", store);
            Assert.Contains("[0] Type=SolutionAllWorlds, PlatformProductID=solutions_all_worlds, Name=Solutions of all worlds", store);
            Assert.Contains("[4] Type=SolutionWorld4", store);
            Assert.Contains("Price=2.99, AlreadyBought=False, IsStoreReady=True", store);
            Assert.DoesNotContain("AlreadyBought=True", store);
        }

        [Fact]
        public void ABuyOverTheUnpaidBillingFailsAndTheLevelSolutionStaysLocked()
        {
            string folder = NewDataFolderWithWorld2Unlocked();

            var run = ExampleProgram.Run(folder, ToWorld2GameMenu.Concat(new[]
            {
                "click StartLevelSolutionCommand", "click ButtonCommand Buttons 0", "show",
                "click BuyStoreItemCommand StoreEntries 2", "show", "click ButtonCommand Buttons 0", "show",
                "click CloseCommand", "click CloseCommand", "click StartLevelSolutionCommand", "show"
            }).ToArray());

            Assert.Contains("dialogs: GameMenuDialog, Store", After(run.Screen, "click ButtonCommand Buttons 0"));
            Assert.Contains("Message = Buy for 0.99?", After(run.Screen, "click BuyStoreItemCommand"));
            Assert.Contains("Title = Purchase failed", After(run.Screen, "click ButtonCommand Buttons 0"));
            Assert.Contains("Message = The solution of this level is not yet yours. Open the store?", After(run.Screen, "click StartLevelSolutionCommand"));
            Assert.Equal("0", Query(folder, "SELECT COUNT(*) FROM StoreItems WHERE AlreadyBought <> 0"));
        }

        [Fact]
        public void RestoringPurchasesRestoresNothing()
        {
            string folder = ExampleProgram.NewDataFolder();

            var run = ExampleProgram.Run(folder, ToMainMenu.Concat(new[]
            {
                "click OpenStoreCommand", "click RestoreTransactionsCommand", "show", "click ButtonCommand Buttons 0", "show", "click CloseCommand", "show"
            }).ToArray());

            Assert.Contains("Message = Restore your earlier purchases?", After(run.Screen, "click RestoreTransactionsCommand"));
            Assert.Contains("Message = The restore is complete", After(run.Screen, "click ButtonCommand Buttons 0"));
            Assert.DoesNotContain("AlreadyBought=True", After(run.Screen, "click CloseCommand"));
            Assert.Equal("0", Query(folder, "SELECT COUNT(*) FROM StoreItems WHERE AlreadyBought <> 0"));
        }

        [Fact]
        public void APaidPurchaseIsStoredAsBoughtAndOwnsTheWorldsSolutionsFromTheNextStartOn()
        {
            string folder = NewDataFolderWithWorld2Unlocked();

            string paid = RunInProcess(folder, "click OpenStoreCommand", (Action)(() => AnswerPaid("solutions_world_2")), "frames 60", "show", "quit");

            Assert.Contains("Message = The purchase succeeded.", After(paid, "show"));
            Assert.Equal("solutions_world_2", Query(folder, "SELECT AndroidID FROM StoreItems WHERE AlreadyBought <> 0"));

            // The next start: the bought solution of world 2 is owned, no store is offered.
            var run = ExampleProgram.Run(folder, ToWorld2GameMenu.Concat(new[] { "click StartLevelSolutionCommand", "show" }).ToArray());
            Assert.Contains("Header = Level solution", After(run.Screen, "click StartLevelSolutionCommand"));
        }
    }
}
