/*
 * Watches won levels and unlocks per-world medal achievements once every level of a world reaches
 * a medal tier. FetchInterestedAchievements builds the watch list from achievements that exist and
 * are still locked. OnRegister resolves the level data provider, and OnActivate and OnDeactivate
 * attach and detach the LevelWon handler. Each win rechecks the world's levels, unlocks any tiers
 * now earned and saves once. The observer unregisters itself when nothing is left to watch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DominoRun.DataProviders.Embedded;
using DominoRun.Data;
using Taldaza;
using Taldaza.Unity.Data;
using Taldaza.Unity.Services.Achievements.Observers;

namespace DominoRun.Achievements
{
	public class WorldCompleteAchievementObserver : BaseAchievementObserver
	{
		private ILevelDataProvider _levelDataProvider;
		private GameField _gameField;
		private List<WorldCompleteAchievement> _watchedAchievements = new List<WorldCompleteAchievement>();

		public WorldCompleteAchievementObserver(GameField gameField)
		{
			_gameField = gameField;
		}

		public override string Key
		{
			get { return AchievementObserverNames.WorldComplete; }
		}

		/// <summary>
		/// Stays false until FetchInterestedAchievements has added an entry, and becomes false
		/// again after the last watched achievement unlocks.
		/// </summary>
		public override bool HasLockedAchievements()
		{
			return _watchedAchievements.Count > 0;
		}

		/// <summary>
		/// Covers worlds 1 to 4 with four medal tiers each. An achievement missing from the service
		/// or already unlocked is never added.
		/// </summary>
		public override void FetchInterestedAchievements()
		{
			RegisterWorldAchievement(1, AchievementType.World1Bronze, Medal.Bronze);
			RegisterWorldAchievement(1, AchievementType.World1Silver, Medal.Silver);
			RegisterWorldAchievement(1, AchievementType.World1Gold, Medal.Gold);
			RegisterWorldAchievement(1, AchievementType.World1Platinum, Medal.Platinum);

			RegisterWorldAchievement(2, AchievementType.World2Bronze, Medal.Bronze);
			RegisterWorldAchievement(2, AchievementType.World2Silver, Medal.Silver);
			RegisterWorldAchievement(2, AchievementType.World2Gold, Medal.Gold);
			RegisterWorldAchievement(2, AchievementType.World2Platinum, Medal.Platinum);

			RegisterWorldAchievement(3, AchievementType.World3Bronze, Medal.Bronze);
			RegisterWorldAchievement(3, AchievementType.World3Silver, Medal.Silver);
			RegisterWorldAchievement(3, AchievementType.World3Gold, Medal.Gold);
			RegisterWorldAchievement(3, AchievementType.World3Platinum, Medal.Platinum);

			RegisterWorldAchievement(4, AchievementType.World4Bronze, Medal.Bronze);
			RegisterWorldAchievement(4, AchievementType.World4Silver, Medal.Silver);
			RegisterWorldAchievement(4, AchievementType.World4Gold, Medal.Gold);
			RegisterWorldAchievement(4, AchievementType.World4Platinum, Medal.Platinum);
		}

		protected override void OnRegister()
		{
			base.OnRegister();
			_levelDataProvider = Singleton<ServiceManager>.Instance.Resolve<ILevelDataProvider>();
		}

		protected override void OnActivate()
		{
			base.OnActivate();
			_gameField.Logic.LevelWon += Logic_LevelWon;
		}

		protected override void OnDeactivate()
		{
			base.OnDeactivate();
			_gameField.Logic.LevelWon -= Logic_LevelWon;
		}

		private void RegisterWorldAchievement(int world, AchievementType achievementType, Medal medal)
		{
			var achievement = AchievementsService.TryGet(achievementType);
			if (achievement != null && !achievement.IsUnlocked)
			{
				_watchedAchievements.Add(new WorldCompleteAchievement(world, medal, achievement));
			}
		}

		private void UpdateWorldAchievements(Data.Embedded.WorldData world, Data.Medal earnedMedal)
		{
			// Proceeds only when the exact medal just earned is still watched for this world;
			// lower tiers are rechecked only in that case.
			if (!_watchedAchievements.Any(a => a.WorldID == world.ID && a.Medal == earnedMedal))
			{
				return;
			}

			var worldLevels = _levelDataProvider.GetAll(world);
			var hasUnlocked = false;

			// Walks the tiers from Bronze up to the earned medal in enum order and compares each
			// level's stored medal as an int. Example: earning Gold when every level has Silver or
			// better but one has only Silver unlocks Bronze and Silver, but not Gold.
			for (var medal = Medal.Bronze; medal <= earnedMedal; medal++)
			{
				if (worldLevels.All(l => l.Medal >= (int)medal))
				{
					var achievement = _watchedAchievements.FirstOrDefault(a => a.WorldID == world.ID && a.Medal == medal);
					if (achievement != null)
					{
						_watchedAchievements.Remove(achievement);
						AchievementsService.Unlock(achievement.AchievementType);
						hasUnlocked = true;
						// Unregisters as soon as nothing remains watched. The removal does not
						// disturb the loop, because the loop runs over medals rather than over the
						// list.
						if (_watchedAchievements.Count == 0)
						{
							AchievementsService.UnregisterAchievementObserver(this);
						}
					}
				}
			}
			// Saves once per win rather than once per unlocked tier.
			if (hasUnlocked)
			{
				AchievementsService.Save();
			}
		}

		void Logic_LevelWon(object sender, LevelWonEventArgs e)
		{
			UpdateWorldAchievements(e.World, e.Medal);
		}

		private class WorldCompleteAchievement
		{
			public WorldCompleteAchievement(long worldID, Medal medal, Achievement achievement)
			{
				WorldID = worldID;
				Medal = medal;
				Achievement = achievement;
				// Caches the achievement's Type cast to AchievementType, so achievement must be
				// non-null here.
				AchievementType = (AchievementType)Achievement.Type;
			}

			public long WorldID { get; private set; }
			public Medal Medal { get; private set; }
			public Achievement Achievement { get; private set; }
			public AchievementType AchievementType { get; private set; }
		}
	}
}
