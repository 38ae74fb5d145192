/*
 * Lets callers pass AchievementType values to the achievements service; every method casts the
 * enum to its int value and forwards it unchanged.
 */
namespace DominoRun
{
	using Taldaza.Unity.Data;
	using Taldaza.Unity.Services.Achievements;
	using DominoRun.Data;

    /// <summary>
    /// Helper method collection for the DominoRun game,
    /// for providing strongly typed access to the achievement service methods
    /// </summary>
    public static class AchievementsExtensions
    {
        /// <summary>
        /// The enum's int values must match the IDs the service stores, because renumbering an
        /// AchievementType member changes which achievement is fetched or unlocked.
        /// </summary>
        public static Achievement Get(this IAchievementsService achievementsService, AchievementType achievementType)
        {
            return achievementsService.Get((int)achievementType);
        }

        public static Achievement TryGet(this IAchievementsService achievementsService, AchievementType achievementType)
        {
            return achievementsService.TryGet((int)achievementType);
        }

        public static void Unlock(this IAchievementsService achievementsService, AchievementType achievementType)
        {
            achievementsService.Unlock((int)achievementType);
        }
    }
}
