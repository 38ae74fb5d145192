/*
 * Records a user level attempt with the same measures as LevelCompleted, but the level id stays a
 * raw number and no world is recorded. The medal is sent by its enum name.
 */
using Taldaza.Unity.Services.Analytics;

namespace DominoRun.Analytics
{
	public class UserLevelCompleted : BaseAnalyticsEvent
	{
		public UserLevelCompleted(long level, int moves, float time, int score, Data.Medal medal, int restarts, int restores, bool completed)
		{
			Level = level;
			Moves = moves;
			Time = time;
			Score = score;
			Medal = medal.ToString();
			Restarts = restarts;
			Restores = restores;
			Completed = completed;
		}

		public long Level { get; private set; }
		public int Moves { get; private set; }
		public float Time { get; private set; }
		public int Score { get; private set; }
		public string Medal { get; private set; }
		public int Restarts { get; private set; }
		public int Restores { get; private set; }
		public bool Completed { get; private set; }
	}
}
