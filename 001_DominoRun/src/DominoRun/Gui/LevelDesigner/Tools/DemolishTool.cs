using System.Linq;
using Taldaza;
using UnityEngine;

namespace DominoRun.Gui.LevelDesigner.Tools
{
    /// <summary>
    /// The demolish tool to remove an object (block, special block, platform) from the field.
    /// </summary>
    public class DemolishTool : BaseTool
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DemolishTool"/> class.
        /// </summary>
        /// <param name="toolbox">The toolbox.</param>
        /// <param name="undoRedoManager">The undo redo manager.</param>
        public DemolishTool(Toolbox toolbox, IUndoRedoManager undoRedoManager)
            : base(toolbox, undoRedoManager, ToolCategory.Standard, ToolType.Demolish)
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
            BaseBuildOperation operation = null;

            if (gameFieldTile.SpecialObject != null)
            {
                operation = new DemolishSpecialObjectOperation(gameFieldTile);
            }
            else if (gameFieldTile.Blocks.HasBlock)
            {
                operation = new DemolishBlockOperation(gameFieldTile);
            }
            else if (gameFieldTile.PlatformTile != null)
            {
                operation = new DemolishPlatformOperation(gameFieldTile);
            }

            if (operation == null)
            {
                return false;
            }

            operation.Execute();
            UndoRedoManager.Add(operation);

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
            return gameFieldTile.SpecialObject != null || gameFieldTile.Blocks.HasBlock || gameFieldTile.PlatformTile != null;
        }
    }
}
