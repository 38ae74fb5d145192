/*
 * Event data for a change in a block's selection: the tile index, the block and the selected flag,
 * all fixed when constructed.
 */
using System;
using DominoRun.GameObjects;
using Index = DominoRun.Data.Index;

namespace DominoRun
{
	public class BlockSelectionChangedEventArgs : EventArgs
	{
		public BlockSelectionChangedEventArgs(Index tileIndex, Block block, bool isSelected)
		{
			TileIndex = tileIndex;
			Block = block;
			IsSelected = isSelected;
		}

		public Index TileIndex { get; private set; }
		public Block Block { get; private set; }
		public bool IsSelected { get; private set; }
	}
}
