/*
 * Holds the level name, timer, move, score and medal values that the game screen binds to, and
 * raises a property change for each value that changes. Load clears the current, aim and best
 * times and moves, then copies the aim, best, score and medal values from the level record and
 * builds the level name. SubscribeToEvents attaches handlers to the game field's timer and logic,
 * so the running time and move count follow play and the best values are refreshed on a win.
 * UnsubscribeFromEvents removes the same three handlers and should be paired with each subscribe.
 * GameField and the localization service are set only by the public constructor, and the methods
 * that use them need it.
 */
using DominoRun.Data;
using DominoRun.Data.Embedded;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui
{
    public class DisplayedGameInfo : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// While true, the three time setters notify and rebuild their strings even when the value
        /// is unchanged. Reset turns it on and then off again.
        /// </summary>
        private bool _overrideTimes;

        #endregion

        #region Backing Fields

        private string _levelName;

        private float _currentTime;
        private float _aimTime;
        private float _bestTime;

        private string _currentTimeString;
        private string _aimTimeString;
        private string _bestTimeString;

        private int _currentMoves;
        private int _aimMoves;
        private int _bestMoves;

        private int _score;

        private Medal _bestMedal;

        #endregion

        #region GUI Properties

        public string LevelName
        {
            get { return _levelName; }
            set
            {
                if (value != _levelName)
                {
                    _levelName = value;
                    NotifyPropertyChanged("LevelName");
                }
            }
        }

        public float CurrentTime
        {
            get { return _currentTime; }
            set
            {
                // The flag matters on a fresh instance: _currentTime starts at 0 and
                // _currentTimeString at null, so without it, CurrentTime = 0 would be skipped and
                // the string would stay null.
                if (value != _currentTime || _overrideTimes)
                {
                    _currentTime = value;
                    NotifyPropertyChanged("CurrentTime");

                    // The formatted string is set after the number, so a view bound to either one
                    // sees matching values once both notifications have fired.
                    CurrentTimeString = TimeToStringConverter.ToTimeString(value);
                }
            }
        }

        public float AimTime
        {
            get { return _aimTime; }
            set
            {
                if (value != _aimTime || _overrideTimes)
                {
                    _aimTime = value;
                    NotifyPropertyChanged("AimTime");

                    AimTimeString = TimeToStringConverter.ToTimeString(value);
                }
            }
        }

        public float BestTime
        {
            get { return _bestTime; }
            set
            {
                if (value != _bestTime || _overrideTimes)
                {
                    _bestTime = value;
                    NotifyPropertyChanged("BestTime");

                    BestTimeString = TimeToStringConverter.ToTimeString(value);
                }
            }
        }

        /// <summary>
        /// Set by the CurrentTime setter. A direct write can leave it out of step with CurrentTime
        /// until the next time change.
        /// </summary>
        public string CurrentTimeString
        {
            get { return _currentTimeString; }
            set
            {
                if (value != _currentTimeString)
                {
                    _currentTimeString = value;
                    NotifyPropertyChanged("CurrentTimeString");
                }
            }
        }

        public string AimTimeString
        {
            get { return _aimTimeString; }
            set
            {
                if (value != _aimTimeString)
                {
                    _aimTimeString = value;
                    NotifyPropertyChanged("AimTimeString");
                }
            }
        }

        public string BestTimeString
        {
            get { return _bestTimeString; }
            set
            {
                if (value != _bestTimeString)
                {
                    _bestTimeString = value;
                    NotifyPropertyChanged("BestTimeString");
                }
            }
        }

        public int CurrentMoves
        {
            get { return _currentMoves; }
            set
            {
                if (value != _currentMoves)
                {
                    _currentMoves = value;
                    NotifyPropertyChanged("CurrentMoves");
                }
            }
        }

        public int AimMoves
        {
            get { return _aimMoves; }
            set
            {
                if (value != _aimMoves)
                {
                    _aimMoves = value;
                    NotifyPropertyChanged("AimMoves");
                }
            }
        }

        public int BestMoves
        {
            get { return _bestMoves; }
            set
            {
                if (value != _bestMoves)
                {
                    _bestMoves = value;
                    NotifyPropertyChanged("BestMoves");
                }
            }
        }

        public int Score
        {
            get { return _score; }
            set
            {
                if (value != _score)
                {
                    _score = value;
                    NotifyPropertyChanged("Score");
                }
            }
        }

        public Medal BestMedal
        {
            get { return _bestMedal; }
            set
            {
                if (value != _bestMedal)
                {
                    _bestMedal = value;
                    NotifyPropertyChanged("BestMedal");
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Resolved from the service manager in the public constructor, and used only to build the
        /// level name.
        /// </summary>
        private ILocalizationService LocalizationService { get; set; }
        public GameField GameField { get; private set; }
        
        #endregion

        #region Ctor

        /// <summary>
        /// Leaves GameField and LocalizationService null, so Load with a standard, free or paid
        /// world and SubscribeToEvents need an instance from the other constructor.
        /// </summary>
        internal DisplayedGameInfo()
        {
        }

        public DisplayedGameInfo(GameField gameField)
        {
            GameField = gameField;
            LocalizationService = Taldaza.Singleton<Taldaza.ServiceManager>.Instance.Resolve<ILocalizationService>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reset runs first so the time strings are rebuilt even when the loaded times equal the
        /// old ones. Score and BestMedal are not cleared by Reset and are set here directly.
        /// </summary>
        public void Load(LevelData level, WorldData world)
        {                        
            Reset();
            
            AimTime = level.AimTime;
            BestTime = level.BestTime;
            AimMoves = level.AimMoves;
            BestMoves = level.BestMoves;
            Score = level.Score;
            // Casts the stored medal value straight to the enum, with no range check.
            BestMedal = (Medal)level.Medal;

            UpdateLevelName(level, world);
        }

        public void Reset()
        {
            // Switched on for the duration of the writes below, so each time setter notifies and
            // rebuilds its string even when the time is already 0.
            _overrideTimes = true;

            CurrentTime = 0;
            AimTime = 0;
            BestTime = 0;
            CurrentMoves = 0;
            AimMoves = 0;
            BestMoves = 0;

            _overrideTimes = false;
        }

        /// <summary>
        /// Each call adds another set of handlers, so calling it twice without
        /// UnsubscribeFromEvents makes every event update the values twice.
        /// </summary>
        public void SubscribeToEvents()
        {
            GameField.Timer.TimeChanged += Timer_TimeChanged;
            GameField.Logic.CurrentMovesChanged += Logic_CurrentMovesChanged;
            GameField.Logic.LevelWon += Logic_LevelWon;
        }

        public void UnsubscribeFromEvents()
        {
            GameField.Timer.TimeChanged -= Timer_TimeChanged;
            GameField.Logic.CurrentMovesChanged -= Logic_CurrentMovesChanged;
            GameField.Logic.LevelWon -= Logic_LevelWon;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// For a world that passes IsStandardOrFreeOrPaid, the localized world title is put in
        /// front. For example, world ID 3 with level "7" gives the localized text of
        /// "World_3_Title" followed by " 7". Any other world shows only the level name.
        /// </summary>
        private void UpdateLevelName(LevelData level, WorldData world)
        {
            if (world.IsStandardOrFreeOrPaid())
            {
                LevelName = LocalizationService.Localize("World_" + world.ID + "_Title") + " " + level.Name;
            }
            else
            {
                LevelName = level.Name;
            }
        }

        #endregion

        #region EventHandlers

        void Timer_TimeChanged(GameFieldTimer gameFieldTimer, float currentTime)
        {
            CurrentTime = currentTime;
        }

        private void Logic_CurrentMovesChanged(int currentMoves)
        {
            CurrentMoves = currentMoves;
        }

        /// <summary>
        /// Reads the best values from the game field's score after a win instead of from the event
        /// arguments.
        /// </summary>
        private void Logic_LevelWon(object sender, LevelWonEventArgs e)
        {
            BestMoves = GameField.Score.BestMoves;
            BestTime = GameField.Score.BestTime;
        }

        #endregion
    }
}
