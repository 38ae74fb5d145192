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

	// Nothing reads what an unlock or a score submission answered.
	public class AchievementUpdatedEventArgs : EventArgs
	{
	}

	public class LeaderboardSubmittedEventArgs : EventArgs
	{
	}
}
