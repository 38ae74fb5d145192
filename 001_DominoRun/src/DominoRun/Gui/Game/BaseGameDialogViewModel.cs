/*
 * Base view model for the in-game dialogs: it shares the game view, its displayed info, the
 * tutorial manager and three commands among the dialogs built on it. OnBeginPostInit creates the
 * commands and resolves the tutorial manager, and OnShowing reads the tutorial and level solution
 * flags from that manager, so post-init has to run before the dialog is shown. Each command closes
 * the dialog with its own DialogResult, which the code that opened the dialog acts on. Starting a
 * level solution checks ownership of the current world or a free-level rule first, and otherwise
 * asks the player whether to open the store.
 */
using System.Windows.Input;
using DominoRun.Content;
using DominoRun.Gui.Dialogs;
using DominoRun.Tutorials;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;

namespace DominoRun.Gui.Game
{
    public abstract class BaseGameDialogViewModel : BaseDialogViewModel
    {
        #region Fields

        private GameView _gameViewModel;
        private DisplayedGameInfo _gameInfo;
        private bool _isLevelSolutionAvailable;
        private bool _isTutorialAvailable;

        #endregion

        #region Gui Properties

        /// <summary>
        /// Assigning a game view also takes over its GameInfo. Assigning null keeps the GameInfo
        /// that was already there.
        /// </summary>
        public GameView GameViewModel
        {
            get { return _gameViewModel; }
            set
            {
                if (value == _gameViewModel)
                {
                    return;
                }

                _gameViewModel = value;
                NotifyPropertyChanged("GameViewModel");

                if (value != null)
                {
                    GameInfo = value.GameInfo;
                }
            }
        }

        public DisplayedGameInfo GameInfo
        {
            get { return _gameInfo; }
            set
            {
                if (value == _gameInfo)
                {
                    return;
                }

                _gameInfo = value;
                NotifyPropertyChanged("GameInfo");
            }
        }

        /// <summary>
        /// Also notifies IsTutorialOrLevelSolutionAvailable, because that property is computed from
        /// this flag and has no setter of its own.
        /// </summary>
        public bool IsLevelSolutionAvailable
        {
            get { return _isLevelSolutionAvailable; }
            set
            {
                if (value != _isLevelSolutionAvailable)
                {
                    _isLevelSolutionAvailable = value;
                    NotifyPropertyChanged("IsLevelSolutionAvailable");
                    NotifyPropertyChanged("IsTutorialOrLevelSolutionAvailable");
                }
            }
        }

        public bool IsTutorialAvailable
        {
            get { return _isTutorialAvailable; }
            set
            {
                if (value != _isTutorialAvailable)
                {
                    _isTutorialAvailable = value;
                    NotifyPropertyChanged("IsTutorialAvailable");
                    NotifyPropertyChanged("IsTutorialOrLevelSolutionAvailable");
                }
            }
        }

        /// <summary>
        /// Computed on every read from the two flags above, whose setters raise its change
        /// notification.
        /// </summary>
        public bool IsTutorialOrLevelSolutionAvailable
        {
            get { return IsLevelSolutionAvailable || IsTutorialAvailable; }
        }

        #endregion

        #region Properties

        public TutorialManager TutorialManager { get; private set; }
        #endregion

        #region Commands

        public ICommand GoToMenuCommand { get; private set; }
        public ICommand RestartCommand { get; private set; }
        public ICommand StartLevelSolutionCommand { get; private set; }

        #endregion

        #region Ctor

        protected BaseGameDialogViewModel()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes both flags each time the dialog is shown, because tutorial availability can
        /// change between showings.
        /// </summary>
        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            IsLevelSolutionAvailable = TutorialManager.IsLevelSolutionAvailable;
            IsTutorialAvailable = TutorialManager.IsTutorialAvailable;
        }


        #endregion

        #region Helper Methods

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            GoToMenuCommand = new RelayCommand(OnGoToMenuCommand);
            RestartCommand = new RelayCommand(OnRestartCommand);
            StartLevelSolutionCommand = new RelayCommand(OnStartLevelSolutionCommand);
            // Resolved here rather than in the constructor, so TutorialManager is null until
            // post-init has run.
            TutorialManager = Singleton<ServiceManager>.Instance.Resolve<TutorialManager>();
        }

        /// <summary>
        /// For world ID 1, only levels with OrderID 1 to 5 are free: OrderID 3 returns true and
        /// OrderID 6 returns false. Every level in world ID 998 is also free.
        /// </summary>
        private bool IsLevelSolutionFree()
        {
            // World 1
            if (Singleton<GameConfig>.Instance.CurrentWorld.ID == 1 &&
                Singleton<GameConfig>.Instance.CurrentLevel.OrderID >= 1 &&
                Singleton<GameConfig>.Instance.CurrentLevel.OrderID <= 5)
            {
                return true;
            }

            if (Singleton<GameConfig>.Instance.CurrentWorld.ID == 998)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Dialog Callbacks

        /// <summary>
        /// Only a Yes answer opens the store. The store modal is shown after a 0.2 second wait run
        /// through the coroutine scheduler, not straight from this callback.
        /// </summary>
        private void HandleOpenStoreDialogResult(DialogResult dialogResult)
        {
            if (dialogResult == DialogResult.Yes)
            {
                SingletonBehaviour<CoroutineScheduler>.Instance.StartCoroutine(Coroutines.WaitThenExecute(0.2f, () => GuiDisplayService.ShowModal(ViewNames.Store)));
            }
        }

        #endregion

        #region Commands Methods

        private void OnGoToMenuCommand(object obj)
        {
            Close(DialogResult.Custom1);
        }

        private void OnRestartCommand(object obj)
        {
            Close(DialogResult.Custom2);
        }

        private void OnStartLevelSolutionCommand(object obj)
        {
            // Ownership of the world is checked first. The free-level rule is checked only when
            // the world is not owned.
            if (Singleton<ContentManager>.Instance.IsLevelSolutionWorldOwned(Singleton<GameConfig>.Instance.CurrentWorld.ID) || IsLevelSolutionFree())
            {
                Close(DialogResult.Custom9);
            }
            else
            {
                // Does not close the dialog. It shows a Yes/No purchase prompt whose result goes
                // to HandleOpenStoreDialogResult.
                GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("Game_BuyLevelSolution_Title", "Game_BuyLevelSolution_Desc", true, new[] { DialogResult.Yes, DialogResult.No }), HandleOpenStoreDialogResult);
            }
        }

        private bool OnCanStartLevelSolutionCommand(object obj)
        {
            return TutorialManager.IsLevelSolutionAvailable;
        }

        #endregion
    }
}
