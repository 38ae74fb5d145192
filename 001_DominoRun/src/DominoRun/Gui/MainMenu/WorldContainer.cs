/*
 * Main menu list item for one world. It copies the level count, medal tallies and score from
 * WorldData, records the theme, and works out whether the world is playable, was last played and
 * has a leaderboard. Its title is localized from the world ID, which the constructor hands to the
 * base class as the localization key.
 */
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.Storages;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Storage;
using Noesis;

namespace DominoRun.Gui.MainMenu
{
    public class WorldContainer : BaseWorldLevelContainer
    {
        private bool _isLastElement;
        #region Properties
        public WorldData WorldData { get; private set; }
        /// <summary>
        /// Apart from IsLastElement, the properties here raise no change notification, so values
        /// assigned after construction are not pushed to bindings.
        /// </summary>
        public Theme Theme { get; set; }
        public string ThemeID { get; private set; }
        public WorldType WorldType { get; private set; }
        public int NumberOfLevels { get; set; }

        public int NoMedals { get; set; }
        public int BronzeMedals { get; set; }
        public int SilverMedals { get; set; }
        public int GoldMedals { get; set; }
        public int PlatinumMedals { get; set; }
        public int Score { get; set; }

        public string LeaderboardID { get; private set; }
        public bool HasLeaderboard { get; private set; }

        public bool IsLastElement
        {
            
            set
            {
                if (value != _isLastElement)
                {
                    _isLastElement = value;
                    NotifyPropertyChanged("IsLastElement");
                }
            }
            get { return _isLastElement; }
        }
        #endregion

        #region Constructors

        public WorldContainer(ILocalizationService localizationService, WorldData worldData, Theme theme)
            : base(localizationService, worldData.ID.ToString())
        {
            Update(worldData);

            Theme = theme;
            ThemeID = theme.ID.ToString();

            UnityEngine.Debug.Log(string.Format("World: {0}, Theme: {1}", worldData.ID, theme.ID));
        }
        #endregion

        #region BaseContainer Overrides
        protected override void OnUpdateLocalization()
        {
            // For world ID 3, the title key is World_3_Title.
            Name = Localization.Localize("World_" + LocalizationKey + "_Title");
        }
        #endregion

        #region Methods

        private void Update(WorldData worldData)
        {
            WorldData = worldData;

            WorldType = (WorldType) worldData.WorldType;
            NumberOfLevels = worldData.LevelCount;

            NoMedals = worldData.NoMedals;
            BronzeMedals = worldData.BronzeMedals;
            SilverMedals = worldData.SilverMedals;
            GoldMedals = worldData.GoldMedals;
            PlatinumMedals = worldData.PlatinumMedals;
            Score = worldData.Score;
            
            // Only unlocked worlds of type Free, Standard or Paid are playable; any other type
            // stays unplayable even when unlocked.
            IsPlayable = worldData.IsUnlocked &&
                        (WorldType == WorldType.Free ||
                         WorldType == WorldType.Standard ||
                         WorldType == WorldType.Paid);
            // True when the saved last-played world ID in GameData equals this world's ID.
            IsLastPlayed = UnityStorageSingleton<GameData>.Instance.LastPlayedWorld == worldData.ID;

            LeaderboardID = worldData.GetPlatformLeaderboardID();
            // A leaderboard needs both a non-empty platform leaderboard ID and one of the same
            // three world types.
            HasLeaderboard = !string.IsNullOrEmpty(LeaderboardID) &&
                             (WorldType == WorldType.Standard ||
                              WorldType == WorldType.Free ||
                              WorldType == WorldType.Paid);
        }
        #endregion
    }
}
