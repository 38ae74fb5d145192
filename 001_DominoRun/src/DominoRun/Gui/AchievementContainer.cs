/*
 * Bindable view model for one achievement. The constructor copies unlock state, progress and
 * unlock time from an Achievement, and UpdateLocalization later fills the name and description
 * from the localization key. Each notifying setter raises a change only when the value actually
 * differs.
 */
using System;
using Taldaza.Unity.Data;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;

namespace DominoRun.Gui
{
    public class AchievementContainer : BaseContainer
    {
        /// <summary>
        /// Name and Description stay null until UpdateLocalization is called on the base class,
        /// because the constructor does not call it.
        /// </summary>
        private string _name;
        private string _description;
        private long _currentValue;
        private long _maxValue;
        private bool _isUnlocked;
        private string _unlockedTimestamp;

        #region Properties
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
            get { return _name; }
        }

        public string Description
        {
            set
            {
                if (value != _description)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
            get { return _description; }
        }

        /// <summary>
        /// Plain auto-property with no change notification, so bindings do not see later
        /// assignments.
        /// </summary>
        public float DisplayDuration { set; get; }

        /// <summary>
        /// CurrentValue and MaxValue hold the progress pair exactly as copied from the achievement;
        /// no clamping is done.
        /// </summary>
        public long CurrentValue
        {
            set
            {
                if (value != _currentValue)
                {
                    _currentValue = value;
                    NotifyPropertyChanged("CurrentValue");
                }
            }
            get { return _currentValue; }
        }

        public long MaxValue
        {
            set
            {
                if (value != _maxValue)
                {
                    _maxValue = value;
                    NotifyPropertyChanged("MaxValue");
                }
            }
            get { return _maxValue; }
        }

        public bool IsUnlocked
        {
            set
            {
                if (value != _isUnlocked)
                {
                    _isUnlocked = value;
                    NotifyPropertyChanged("IsUnlocked");
                }
            }
            get { return _isUnlocked; }
        }

        public string UnlockedTimestamp
        {
            set
            {
                if (value != _unlockedTimestamp)
                {
                    _unlockedTimestamp = value;
                    NotifyPropertyChanged("UnlockedTimestamp");
                }
            }
            get { return _unlockedTimestamp; }
        }
        #endregion
        #region Constructors

        public AchievementContainer(ILocalizationService localizationService, string localizationKey, Achievement achievement)
            : base(localizationService, localizationKey)
        {
            IsUnlocked = achievement.IsUnlocked;
            CurrentValue = achievement.CurrentValue;
            MaxValue = achievement.MaxValue;
            // UnlockTimestamp is read as DateTime ticks and formatted with the default ToString of
            // the current culture. A locked achievement gets an empty string instead of a date.
            UnlockedTimestamp = achievement.IsUnlocked ? new DateTime(achievement.UnlockTimestamp).ToString() : string.Empty;
        }

        #endregion
        #region Methods

        protected override void OnUpdateLocalization()
        {
            Name = Localization.Localize(LocalizationKey);
            // The description key is the name key plus _Desc, so key K reads its description from
            // K_Desc.
            Description = Localization.Localize(LocalizationKey + "_Desc");
        }

        #endregion
    }
}
