/*
 * Holds the key string that identifies the world-complete achievement observer.
 */
namespace DominoRun.Achievements
{
	public static class AchievementObserverNames
	{
		public static readonly string WorldComplete = "WorldComplete";
	}
}
