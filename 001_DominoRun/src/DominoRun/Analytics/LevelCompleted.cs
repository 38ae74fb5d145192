/*
 * Records an attempt at a level as an analytics event: moves, time, score, medal, restarts,
 * restores and whether it was completed.
 */
using Taldaza.Unity.Services.Analytics;

namespace DominoRun.Analytics
{
	public class LevelCompleted : BaseAnalyticsEvent
	{
		public LevelCompleted(long world, long level, int moves, float time, int score, Data.Medal medal, int restarts, int restores, bool completed)
		{
			// World and level ids become labelled strings: world 3, level 12 give "W3" and "L12".
			// The medal is sent by its enum name.
			World = "W" + world;
			Level = "L" + level;
			Moves = moves;
			Time = time;
			Score = score;
			Medal = medal.ToString();
			Restarts = restarts;
			Restores = restores;
			Completed = completed;
		}

		public string World { get; private set; }
		public string Level { get; private set; }
		public int Moves { get; private set; }
		public float Time { get; private set; }
		public int Score { get; private set; }
		public string Medal { get; private set; }
		public int Restarts { get; private set; }
		public int Restores { get; private set; }
		public bool Completed { get; private set; }
	}
}
