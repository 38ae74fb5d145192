/*
 * Win dialog that counts the level score up from zero, with the medal for the running value shown
 * along the way. After the dialog is shown, OnUpdate waits 0.2 seconds, then starts a count that
 * updates at most once every 0.05 seconds. It follows an ease-out curve over a time set by the
 * size of the score, until the shown score reaches the real one. The count can be ended early by
 * the stop command or by closing the dialog, and either way the final score and medal are shown
 * and the looping tick sound is stopped. Each change of the shown medal plays that medal's sound
 * and the star storyboard.
 */
using DominoRun.Data;
using DominoRun.Gui.Dialogs;
using Noesis;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Controls;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Services.Audio;
using System.Windows.Input;

namespace DominoRun.Gui.Game
{
    [UserControlSource("Assets/[Gui]/Game/Dialogs/WinDialog/WinDialogView.xaml")]
    public class WinDialogView : BaseGameDialogViewModel, IWinDialogViewModel
    {
        #region Fields

        /// <summary>
        /// Delay left before counting starts. Only values above zero are counted down in OnUpdate.
        /// </summary>
        private float _timeToStart = 0;
        /// <summary>
        /// Time since the count started. It is divided by _winMaxCounterTime to get the progress
        /// ratio.
        /// </summary>
        private float _winCounterTime;
        /// <summary>
        /// Time gathered since the last shown update. It limits the updates to about one every 0.05
        /// seconds.
        /// </summary>
        private float _winDeltaTime;
        private float _winMaxCounterTime;
        private Canvas _canvas;
        private StarsDisplayManager _starsDisplayManager;
        private ImageViewbox _starImageViewBox;
        private Storyboard _starChangeStoryboard;
        private ISoundClip _guiWinTickSound;

        #endregion

        #region Properties

        public override string Key
        {
            get { return ViewNames.GameWonDialog; }
        }
        
        #endregion

        #region Gui properties

        public ICommand NextLevelCommand { get; private set; }
        public ICommand StopScoreCountingCommand { get; private set; }

        private bool _isUpdatingWinScorePoints;

        public bool IsUpdatingWinScorePoints
        {
            get { return _isUpdatingWinScorePoints; }
            set
            {
                if (value != _isUpdatingWinScorePoints)
                {
                    _isUpdatingWinScorePoints = value;
                    NotifyPropertyChanged("IsUpdatingWinScorePoints");
                }
            }
        }

        /// <summary>
        /// Starts as an empty string and then holds the enum name of the shown medal, for example
        /// "Gold" for Medal.Gold.
        /// </summary>
        private string _displayedMedalName = string.Empty;

        private int _displayedWinScore;

        public int DisplayedWinScore
        {
            get { return _displayedWinScore; }
            set
            {
                if (value != _displayedWinScore)
                {
                    _displayedWinScore = value;
                    NotifyPropertyChanged("DisplayedWinScore");
                }
            }
        }

        private Medal _displayedWinMedal;

        public Medal DisplayedWinMedal
        {
            get { return _displayedWinMedal; }
            set
            {
                if (value != _displayedWinMedal)
                {
                    _displayedWinMedal = value;
                    NotifyPropertyChanged("DisplayedWinMedal");

                    // Every medal change, including the reset to None in OnShowing, goes through
                    // OnMedalChanged.
                    DisplayedMedalName = value.ToString();
                    OnMedalChanged(value);
                }
            }
        }

        public string DisplayedMedalName
        {
            get { return _displayedMedalName; }
            private set
            {
                if (value != _displayedMedalName)
                {
                    _displayedMedalName = value;
                    NotifyPropertyChanged("DisplayedMedalName");
                }
            }
        }

        private int _moves;

        public int Moves
        {
            get { return _moves; }
            set
            {
                if (value != _moves)
                {
                    _moves = value;
                    NotifyPropertyChanged("Moves");
                }
            }
        }

        private string _time;

        public string Time
        {
            get { return _time; }
            set
            {
                if (value != _time)
                {
                    _time = value;
                    NotifyPropertyChanged("Time");
                }
            }
        }

        #endregion

        #region Ctor

        public WinDialogView()
        {
        }

        #endregion

        #region Helper Methods

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            _canvas = FindName("StarsCanvas") as Canvas;
            _starImageViewBox = FindName("StarImage") as ImageViewbox;
            _starChangeStoryboard = TryFindResource("StarChangeStoryboard") as Storyboard;

            // Created from the "StarsCanvas" element found above, so the XAML has to define it.
            _starsDisplayManager = new StarsDisplayManager(_canvas);

            NextLevelCommand = new RelayCommand(OnNextLevelCommand, OnCanNextLevelCommand);
            StopScoreCountingCommand = new RelayCommand(OnStopScoreCountingCommand);

            // Cleared so that no showing or closing sound is kept for this dialog.
            ShowingSound = null;
            ClosingSound = null;
        }

        #endregion

        #region Public Methods

        public override void OnShowing(GuiDisplayContext guiDisplayContext)
        {
            base.OnShowing(guiDisplayContext);

            // Resetting to None plays no sound and starts no storyboard, because OnMedalChanged
            // plays only for the four named medals and begins the storyboard only above None.
            DisplayedWinScore = 0;
            DisplayedWinMedal = Medal.None;
            // Moves and time are copied once, when the dialog is shown, from the game view's
            // displayed info. This needs GameViewModel to be set beforehand.
            Moves = GameViewModel.GameInfo.CurrentMoves;
            Time = GameViewModel.GameInfo.CurrentTimeString;
        }

        public override void OnShown(GuiDisplayContext guiDisplayContext)
        {
            base.OnShown(guiDisplayContext);

            // Starts the countdown that OnUpdate uses to begin counting, 0.2 seconds after the
            // dialog is shown.
            _timeToStart = 0.2f;
        }


        public override void OnClosing()
        {
            base.OnClosing();

            // Closing during the count shows the final values right away and stops the tick sound.
            if (IsUpdatingWinScorePoints)
            {
                StopWinScoreUpdate();
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            if (_timeToStart > 0)
            {
                _timeToStart -= deltaTime;

                if (_timeToStart <= 0)
                {
                    StartWinScoreUpdate();
                }
            }
            _starsDisplayManager.Update(deltaTime);
            UpdateWinScore(deltaTime);
        }

        public void StartWinScoreUpdate()
        {
            if (GameViewModel == null)
            {
                return;
            }

            IsUpdatingWinScorePoints = true;

            _winCounterTime = 0;
            // For example, a score of 2000 falls in the up-to-2500 band, so the count lasts 2.5
            // seconds.
            _winMaxCounterTime = CalculateMaxCounterTime(GameViewModel.GameField.Score.Score);

            // The handle is kept so StopWinScoreUpdate can stop this sound.
            _guiWinTickSound = AudioService.Sound.Play("Gui Win Tick");
        }

        private void StopWinScoreUpdate()
        {
            if (GameViewModel == null)
            {
                return;
            }

            DisplayedWinScore = GameViewModel.GameField.Score.Score;
            DisplayedWinMedal = GameViewModel.GameField.Score.Medal;

            IsUpdatingWinScorePoints = false;
            
            if (_guiWinTickSound != null)
            {
                _guiWinTickSound.Stop();
            }
        }

        /// <summary>
        /// Bands, each including its upper bound: up to 100 takes 1 second, up to 1000 takes 2, up
        /// to 2500 takes 2.5, up to 4500 takes 3, and anything above takes 3.5 seconds.
        /// </summary>
        private float CalculateMaxCounterTime(float score)
        {
            if (score <= 100)
            {
                return 1.0f;
            }

            if (score <= 1000)
            {
                return 2.0f;
            }

            if (score <= 2500)
            {
                return 2.5f;
            }

            if (score <= 4500)
            {
                return 3.0f;
            }

            return 3.5f;
        }

        private void UpdateWinScore(float deltaTime)
        {
            if (!IsUpdatingWinScorePoints)
            {
                return;
            }

            _winDeltaTime += deltaTime;
            _winCounterTime += deltaTime;

            // For a score of 2000 with a 2.5 second count, the update 1.25 seconds in uses a ratio
            // of 0.5, and the score shown is 2000 times the eased value of that ratio.
            if (_winDeltaTime > 0.05f)
            {
                _winDeltaTime = 0;

                float winTimeRatio = _winCounterTime / _winMaxCounterTime;
                float easeValue = Easing.EaseOut(winTimeRatio, EasingType.Sine);

                DisplayedWinScore = (int)(GameViewModel.GameField.Score.Score * easeValue);
                // The medal is worked out from the shown score, so the medals appear in turn while
                // the count rises, each with its own sound.
                DisplayedWinMedal = ScoreCalculator.CalculateMedal(DisplayedWinScore);

                // A score of 0 ends the count at the first update, because the shown 0 is already
                // at least 0.
                if (DisplayedWinScore >= GameViewModel.GameField.Score.Score)
                {
                    StopWinScoreUpdate();
                }
            }
        }

        private void OnMedalChanged(Medal medal)
        {
            switch (medal)
            {
                case Medal.Bronze:
                    AudioService.Sound.PlayAndForget("Star Bronze");
                    break;
                case Medal.Silver:
                    AudioService.Sound.PlayAndForget("Star Silver");
                    break;
                case Medal.Gold:
                    AudioService.Sound.PlayAndForget("Star Gold");
                    break;
                case Medal.Platinum:
                    AudioService.Sound.PlayAndForget("Star Platinum");
                    break;
            }

            // The storyboard runs for every medal above None, whichever of the four it is.
            if (medal > Medal.None)
            {
                _starChangeStoryboard.Begin(this);
            }

        }

        #endregion

        #region Commands Methods

        private void OnNextLevelCommand(object obj)
        {
            Close(DialogResult.Custom4);
        }

        private bool OnCanNextLevelCommand(object obj)
        {
            // Can run only while a game view is set and reports that a next level is available.
            return GameViewModel != null && GameViewModel.IsNextLevelAvailable;
        }

        private void OnStopScoreCountingCommand(object obj)
        {
            StopWinScoreUpdate();
        }

        #endregion
    }
}
