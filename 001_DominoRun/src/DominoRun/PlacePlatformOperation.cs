/*
 * Adds a Standard platform only when the tile has none. Revert removes the tile's current platform
 * in either case.
 */
using DominoRun.Data;

namespace DominoRun
{
	public class PlacePlatformOperation : BaseBuildOperation
	{
		public PlacePlatformOperation(GameFieldTile gameFieldTile) : base(gameFieldTile)
		{
		}
		
		public override void Execute()
		{
			if (GameFieldTile.PlatformTile == null)
			{
				GameField.Platforms.Add(PlatformTileType.Standard, GameFieldTile.Index);
			}
		}

		public override void Revert()
		{
			GameFieldTile.Remove(GameFieldTile.PlatformTile);
		}
	}
}
