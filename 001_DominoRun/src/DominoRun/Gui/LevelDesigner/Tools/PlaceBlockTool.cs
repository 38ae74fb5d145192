using System;
using Taldaza;
using DominoRun.Data;

namespace DominoRun.Gui.LevelDesigner.Tools
{
    /// <summary>
    /// Places a block on the field.
    /// </summary>
    public class PlaceBlockTool : BaseTool
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlaceBlockTool" /> class.
        /// </summary>
        /// <param name="toolbox">The toolbox.</param>
        /// <param name="undoRedoManager">The undo redo manager.</param>
        /// <param name="blockType">Type of the block.</param>
        public PlaceBlockTool(Toolbox toolbox, IUndoRedoManager undoRedoManager, BlockType blockType)
            : base(toolbox, undoRedoManager, ToolCategory.Block, ToolType.PlaceBlock)
        {
            BlockType = blockType;
        }

        /// <summary>
        /// Gets the type of the block.
        /// </summary>
        public BlockType BlockType { get; private set; }

        /// <summary>
        /// Uses the tool.
        /// </summary>
        /// <param name="gameField">The game field.</param>
        /// <param name="gameFieldTile">The game field tile.</param>
        /// <returns>Whether the tool is used.</returns>
        protected override bool OnUse(GameField gameField, GameFieldTile gameFieldTile)
        {
            PlaceBlockOperation placeBlockOperation = new PlaceBlockOperation(gameFieldTile, BlockType);
            placeBlockOperation.Execute();
            UndoRedoManager.Add(placeBlockOperation);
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
            return gameFieldTile.PlatformTile != null && !gameFieldTile.Blocks.HasBlock && gameFieldTile.SpecialObject == null;
        }
    }
}
