/*
 * Moves the block of the source tile to the target tile. It is added after the drag has already
 * happened, so Execute is the redo of that move and Revert puts the block back on the source tile.
 */
namespace DominoRun
{
	public class DragBlockOperation : BaseDragOperation
	{
		public DragBlockOperation(GameFieldTile fromGameFieldTile, GameFieldTile toGameFieldTile)
			: base(fromGameFieldTile, toGameFieldTile)
		{
		}

		public override void Execute()
		{
			FromGameFieldTile.Blocks.FirstBlock.Place(ToGameFieldTile);
		}

		public override void Revert()
		{
			ToGameFieldTile.Blocks.FirstBlock.Place(FromGameFieldTile);
		}
	}
}
