using System;
using Taldaza;
using DominoRun.Data;

namespace DominoRun.Gui.LevelDesigner.Tools
{
    /// <summary>
    /// Tool to place a special object.
    /// </summary>
    public class PlaceSpecialObjectTool : BaseTool
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PlaceSpecialObjectTool"/> class.
        /// </summary>
        /// <param name="toolbox">The toolbox.</param>
        /// <param name="undoRedoManager">The undo redo manager.</param>
        /// <param name="specialObjectType">Type of the special object.</param>
        public PlaceSpecialObjectTool(Toolbox toolbox, IUndoRedoManager undoRedoManager, SpecialObjectType specialObjectType)
            : base(toolbox, undoRedoManager, ToolCategory.SpecialObject, ToolType.PlaceSpecialObject)
        {
            SpecialObjectType = specialObjectType;
        }

        /// <summary>
        /// Gets the type of the special object.
        /// </summary>
        public SpecialObjectType SpecialObjectType { get; private set; }

        /// <summary>
        /// Uses the tool.
        /// </summary>
        /// <param name="gameField">The game field.</param>
        /// <param name="gameFieldTile">The game field tile.</param>
        /// <returns>Whether the tool is used.</returns>
        protected override bool OnUse(GameField gameField, GameFieldTile gameFieldTile)
        {
            PlaceSpecialObjectOperation placeSpecialObjectOperation = new PlaceSpecialObjectOperation(gameFieldTile, SpecialObjectType);
            placeSpecialObjectOperation.Execute();
            UndoRedoManager.Add(placeSpecialObjectOperation);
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
