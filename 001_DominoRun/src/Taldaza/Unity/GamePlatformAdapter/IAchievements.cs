/*
 * Achievement contract: show the achievements view and unlock by string ID, optionally with a
 * callback, plus an AchievementUpdated event.
 */
using System;


namespace Taldaza.Unity.GamePlatformAdapter
{
	public interface IAchievements
	{
		event EventHandler<AchievementUpdatedEventArgs> AchievementUpdated;

		void ShowAchievements();
		void UnlockAchievement(string achievementID);
		void UnlockAchievement(string achievementID, Action<AchievementUpdatedEventArgs> callback);
	}
}
