/*
 * Achievement and statistic enumerations: each category enum holds a single General value, and
 * each type enum uses explicit numeric codes.
 */
namespace DominoRun.Data
{
	public enum AchievementCategoryType
	{
		General = 1
	}

	/// <summary>
	/// World codes are 1000 + 10 × world number, plus 0 for Complete up to 4 for Platinum; for
	/// example World3Gold is 1030 + 3 = 1033.
	/// </summary>
	public enum AchievementType
	{
		None = 0,
		MovedStoneAfterTopple = 200,
		World1Complete = 1010,
		World1Bronze = 1011,
		World1Silver = 1012,
		World1Gold = 1013,
		World1Platinum = 1014,
		World2Complete = 1020,
		World2Bronze = 1021,
		World2Silver = 1022,
		World2Gold = 1023,
		World2Platinum = 1024,
		World3Complete = 1030,
		World3Bronze = 1031,
		World3Silver = 1032,
		World3Gold = 1033,
		World3Platinum = 1034,
		World4Complete = 1040,
		World4Bronze = 1041,
		World4Silver = 1042,
		World4Gold = 1043,
		World4Platinum = 1044
	}

	public enum StatisticCategoryType
	{
		General = 1
	}

	/// <summary>
	/// Codes group by tens: 1–2 overall, 11–14 level outcomes, 21–24 medals, 51–63 block events.
	/// </summary>
	public enum StatisticType
	{
		None = 0,
		PlayTime = 1,
		Moves = 2,
		LevelsWon = 11,
		LevelsFailed = 12,
		LevelsRestarted = 13,
		LevelsRestored = 14,
		BronzeMedals = 21,
		SilverMedals = 22,
		GoldMedals = 23,
		PlatinMedals = 24,
		BlocksPushed = 51,
		BlocksToppledFlat = 52,
		BlocksSplit = 53,
		BlocksStopped = 54,
		BlocksTumbled = 55,
		BlocksVanished = 56,
		BlocksDelayed = 57,
		BlocksPushedByPusher = 58,
		BlocksExploded = 59,
		BlocksBridgesBuilt = 60,
		BlocksLostInSpace = 61,
		BlocksDestroyed = 62,
		BlocksFellDown = 63
	}
}
