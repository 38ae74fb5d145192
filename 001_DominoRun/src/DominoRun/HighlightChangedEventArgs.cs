/*
 * Carries a highlight change: a tile index, a platform, a block, the kind of highlight, and
 * whether it is now to be shown or hidden. All values are set once by the constructor and are
 * read-only afterwards.
 */
using System;
using DominoRun.Data;
using DominoRun.GameObjects;
using Index = DominoRun.Data.Index;

namespace DominoRun
{
	public class HighlightChangedEventArgs : EventArgs
	{
		public HighlightChangedEventArgs(Index tileIndex, PlatformTile platform, Block block, HighlightType highlightType, bool showHighlight)
		{
			TileIndex = tileIndex;
			Platform = platform;
			Block = block;
			HighlightType = highlightType;
			ShowHighlight = showHighlight;
		}

		public Index TileIndex { get; private set; }
		public PlatformTile Platform { get; private set; }
		public Block Block { get; private set; }
		public HighlightType HighlightType { get; private set; }
		public bool ShowHighlight { get; private set; }
	}
}
