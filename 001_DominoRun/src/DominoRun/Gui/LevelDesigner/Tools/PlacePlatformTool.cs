using Taldaza;

namespace DominoRun.Gui.LevelDesigner.Tools
{
    /// <summary>
    /// Tool to place a platform.
    /// </summary>
    public class PlacePlatformTool : BaseTool
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlacePlatformTool"/> class.
        /// </summary>
        /// <param name="toolbox">The toolbox.</param>
        /// <param name="undoRedoManager">The undo redo manager.</param>
        public PlacePlatformTool(Toolbox toolbox, IUndoRedoManager undoRedoManager)
            : base(toolbox, undoRedoManager, ToolCategory.Standard, ToolType.PlacePlatform)
        {
        }

        /// <summary>
        /// Uses the tool.
        /// </summary>
        /// <param name="gameField">The game field.</param>
        /// <param name="gameFieldTile">The game field tile.</param>
        /// <returns>Whether the tool is used.</returns>
        protected override bool OnUse(GameField gameField, GameFieldTile gameFieldTile)
        {
            PlacePlatformOperation placePlatformOperation = new PlacePlatformOperation(gameFieldTile);
            placePlatformOperation.Execute();
            UndoRedoManager.Add(placePlatformOperation);
            return true;
        }

        /// <summary>
        /// Determines whether this tool can be used on the specified game field.
        /// </summary>
        /// <param name="gameField">The game field.</param>
        /// <param name="gameFieldTile">The game field tile.</param>
        /// <returns>Whether the tool can be used.</returns>
        protected override bool OnCanUse(GameField gameField, GameFieldTile gameFieldTile)
        {
            return gameFieldTile.PlatformTile == null;
        }
    }
}
