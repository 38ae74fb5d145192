/*
 * Bindable list item for a user-made level. The constructor keeps the LevelData and calls
 * OnUpdateData. OnUpdateData copies name, author, medal, target and best moves and times, and
 * score into notifying properties, formatting both times as text. It also records the level's
 * theme ID and whether the level has a server copy.
 */
using DominoRun.Data;
using DominoRun.Data.Embedded;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui
{
    public class UserLevelContainer : BaseLevelContainer
    {
        private int _bestMoves;
        private string _bestTime;
        private int _score;
        private bool _existsOnServer;

        #region Properties
        public LevelData Level { get; private set; }
        /// <summary>
        /// Plain auto-property without notification; only OnUpdateData refreshes it.
        /// </summary>
        public long ThemeID { get; private set; }

        public int BestMoves
        {
            set
            {
                if (value != _bestMoves)
                {
                    _bestMoves = value;
                    NotifyPropertyChanged("BestMoves");
                }
            }
            get
            {
                return _bestMoves;
            }
        }

        public string BestTime
        {
            set
            {
                if (value != _bestTime)
                {
                    _bestTime = value;
                    NotifyPropertyChanged("BestTime");
                }
            }
            get
            {
                return _bestTime;
            }
        }

        public int Score
        {
            set
            {
                if (value != _score)
                {
                    _score = value;
                    NotifyPropertyChanged("Score");
                }
            }
            get
            {
                return _score;
            }
        }

        public bool ExistsOnServer
        {
            set
            {
                if (value != _existsOnServer)
                {
                    _existsOnServer = value;
                    NotifyPropertyChanged("ExistsOnServer");
                }
            }
            get
            {
                return _existsOnServer;
            }
        }
        #endregion

        #region Constructors

        public UserLevelContainer(ILocalizationService localizationService, LevelData level)
            : base(localizationService)
        {
            // Level is assigned first because OnUpdateData reads every value from it.
            Level = level;
            OnUpdateData();
        }

        #endregion
        #region BaseLevelContainer Overrides

        protected override void OnUpdateData()
        {
            ThemeID = Level.ThemeID;
            Name = Level.Name;
            Author = Level.Author;
            // The stored medal number is cast to Medal, which also sets MedalName in the base
            // class.
            Medal = (Medal) Level.Medal;
            AimMoves = Level.AimMoves;
            AimTime = TimeToStringConverter.ToTimeString(Level.AimTime);
            BestMoves = Level.BestMoves;
            BestTime = TimeToStringConverter.ToTimeString(Level.BestTime);
            Score = Level.Score;
            // A ReferenceID of zero or below means no server copy; any positive ID sets
            // ExistsOnServer to true.
            ExistsOnServer = Level.ReferenceID > 0;
        }
        #endregion
    }
}
