using System;

using Taldaza.Unity.Data;
using Taldaza.Unity.DataProviders;
using Taldaza.Unity.Services.Achievements.Observers;

namespace Taldaza.Unity.Services.Achievements
{
    /// <summary>
    /// Achievements service interface to talk with the achievements system
    /// </summary>
    public interface IAchievementsService : IService
    {
        #region // Events

        /// <summary>
        /// Event is raised when value of an achievement changed
        /// </summary>
        event Action<int, long> AchievementChanged;

        /// <summary>
        /// Event is raised when an achievement is unlocked
        /// </summary>
        event Action<Achievement> AchievementUnlocked;

        #endregion // Events

        #region // Properties

        /// <summary>
        /// Gets the achievement data provider
        /// </summary>
        IAchievementDataProvider AchievementDataProvider { get; }

        /// <summary>
        /// Gets the category data provider
        /// </summary>
        IAchievementCategoryDataProvider AchievementCategoryDataProvider { get; }

        #endregion // Properties

        #region // Methods

        /// <summary>
        /// Registers a achievement with the minimum parameters
        /// </summary>
        /// <param name="category">category of the achievement</param>
        /// <param name="achievementType">type defines the achievement, should fit to DataKeys table of Dev_DataProvider database</param>
        /// <param name="orderID">sorting position in assigned category</param>
        void Register(int category, int achievementType, int orderID);

        /// <summary>
        /// Registers a achievement with the minimum parameters and an explicit achievement name
        /// </summary>
        /// <param name="category">category of the achievement</param>
        /// <param name="achievementType">type defines the achievement, should fit to DataKeys table of Dev_DataProvider database</param>
        /// <param name="name">name of the achievement, overwrites the name given in the DataProvider</param>
        /// <param name="orderID">sorting position in assigned category</param>
        void Register(int category, int achievementType, string name, int orderID);

        /// <summary>
        /// Registers a achievement with all standard parameters and parameter string.
        /// </summary>
        /// <param name="category">category of the achievement</param>
        /// <param name="achievementType">type defines the achievement, should fit to DataKeys table of Dev_DataProvider database</param>
        /// <param name="orderID">sorting position in assigned category</param>
        /// <param name="parameters">custom parameter string passed as parameter string into the achievement object</param>
        void Register(int category, int achievementType, int orderID, string parameters);

        /// <summary>
        /// Registers a achievement with all standard parameters and parameter string.
        /// </summary>
        /// <param name="category">category of the achievement</param>
        /// <param name="achievementType">type defines the achievement, should fit to DataKeys table of Dev_DataProvider database</param>
        /// <param name="name">name of the achievement, overwrites the name given in the DataProvider</param>
        /// <param name="orderID">sorting position in assigned category</param>
        /// <param name="parameters">custom parameter string passed as parameter string into the achievement object</param>
        void Register(int category, int achievementType, string name, int orderID, string parameters);

        /// <summary>
        /// Registers a category
        /// </summary>
        /// <param name="category">key for category</param>
        /// <param name="categoryName">name of category</param>
        /// <param name="orderID">sorting position in assigned category</param>
        void RegisterCategory(int category, string categoryName, int orderID);

        /// <summary>
        /// Registers a category
        /// </summary>
        /// <param name="category">key for category</param>
        /// <param name="categoryName">name of category</param>
        /// <param name="orderID">sorting position in assigned category</param>
        /// <param name="parentID">parent category</param>
        void RegisterCategory(int category, string categoryName, int orderID, long parentID);

        /// <summary>
        /// Registers a achievement observer
        /// </summary>
        /// <param name="achievementObserver">the observer</param>
        void RegisterAchievementObserver(IAchievementObserver achievementObserver);

        /// <summary>
        /// Unregisters a achievement observer by key
        /// </summary>
        /// <param name="key">key of the observer</param>
        void UnregisterAchievementObserver(string key);

        /// <summary>
        /// Unregisters a achievement observer
        /// </summary>
        /// <param name="achievementObserver">the observer</param>
        void UnregisterAchievementObserver(IAchievementObserver achievementObserver);

        /// <summary>
        /// Activates a achievement observer by key
        /// </summary>
        /// <param name="key">key of the observer</param>
        void ActivateAchievementObserver(string key);

        /// <summary>
        /// Activates a achievement observer
        /// </summary>
        /// <param name="achievementObserver">the observer</param>
        void ActivateAchievementObserver(IAchievementObserver achievementObserver);

        /// <summary>
        /// Deactivates a achievement observer by key
        /// </summary>
        /// <param name="key">key of the observer</param>
        void DeactivateAchievementObserver(string key);

        /// <summary>
        /// Deactivates a achievement observer
        /// </summary>
        /// <param name="achievementObserver">the observer</param>
        void DeactivateAchievementObserver(IAchievementObserver achievementObserver);

        /// <summary>
        /// Gets a specific <see cref="Achievement"/> by type
        /// </summary>
        /// <param name="achievementType">the achievement type</param>
        /// <returns></returns>
        Achievement Get(int achievementType);

        /// <summary>
        /// Attempts to get a specific <see cref="Achievement"/> by type
        /// </summary>
        /// <param name="achievementType">the achievement type</param>
        /// <returns>achievement or null</returns>
        Achievement TryGet(int achievementType);

        /// <summary>
        /// Sets the value of an achievement
        /// </summary>
        /// <param name="achievementType">the achievement type</param>
        /// <param name="value">the new value</param>
        void SetValue(int achievementType, long value);

        /// <summary>
        /// Increases the value of an achievement by '1'
        /// </summary>
        /// <param name="achievementType">the achievement type</param>
        void IncreaseValue(int achievementType);

        /// <summary>
        /// Increases the value of an achievement
        /// </summary>
        /// <param name="achievementType">the achievement type</param>
        /// <param name="value">value to add</param>
        void IncreaseValue(int achievementType, long value);

        /// <summary>
        /// Checks if an achievement is unlocked
        /// </summary>
        /// <param name="achievementType">the achievement type</param>
        /// <returns>true or false</returns>
        bool IsUnlocked(int achievementType);

        /// <summary>
        /// Unlocks an achievement
        /// </summary>
        /// <param name="achievementType">the achievement type</param>
        void Unlock(int achievementType);

        /// <summary>
        /// Loads the achievement states
        /// </summary>
        void Load();

        /// <summary>
        /// Saves the acievements states
        /// </summary>
        void Save();

        /// <summary>
        /// Resets the achievements states (locks them)
        /// </summary>
        void Reset();

        #endregion // Methods
    }

    internal interface IAchievementsServiceInternal : IAchievementsService, IService
    {
        void ActivateAchievementObserverInternal(IAchievementObserver achievementObserver);

        void DeactivateAchievementObserverInternal(IAchievementObserver achievementObserver);
    }
}
