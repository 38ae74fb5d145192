/*
 * Lists the statistics by category with their current values from the statistics service.
 */
using System.Collections.Generic;
using Taldaza.Unity.Data;
using Taldaza.Unity.Services.Statistics;

namespace Taldaza.Unity.Gui.Noesis.Controls
{
    public class StatisticsControlViewTemp : BaseCategoryControlViewTemp<StatisticCategory, Statistic>
    {
        /// <summary>
        /// This property resolves the service anew on each access, so each Refresh asks the service
        /// manager again.
        /// </summary>
        private IStatisticsService StatisticsService
        {
            get { return Singleton<ServiceManager>.Instance.Resolve<IStatisticsService>(); }
        }

        protected override IEnumerable<StatisticCategory> GetCategories()
        {
            return StatisticsService.StatisticCategoryDataProvider.GetAll();
        }

        /// <summary>
        /// Statistics are fetched per category ID, and the base class orders them by OrderID.
        /// </summary>
        protected override IEnumerable<Statistic> GetItems(long categoryID)
        {
            return StatisticsService.StatisticDataProvider.GetAllByCategoryID(categoryID);
        }

        protected override string GetValue(Statistic item)
        {
            // The value comes from the service by the statistic's type, not from the stored item,
            // and is shown through ToString.
            return StatisticsService.TryGetValue(item.Type).ToString();
        }
    }
}
