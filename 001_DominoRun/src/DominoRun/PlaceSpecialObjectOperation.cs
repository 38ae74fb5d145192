/*
 * Adds a special object of the chosen type at the tile through the game field's collection. Revert
 * removes the tile's special object, whatever is there at the time.
 */
using DominoRun.Data;

namespace DominoRun
{
	public class PlaceSpecialObjectOperation : BaseBuildOperation
	{
		public PlaceSpecialObjectOperation(GameFieldTile gameFieldTile, SpecialObjectType specialObjectType) : base(gameFieldTile)
		{
			SpecialObjectType = specialObjectType;
		}

		public SpecialObjectType SpecialObjectType { get; private set; }

		public override void Execute()
		{
			GameField.SpecialObjects.Add(SpecialObjectType, GameFieldTile.Index);
		}

		public override void Revert()
		{
			GameFieldTile.Remove(GameFieldTile.SpecialObject);
		}
	}
}
