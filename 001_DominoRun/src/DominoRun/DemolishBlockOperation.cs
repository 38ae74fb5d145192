/*
 * Execute records the type of the tile's first block before removing it, so Revert can re-add that
 * type at the same tile. Revert therefore needs Execute to have run first.
 */
using DominoRun.Data;

namespace DominoRun
{
	public class DemolishBlockOperation : BaseBuildOperation
	{
		public DemolishBlockOperation(GameFieldTile gameFieldTile) : base(gameFieldTile)
		{
		}

		public BlockType BlockType { get; private set; }
		public override void Execute()
		{
			BlockType = GameFieldTile.Blocks.FirstBlock.Type;
			GameFieldTile.Remove(GameFieldTile.Blocks.FirstBlock);
		}

		public override void Revert()
		{
			GameField.Blocks.Add(BlockType, GameFieldTile.Index);
		}
	}
}
