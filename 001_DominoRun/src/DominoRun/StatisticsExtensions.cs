/*
 * Lets callers register and update statistics with enum values instead of raw integers. Each
 * method casts the enums to int IDs and forwards them to the service, passing the enum member's
 * name as the text name.
 */
namespace DominoRun
{
	using Taldaza.Unity.Services.Statistics;
	using DominoRun.Data;

    /// <summary>
    /// Helper method collection for the statistics service methods
    /// </summary>
    public static class StatisticsExtensions
    {
        #region Registration

        /// <summary>
        /// The category's ID is its enum value and its name comes from ToString. Renaming a member
        /// changes the registered name, and renumbering it changes the ID.
        /// </summary>
        public static void RegisterCategory(this IStatisticsService service, StatisticCategoryType statisticCategoryType, int orderID)
        {
            service.RegisterCategory((int)statisticCategoryType, statisticCategoryType.ToString(), orderID);
        }

        /// <summary>
        /// This overload passes parentID through unchanged to nest the category under another one.
        /// </summary>
        public static void RegisterCategory(this IStatisticsService service, StatisticCategoryType statisticCategoryType, int orderID, long parentID)
        {
            service.RegisterCategory((int)statisticCategoryType, statisticCategoryType.ToString(), orderID, parentID);
        }

        /// <summary>
        /// A statistic is tied to its category by the category's int value, and orderID is
        /// forwarded as given.
        /// </summary>
        public static void Register(this IStatisticsService service, StatisticCategoryType statisticCategoryType, StatisticType statisticType, int orderID)
        {
            service.Register((int)statisticCategoryType, (int)statisticType, statisticType.ToString(), orderID);
        }

        /// <summary>
        /// The parameters string is forwarded untouched.
        /// </summary>
        public static void Register(this IStatisticsService service, StatisticCategoryType statisticCategoryType, StatisticType statisticType, int orderID, string parameters)
        {
            service.Register((int)statisticCategoryType, (int)statisticType, statisticType.ToString(), orderID, parameters);
        }

        #endregion

        #region Value Manipulation

        /// <summary>
        /// The amount to add is left to the service; the overload below passes an explicit value.
        /// </summary>
        public static void IncreaseValue(this IStatisticsService service, StatisticType statisticType)
        {
            service.IncreaseValue((int)statisticType);
        }

        public static void IncreaseValue(this IStatisticsService service, StatisticType statisticType, long value)
        {
            service.IncreaseValue((int)statisticType, value);
        }

        #endregion
    }
}
