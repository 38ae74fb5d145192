using System;


namespace Taldaza.Unity.GamePlatformAdapter
{
	public class AuthenticationResultEventArgs : EventArgs
	{
		public AuthenticationResultEventArgs(AuthenticationResult result)
		{
			Result = result;
		}

		public AuthenticationResult Result { get; private set; }
	}

	public class AchievementUpdatedEventArgs : EventArgs
	{
		public AchievementUpdatedEventArgs(string achievementID, bool succeeded)
		{
			AchievementID = achievementID;
			Succeeded = succeeded;
		}

		public string AchievementID { get; private set; }
		public bool Succeeded { get; private set; }
	}

	public class LeaderboardSubmittedEventArgs : EventArgs
	{
		public LeaderboardSubmittedEventArgs(string leaderboardID, long score, bool succeeded)
		{
			LeaderboardID = leaderboardID;
			Score = score;
			Succeeded = succeeded;
		}

		public string LeaderboardID { get; private set; }
		public long Score { get; private set; }
		public bool Succeeded { get; private set; }
	}
}
