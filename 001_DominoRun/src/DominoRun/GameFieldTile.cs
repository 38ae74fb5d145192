using DominoRun.Data;
using DominoRun.GameObjects;

namespace DominoRun
{
	/// <summary>
	/// One tile of the game field and what stands on it: a platform, the blocks (two while a splitter splits),
	/// a special object and, in the level designer, the tile background.
	/// </summary>
	public class GameFieldTile
	{
		public GameFieldTile(GameField gameField, Index index)
		{
			GameField = gameField;
			Index = index;
			Blocks = new GameFieldTileBlocks();
		}

		public GameField GameField { get; private set; }

		public Index Index { get; private set; }

		public PlatformTile PlatformTile { get; private set; }

		public GameFieldTileBlocks Blocks { get; private set; }

		public SpecialObject SpecialObject { get; private set; }

		public TileBackground TileBackground { get; private set; }

		public bool CanHoldBlock
		{
			get { return PlatformTile != null && !Blocks.HasBlock && SpecialObject == null; }
		}

		public GameFieldTile GetNeighbour(Direction direction)
		{
			return GameField.GetTile(Index.GetNext(direction));
		}

		public void Set(BaseGameFieldTileAttachment attachment)
		{
			if (attachment is Block)
				Blocks.Add((Block)attachment);
			else if (attachment is PlatformTile)
				PlatformTile = (PlatformTile)attachment;
			else if (attachment is SpecialObject)
				SpecialObject = (SpecialObject)attachment;
			else if (attachment is TileBackground)
				TileBackground = (TileBackground)attachment;
		}

		/// <summary>
		/// Detaches the attachment from this tile only; it stays on the field.
		/// </summary>
		public void RemoveFromTile(BaseGameFieldTileAttachment attachment)
		{
			if (attachment is Block)
				Blocks.Remove((Block)attachment);
			else if (attachment == PlatformTile)
				PlatformTile = null;
			else if (attachment == SpecialObject)
				SpecialObject = null;
			else if (attachment == TileBackground)
				TileBackground = null;
		}

		/// <summary>
		/// Takes the attachment off this tile and out of the game. The attachment keeps its tile, so that it can
		/// still look at its surroundings.
		/// </summary>
		public void Remove(BaseGameFieldTileAttachment attachment)
		{
			RemoveFromTile(attachment);

			if (attachment is Block)
				GameField.Blocks.Remove((Block)attachment);
			else if (attachment is PlatformTile)
				GameField.Platforms.Remove((PlatformTile)attachment);
			else if (attachment is SpecialObject)
				GameField.SpecialObjects.Remove((SpecialObject)attachment);
			else if (attachment is TileBackground)
				GameField.TileBackgrounds.Remove((TileBackground)attachment);
		}

		public void Add(PlatformTileType platformTileType)
		{
			GameField.Platforms.Add(platformTileType, Index);
		}
	}
}
