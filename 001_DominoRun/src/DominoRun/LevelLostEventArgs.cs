/*
 * Carries the lost level, fixed by the constructor and read-only afterwards.
 */
using System;
using DominoRun.Data.Embedded;

namespace DominoRun
{
	public class LevelLostEventArgs : EventArgs
	{
		public LevelLostEventArgs(LevelData level)
		{
			Level = level;
		}

		public LevelData Level { get; private set; }
	}
}
