using Taldaza;

namespace DominoRun.Gui.LevelDesigner.Tools
{
    /// <summary>
    /// Tool to select elements on the game field.
    /// </summary>
    public class HandTool : BaseTool
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HandTool"/> class.
        /// </summary>
        /// <param name="toolbox">The toolbox.</param>
        /// <param name="undoRedoManager">The undo redo manager.</param>
        public HandTool(Toolbox toolbox, IUndoRedoManager undoRedoManager)
            : base(toolbox, undoRedoManager, ToolCategory.Standard, ToolType.Hand)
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
            return true;
        }
    }
}
