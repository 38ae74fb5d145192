/*
 * Bases editor operations on a single tile, taking the game field from that tile.
 */
namespace DominoRun
{
	public abstract class BaseBuildOperation : BaseOperation
	{
		protected BaseBuildOperation(GameFieldTile gameFieldTile)
			: base(gameFieldTile.GameField)
		{
			GameFieldTile = gameFieldTile;
		}

		public GameFieldTile GameFieldTile { get; private set; }
	}
}
