using System;

using Taldaza.Unity.Data;
using Taldaza.Unity.DataProviders;

namespace Taldaza.Unity.Services.Statistics
{
    /// <summary>
    /// Statistics service interface to talk with the statistics system
    /// </summary>
    public interface IStatisticsService : IService
    {
        #region // Events

        /// <summary>
        /// Event is raised when value of an statistic changed
        /// </summary>
        event Action<int, long> StatisticChanged;

        #endregion // Events

        #region // Properties

        /// <summary>
        /// Gets the statistic data provider
        /// </summary>
        IStatisticDataProvider StatisticDataProvider { get; }

        /// <summary>
        /// Gets the category data provider
        /// </summary>
        IStatisticCategoryDataProvider StatisticCategoryDataProvider { get; }

        #endregion // Properties

        #region // Methods

        /// <summary>
        /// Registers a statistics with the minimum parameters
        /// </summary>
        /// <param name="category">category of the statistic</param>
        /// <param name="statisticType">type defines the statistic, should fit to DataKeys table of Dev_DataProvider database</param>
        /// <param name="orderID">sorting position in assigned category</param>
        void Register(int category, int statisticType, int orderID);

        /// <summary>
        /// Registers a statistics with the minimum parameters and an explicit statistic name
        /// </summary>
        /// <param name="category">category of the statistic</param>
        /// <param name="statisticType">type defines the statistic, should fit to DataKeys table of Dev_DataProvider database</param>
        /// <param name="name">name of the statistic, overwrites the name given in the DataProvider</param>
        /// <param name="orderID">sorting position in assigned category</param>
        void Register(int category, int statisticType, string name, int orderID);

        /// <summary>
        /// Registers a statistics with all standard parameters and parameter string.
        /// </summary>
        /// <param name="category">category of the statistic</param>
        /// <param name="statisticType">type defines the statistic, should fit to DataKeys table of Dev_DataProvider database</param>
        /// <param name="orderID">sorting position in assigned category</param>
        /// <param name="parameters">custom parameter string passed as parameter string into the statistic object</param>
        void Register(int category, int statisticType, int orderID, string parameters);

        /// <summary>
        /// Registers a statistics with all standard parameters and parameter string.
        /// </summary>
        /// <param name="category">category of the statistic</param>
        /// <param name="statisticType">type defines the statistic, should fit to DataKeys table of Dev_DataProvider database</param>
        /// <param name="name">name of the statistic, overwrites the name given in the DataProvider</param>
        /// <param name="orderID">sorting position in assigned category</param>
        /// <param name="parameters">custom parameter string passed as parameter string into the statistic object</param>
        void Register(int category, int statisticType, string name, int orderID, string parameters);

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
        /// Gets a specific <see cref="Statistic"/> by type
        /// </summary>
        /// <param name="statisticType">the statistic type</param>
        /// <returns></returns>
        Statistic GetStatistic(int statisticType);

        /// <summary>
        /// Attempts to get a specific <see cref="Statistic"/> by type
        /// </summary>
        /// <param name="statisticType">the statistic type</param>
        /// <returns>statistic or null</returns>
        Statistic TryGetStatistic(int statisticType);

        /// <summary>
        /// Attempts to get a specific <see cref="Statistic"/> by type, storing the value in statistic
        /// </summary>
        /// <param name="statisticType">the statistic type</param>
        /// <param name="statistic">the output</param>
        /// <returns>true or false</returns>
        bool TryGetStatistic(int statisticType, out Statistic statistic);

        /// <summary>
        /// Gets value of an statistic by type
        /// </summary>
        /// <param name="statisticType">the statistic type</param>
        long GetValue(int statisticType);

        /// <summary>
        /// Attempts to get the value of an statistic by type
        /// </summary>
        /// <param name="statisticType">the statistic type</param>
        long TryGetValue(int statisticType);

        /// <summary>
        /// Attempts to get the value of an statistic by type, storing the value in value
        /// </summary>
        /// <param name="statisticType">the statistic type</param>
        /// <param name="value">the output</param>
        bool TryGetValue(int statisticType, out long value);

        /// <summary>
        /// Sets the value of an statistic
        /// </summary>
        /// <param name="statisticType">the statistic type</param>
        /// <param name="value">the new value</param>
        void SetValue(int statisticType, long value);

        /// <summary>
        /// Increases the value of an statistic by '1'
        /// </summary>
        /// <param name="statisticType">the statistic type</param>
        void IncreaseValue(int statisticType);

        /// <summary>
        /// Increases the value of an statistic
        /// </summary>
        /// <param name="statisticType">the statistic type</param>
        /// <param name="value">value to add</param>
        void IncreaseValue(int statisticType, long value);

        /// <summary>
        /// Loads the statistic states
        /// </summary>
        void Load();

        /// <summary>
        /// Saves the statistics states
        /// </summary>
        void Save();

        /// <summary>
        /// Resets the statistics states
        /// </summary>
        void Reset();

        #endregion // Methods
    }
}
