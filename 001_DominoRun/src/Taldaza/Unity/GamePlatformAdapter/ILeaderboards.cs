/*
 * Leaderboard contract: show one leaderboard or all of them, and submit a long score by ID with a
 * bool result and an optional callback; it also has a submission event.
 */
using System;


namespace Taldaza.Unity.GamePlatformAdapter
{
	public interface ILeaderboards
	{
		event EventHandler<LeaderboardSubmittedEventArgs> LeaderboardSubmitted;

		void ShowLeaderboard(string leaderboardID);
		void ShowLeaderboards();
		bool SubmitScore(string leaderboardID, long score);
		bool SubmitScore(string leaderboardID, long score, Action<LeaderboardSubmittedEventArgs> callback);
	}
}
