/*
 * Adds a block of the chosen type at the tile. Revert removes the tile's first block, whatever
 * block that is at the time.
 */
using DominoRun.Data;

namespace DominoRun
{
	public class PlaceBlockOperation : BaseBuildOperation
	{
		public PlaceBlockOperation(GameFieldTile gameFieldTile, BlockType blockType) : base(gameFieldTile)
		{
			BlockType = blockType;
		}

		public BlockType BlockType { get; private set; }

		public override void Execute()
		{
			GameField.Blocks.Add(BlockType, GameFieldTile.Index);
		}

		public override void Revert()
		{
			GameFieldTile.Remove(GameFieldTile.Blocks.FirstBlock);
		}
	}
}
