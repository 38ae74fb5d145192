/*
 * Event data for a pushed block: its tile index, the block and a push count, set once in the
 * constructor.
 */
using System;
using DominoRun.GameObjects;
using Index = DominoRun.Data.Index;

namespace DominoRun
{
	public class BlockPushedEventArgs : EventArgs
	{
		public BlockPushedEventArgs(Index tileIndex, Block block, int pushCount)
		{
			TileIndex = tileIndex;
			Block = block;
			PushCount = pushCount;
		}

		public Index TileIndex { get; private set; }
		public Block Block { get; private set; }
		public int PushCount { get; private set; }
	}
}
