/*
 * Event data for a level-designer tool use, carrying the game field, the tile acted on and the
 * tool, all set once in the constructor.
 */
using System;

namespace DominoRun.Gui.LevelDesigner
{
	public class ToolUsedEventArgs : EventArgs
	{
		public ToolUsedEventArgs(GameField gameField, GameFieldTile gameFieldTile, Tools.BaseTool tool)
		{
			GameField = gameField;
			GameFieldTile = gameFieldTile;
			Tool = tool;
		}
		
		public GameField GameField { get; private set; }
		public GameFieldTile GameFieldTile { get; private set; }
		public Tools.BaseTool Tool { get; private set; }
	}
}
