/*
 * Main menu list item for one level. The constructor copies time, move, score and medal data from
 * a LevelData, formats the times as text and marks whether the level is playable and whether it
 * was the last one played. CalculatePosition then places the level button vertically from the
 * screen height and the level's order number, with odd and even levels following different curves.
 * All notifying setters raise a change only when the value differs.
 */
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.Gui;
using DominoRun.Storages;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using Taldaza.Unity.Storage;
using UnityEngine;

namespace DominoRun.Gui.MainMenu
{
    public class LevelContainer : BaseWorldLevelContainer
    {
        private string _aimTime;
        private string _bestTime;
        private int _aimMoves;
        private int _bestMoves;
        private int _score;
        private Medal _medal;
        private float _itemHeight;
        private float _offsetY;
        private string _medalName = string.Empty;

        #region Properties:
        public LevelData LevelData { get; private set; }

        /// <summary>
        /// Set once in the constructor with a fixed "by " prefix, so author X shows as "by X".
        /// </summary>
        public string Author { get; private set; }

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
            get { return _bestTime; }
        }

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
            get { return _bestMoves; }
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
            get { return _score; }
        }

        public Medal Medal
        {
            
            set
            {
                if (value != _medal)
                {
                    _medal = value;
                    NotifyPropertyChanged("Medal");

                    // MedalName holds the enum member name, such as Gold. Because it is set only
                    // on a change, it stays empty when the level's medal equals the default Medal
                    // value.
                    MedalName = value.ToString();
                }
            }
            get { return _medal; }
        }

        public string MedalName
        {
            get { return _medalName; }
            private set
            {
                if (value != _medalName)
                {
                    _medalName = value;
                    NotifyPropertyChanged("MedalName");
                }
            }
        }


        public float ItemHeight
        {
            
            set
            {
                if (value != _itemHeight)
                {
                    _itemHeight = value;
                    NotifyPropertyChanged("ItemHeight");
                    // Logs every real change of ItemHeight to the Unity console.
                    Debug.Log(string.Format("ItemHeight: {0}", value));
                }
            }
            get { return _itemHeight; }
        }

        public float OffsetY
        {
            
            set
            {
                if (value != _offsetY)
                {
                    _offsetY = value;
                    NotifyPropertyChanged("OffsetY");
                }
            }
            get { return _offsetY; }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Passes a null localization key to the base, and OnUpdateLocalization is empty, so Name
        /// keeps the raw level name in every language.
        /// </summary>
        public LevelContainer(ILocalizationService localizationService, LevelData levelData)
            : base(localizationService, null)
        {
            Update(levelData);
            Name = levelData.Name;
            Author = "by " + levelData.Author;
        }

        #endregion
        #region BaseContainer Overrides

        protected override void OnUpdateLocalization()
        {
        }
        #endregion

        #region Methods

        private void Update(LevelData levelData)
        {
            LevelData = levelData;

            AimTime = TimeToStringConverter.ToTimeString(levelData.AimTime);
            BestTime = TimeToStringConverter.ToTimeString(levelData.BestTime);
            AimMoves = levelData.AimMoves;
            BestMoves = levelData.BestMoves;
            Score = levelData.Score;
            // The stored medal number is cast straight to the Medal enum.
            Medal = (Medal)levelData.Medal;

            // Playability follows the level's unlock flag only.
            IsPlayable = levelData.IsUnlocked;
            // True when the saved last-played level ID in GameData equals this level's ID.
            IsLastPlayed = UnityStorageSingleton<GameData>.Instance.LastPlayedLevel == levelData.ID;
        }

        /// <summary>
        /// Sets only OffsetY; the local itemHeight is separate from the ItemHeight property, which
        /// stays unchanged. For screenHeight 1000: margin is 450, itemHeight is 67.5 and
        /// baseAbsoluteHeight is 382.5. OrderID 0 is even, so the seed is cos 0 = 1, basePos is
        /// 0.75 and OffsetY is 382.5 * 0.75 - 33.75 = 253.125.
        /// </summary>
        public void CalculatePosition(float screenHeight)
        {
            // Calculate the y base postion for the level button.
            // The base position is between -viewHeight/2 and viewHeight/2.
            float margin = screenHeight / 2 * 0.9f;
            float itemHeight = margin * 0.1f * 1.5f; // times 1.5 because we have to take the height of the button into account
            float baseAbsoluteHeight = margin - itemHeight; // The absolute height hold the min and max base position, while base pos is relative (0.0f - 1.0f)
            
            // Calculate the relative base position.
            // This results in a value between 0.0f and 1.0f.
            float radianSeed = LevelData.OrderID * 12 * Mathf.Deg2Rad;
            // Odd order IDs use sin(3 * radianSeed) and even ones use cos(radianSeed). For OrderID
            // 1, radianSeed is 12°, so the seed is sin 36° ≈ 0.588.
            float basePosSeed = LevelData.OrderID % 2 != 0
                                    ? Mathf.Sin(radianSeed * 3)
                                    : Mathf.Cos(radianSeed);
            float positionByArea = 0.0f;
            // With the seed in -1..1, basePos falls between 0.25 and 0.75; the OrderID 1 seed
            // gives about 0.647.
            float basePos = ((basePosSeed + 1) * 0.25f) + 0.25f + positionByArea;
            
            // Calculate the offset of the level button.
            // Don't confuse the offset with the height of the button.
            OffsetY = (baseAbsoluteHeight * basePos) - (itemHeight / 2);
        }
        #endregion
    }
}
