/*
 * Returns an achievement's Android platform ID and casts its stored integer type to
 * AchievementType without checking that the value is a defined member.
 */
namespace DominoRun
{
	using DominoRun.Storages;
	using Taldaza.Unity.Data;
	using Taldaza.Unity.Services.Achievements;
	using DominoRun.Data;

    public static class AchievementExtensions
    {
        public static string GetPlatformAchievementID(this Achievement achievement)
        {
            return achievement.AndroidID;
        }

        public static AchievementType GetAchievementType(this Achievement achievement)
        {
            return (AchievementType)achievement.Type;
        }
    }
}
