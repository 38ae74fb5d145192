/*
 * Holds a tile's blocks in a list in the order added; each boolean query asks whether any block
 * matches, so an empty tile answers false.
 */
using System.Collections.Generic;
using System.Linq;
using DominoRun.Data;
using DominoRun.GameObjects;

namespace DominoRun
{
	/// <summary>
	/// The blocks standing on one tile.
	/// </summary>
	public class GameFieldTileBlocks
	{
		private readonly List<Block> _blocks = new List<Block>();

		public Block this[int index]
		{
			get { return _blocks[index]; }
		}

		/// <summary>
		/// Null on an empty tile, else the earliest added block still present.
		/// </summary>
		public Block FirstBlock
		{
			get { return _blocks.FirstOrDefault(); }
		}

		public bool HasBlock
		{
			get { return _blocks.Count > 0; }
		}

		public bool IsAnyBlocking
		{
			get { return _blocks.Any(b => b.IsBlocking); }
		}

		public bool IsSettledForWin
		{
			get { return _blocks.Any(b => b.IsSettledForWin); }
		}

		public bool HasAnyState(BlockState state)
		{
			return _blocks.Any(b => b.State == state);
		}

		public void Add(Block block)
		{
			_blocks.Add(block);
		}

		public void Remove(Block block)
		{
			// Removing a block not in the list leaves it unchanged.
			_blocks.Remove(block);
		}
	}
}
