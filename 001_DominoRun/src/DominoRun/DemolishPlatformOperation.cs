/*
 * Removes the tile's platform. Revert always re-adds a Standard platform at that tile, whatever
 * type was removed.
 */
using DominoRun.Data;

namespace DominoRun
{
	public class DemolishPlatformOperation : BaseBuildOperation
	{
		public DemolishPlatformOperation(GameFieldTile gameFieldTile) : base(gameFieldTile)
		{
		}

		public override void Execute()
		{
			GameFieldTile.Remove(GameFieldTile.PlatformTile);
		}

		public override void Revert()
		{
			GameField.Platforms.Add(PlatformTileType.Standard, GameFieldTile.Index);
		}
	}
}
