/*
 * Abstract bindable holder for a level's name, author, medal, target time and target moves, shared
 * by level list items. It passes a null localization key and does nothing on localization updates.
 * Subclasses copy their level data in through OnUpdateData. Setters notify only on a real change,
 * and setting Medal also refreshes the MedalName text.
 */
using DominoRun.Data;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui
{
    public abstract class BaseLevelContainer : BaseContainer
    {
        #region Properties

        private string _name;
        public string Name
        {
            set
            {
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
            get
            {
                return _name;
            }
        }

        private string _author;
        public string Author
        {
            
            set
            {
                if (value != _author)
                {
                    _author = value;
                    NotifyPropertyChanged("Author");
                }
            }
            get
            {
                return _author;
            }
        }


        private Medal _medal;
        private string _medalName = string.Empty;
        public Medal Medal
        {
            
            set
            {
                if (value != _medal)
                {
                    _medal = value;
                    NotifyPropertyChanged("Medal");

                    // MedalName is the enum member's name, for example Gold for Medal.Gold.
                    // Because it is set only on a change, it stays empty until Medal takes a value
                    // other than its default.
                    MedalName = value.ToString();
                }
            }
            get { return _medal; }
        }

        public string MedalName
        {
            get { return _medalName; }
            // Private setter: MedalName changes only through Medal.
            private set
            {
                if (value != _medalName)
                {
                    _medalName = value;
                    NotifyPropertyChanged("MedalName");
                }
            }
        }

        /// <summary>
        /// AimTime holds already formatted text, not a numeric time.
        /// </summary>
        private string _aimTime;
        public string AimTime
        {
            
            set
            {
                if (value != _aimTime)
                {
                    _aimTime = value;
                    NotifyPropertyChanged("AimTime");
                }
            }
            get { return _aimTime; }
        }

        private int _aimMoves;
        public int AimMoves
        {
            
            set
            {
                if (value != _aimMoves)
                {
                    _aimMoves = value;
                    NotifyPropertyChanged("AimMoves");
                }
            }
            get { return _aimMoves; }
        }
        #endregion
        #region Constructors

        protected BaseLevelContainer(ILocalizationService localizationService)
            : base(localizationService, null)
        {
        }

        #endregion

        #region Methods

        protected override void OnUpdateLocalization()
        {
            // No localization needed here.
        }

        /// <summary>
        /// Subclasses implement this to copy fields from their level into the properties above;
        /// nothing in this class calls it.
        /// </summary>
        protected abstract void OnUpdateData();

        #endregion
    }
}
