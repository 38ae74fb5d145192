/*
 * Bases operations on a pair of tiles, a source and a target. The game field is taken from the
 * source tile only.
 */
namespace DominoRun
{
	public abstract class BaseDragOperation : BaseOperation
	{
		protected BaseDragOperation(GameFieldTile fromGameFieldTile, GameFieldTile toGameFieldTile)
			: base(fromGameFieldTile.GameField)
		{
			FromGameFieldTile = fromGameFieldTile;
			ToGameFieldTile = toGameFieldTile;
		}

		public GameFieldTile FromGameFieldTile { get; private set; }
		public GameFieldTile ToGameFieldTile { get; private set; }
	}
}
