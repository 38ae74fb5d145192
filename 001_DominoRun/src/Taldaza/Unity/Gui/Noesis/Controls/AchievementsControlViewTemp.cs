/*
 * Lists the achievements by category with their progress, or the text under Achievement_Unlocked once unlocked.
 */
using System.Collections.Generic;
using Taldaza.Unity.Data;
using Taldaza.Unity.Services.Achievements;

namespace Taldaza.Unity.Gui.Noesis.Controls
{
    public class AchievementsControlViewTemp : BaseCategoryControlViewTemp<AchievementCategory, Achievement>
    {
        /// <summary>
        /// This property resolves the service anew on every access instead of caching it, so each
        /// Refresh asks the service manager again.
        /// </summary>
        private IAchievementsService AchievementsService
        {
            get { return Singleton<ServiceManager>.Instance.Resolve<IAchievementsService>(); }
        }

        protected override IEnumerable<AchievementCategory> GetCategories()
        {
            return AchievementsService.AchievementCategoryDataProvider.GetAll();
        }

        /// <summary>
        /// Items are fetched per category ID, and the base class orders them by OrderID.
        /// </summary>
        protected override IEnumerable<Achievement> GetItems(long categoryID)
        {
            return AchievementsService.AchievementDataProvider.GetAllByCategoryID(categoryID);
        }

        protected override string GetValue(Achievement item)
        {
            // An unlocked achievement shows its localized text. Otherwise the progress reads as
            // current over maximum, so a current value of 3 and a maximum of 10 give "3/10".
            return item.IsUnlocked ? Localization.Localize("Achievement_Unlocked") : item.CurrentValue + "/" + item.MaxValue;
        }
    }
}
