/*
 * Stands in for the Google Play games services behind the Android adapter (sign-in, achievements,
 * leaderboards, rating popups), which can't be had here. Nobody is ever signed in: Connect answers
 * Failed, submissions and unlocks fail, and every call is logged.
 */
using System;
using UnityEngine;


namespace Taldaza.Unity.GamePlatformAdapter.Android
{
	public class AndroidGamePlatformAdapter : IGamePlatformAdapter, IAchievements, ILeaderboards, IPopups, IUtilities
	{
		public event EventHandler<AchievementUpdatedEventArgs> AchievementUpdated;
		public event EventHandler<LeaderboardSubmittedEventArgs> LeaderboardSubmitted;

		public IAchievements Achievements { get { return this; } }
		public ILeaderboards Leaderboards { get { return this; } }
		public IPopups Popups { get { return this; } }
		public IUtilities Utilities { get { return this; } }

		public bool IsPlayerConnected { get { return false; } }

		public void Connect()
		{
			Connect(null);
		}

		public void Connect(Action<AuthenticationResultEventArgs> callback)
		{
			Debug.Log("GamePlatform: sign-in not available, nobody signed in");
			if (callback != null)
			{
				callback(new AuthenticationResultEventArgs(AuthenticationResult.Failed));
			}
		}

		public void Disconnect()
		{
			Debug.Log("GamePlatform: Disconnect");
		}

		public void ShowAchievements()
		{
			Debug.Log("GamePlatform: ShowAchievements");
		}

		public void UnlockAchievement(string achievementID)
		{
			UnlockAchievement(achievementID, null);
		}

		public void UnlockAchievement(string achievementID, Action<AchievementUpdatedEventArgs> callback)
		{
			Debug.Log("GamePlatform: UnlockAchievement " + achievementID + " (not signed in)");
			var args = new AchievementUpdatedEventArgs();
			if (callback != null) callback(args);
			if (AchievementUpdated != null) AchievementUpdated(this, args);
		}

		public void ShowLeaderboard(string leaderboardID)
		{
			Debug.Log("GamePlatform: ShowLeaderboard " + leaderboardID);
		}

		public void ShowLeaderboards()
		{
			Debug.Log("GamePlatform: ShowLeaderboards");
		}

		public bool SubmitScore(string leaderboardID, long score)
		{
			return SubmitScore(leaderboardID, score, null);
		}

		public bool SubmitScore(string leaderboardID, long score, Action<LeaderboardSubmittedEventArgs> callback)
		{
			Debug.Log("GamePlatform: SubmitScore " + leaderboardID + " " + score + " (not signed in)");
			var args = new LeaderboardSubmittedEventArgs();
			if (callback != null) callback(args);
			if (LeaderboardSubmitted != null) LeaderboardSubmitted(this, args);
			return false;
		}

		public void ShowRateAppPopup(string title, string message, string url, string rateApp, string remindMeLater, string declined)
		{
			Debug.Log("GamePlatform: ShowRateAppPopup " + url);
		}

		public void CloseCurrentPopup()
		{
			Debug.Log("GamePlatform: CloseCurrentPopup");
		}

		public void OpenAppRatingPage(string url)
		{
			Debug.Log("GamePlatform: OpenAppRatingPage " + url);
		}
	}
}
