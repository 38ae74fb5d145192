/*
 * Carries one block drag as event data: the tile index it left, the tile index it reached, the
 * block and a move count.
 */
using System;
using DominoRun.GameObjects;
using Index = DominoRun.Data.Index;

namespace DominoRun
{
	public class BlockDragEventArgs : EventArgs
	{
		public BlockDragEventArgs(Index from, Index to, Block block, int moves)
		{
			From = from;
			To = to;
			Block = block;
			Moves = moves;
		}

		public Index From { get; private set; }
		public Index To { get; private set; }
		public Block Block { get; private set; }
		public int Moves { get; private set; }
	}
}
