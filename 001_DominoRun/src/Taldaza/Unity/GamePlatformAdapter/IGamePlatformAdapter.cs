/*
 * Entry contract for a game platform: it exposes achievement, leaderboard, popup and utility
 * services and the connection state, and offers connect and disconnect calls, one connect taking a
 * callback.
 */
using System;


namespace Taldaza.Unity.GamePlatformAdapter
{
	public interface IGamePlatformAdapter
	{
		IAchievements Achievements
		{
			get;
		}
		ILeaderboards Leaderboards
		{
			get;
		}
		IPopups Popups
		{
			get;
		}
		IUtilities Utilities
		{
			get;
		}
		bool IsPlayerConnected
		{
			get;
		}

		void Connect();
		void Connect(Action<AuthenticationResultEventArgs> callback);
		void Disconnect();
	}
}
