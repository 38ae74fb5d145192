/*
 * Execute records the tile's special object type before removing it, so Revert can re-add that
 * type at the same tile. Revert relies on Execute having run first.
 */
using DominoRun.Data;

namespace DominoRun
{
	public class DemolishSpecialObjectOperation : BaseBuildOperation
	{
		public DemolishSpecialObjectOperation(GameFieldTile gameFieldTile) : base(gameFieldTile)
		{
		}

		public SpecialObjectType SpecialObjectType { get; private set; }

		public override void Execute()
		{
			SpecialObjectType = GameFieldTile.SpecialObject.Type;
			GameFieldTile.Remove(GameFieldTile.SpecialObject);
		}

		public override void Revert()
		{
			GameField.SpecialObjects.Add(SpecialObjectType, GameFieldTile.Index);
		}
	}
}
