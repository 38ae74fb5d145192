/*
 * Wraps a server level for display in a level list, exposing its name, author, aim values, rating
 * and vote count as bindable properties. A level arrives either as webservice LevelData, copied
 * field by field into a new ServerLevelData, or as an existing ServerLevelData used as is. Both
 * constructors then run OnUpdateData to fill the properties from Level. IsInLocalDB and
 * IsDownloading are change-notifying flags that this class holds but never sets.
 */
using DominoRun.Data.Server;
using DominoRun.Data.Webservice;

using UnityEngine;

using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui.MainMenu
{
    public class ServerLevelContainer : BaseLevelContainer
    {
        #region public properties

        public ServerLevelData Level { get; private set; }
        public long ThemeID { get; private set; } 
        #endregion

        #region dataProperties

        private float _averageRating;
        public float AverageRating 
        { 
            get { return this._averageRating; }
            set
            {
                // Setters here notify only on a real change. Float comparison is exact, so any
                // difference in the rating raises a notification.
                if (value != this._averageRating)
                {
                    this._averageRating = value;
                    this.NotifyPropertyChanged("AverageRating");
                }
            }
        }

        private int _ratingVotes;
        public int RatingVotes
        {
            get { return this._ratingVotes; }
            set
            {
                if (value != this._ratingVotes)
                {
                    this._ratingVotes = value;
                    this.NotifyPropertyChanged("RatingVotes");
                }
            }
        }

        bool _isInLocalDB;
        public bool IsInLocalDB
        {
            get { return this._isInLocalDB; }
            set
            {
                if (value != this._isInLocalDB)
                {
                    this._isInLocalDB = value;
                    this.NotifyPropertyChanged("IsInLocalDB");
                }
            }
        }

        private bool _isDownloading;
        public bool IsDownloading
        {
            get { return this._isDownloading; }
            set
            {
                if (value != this._isDownloading)
                {
                    this._isDownloading = value;
                    this.NotifyPropertyChanged("IsDownloading");
                }
            }
        }
        #endregion

        #region constructors
        public ServerLevelContainer(ILocalizationService localizationService, LevelData webserviceLevelData) :
            base(localizationService)
        {
            // Copies the webservice fields into a ServerLevelData, so Level has the same type
            // whichever constructor ran. Any ServerLevelData members not listed here keep their
            // default values.
            this.Level = new ServerLevelData() { Author = webserviceLevelData.Author, AverageRating = webserviceLevelData.AverageRating, Description = webserviceLevelData.Description, AimTime = webserviceLevelData.AimTime, ID = webserviceLevelData.ID, IsUnlocked = webserviceLevelData.IsUnlocked, MaxPushes = webserviceLevelData.MaxPushes, AimMoves = webserviceLevelData.AimMoves, Name = webserviceLevelData.Name, OrderID = webserviceLevelData.OrderID, RatingVotes = webserviceLevelData.RatingVotes, SizeX = webserviceLevelData.SizeX, SizeY = webserviceLevelData.SizeY, ThemeID = webserviceLevelData.ThemeID, WorldID = webserviceLevelData.WorldID };
            this.OnUpdateData();
        }

        public ServerLevelContainer(ILocalizationService localizationService, ServerLevelData level) :
            base(localizationService)
        {
            this.Level = level;
            this.OnUpdateData();
        }

        #endregion

        #region overridden methods

        /// <summary>
        /// Copies Level's values into the displayed properties, with AimTime turned into a display
        /// string by TimeToStringConverter. Changes made to Level afterwards only show once this
        /// runs again.
        /// </summary>
        protected override void OnUpdateData()
        {
            this.ThemeID = this.Level.ThemeID;
            this.Name = this.Level.Name;
            this.Author = this.Level.Author;
            this.AimTime = TimeToStringConverter.ToTimeString(this.Level.AimTime);
            this.AimMoves = this.Level.AimMoves;
            this.AverageRating = this.Level.AverageRating;
            this.RatingVotes = this.Level.RatingVotes;
        }
        #endregion

    }
}
