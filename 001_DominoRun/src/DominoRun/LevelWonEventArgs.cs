/*
 * Carries a won level together with its world, the score and the medal earned. All are set once by
 * the constructor and are read-only afterwards.
 */
using System;
using DominoRun.Data;
using DominoRun.Data.Embedded;

namespace DominoRun
{
	public class LevelWonEventArgs : EventArgs
	{
		public LevelWonEventArgs(WorldData world, LevelData level, int score, Medal medal)
		{
			World = world;
			Level = level;
			Score = score;
			Medal = medal;
		}

		public WorldData World { get; private set; }
		public LevelData Level { get; private set; }
		public int Score { get; private set; }
		public Medal Medal { get; private set; }
	}
}
