/*
 * Carries the loaded level, set once by the constructor and read-only.
 */
using System;
using DominoRun.Data.Embedded;

namespace DominoRun
{
	public class LevelLoadedEventArgs : EventArgs
	{
		public LevelLoadedEventArgs(LevelData level)
		{
			Level = level;
		}

		public LevelData Level { get; private set; }
	}
}
