using System;
using Taldaza;
using Taldaza.Unity.Gui.Noesis;

namespace DominoRun.Gui.LevelDesigner.Tools
{
    /// <summary>
    /// Base class for all tools of the level designer.
    /// </summary>
    public abstract class BaseTool : BaseViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseTool" /> class.
        /// </summary>
        /// <param name="toolbox">The toolbox.</param>
        /// <param name="undoRedoManager">The undo redo manager.</param>
        /// <param name="toolCategory">The tool category.</param>
        /// <param name="toolType">Type of the tool.</param>
        protected BaseTool(Toolbox toolbox, IUndoRedoManager undoRedoManager, ToolCategory toolCategory, ToolType toolType)
        {
            Toolbox = toolbox;
            UndoRedoManager = undoRedoManager;
            ToolCategory = toolCategory;
            ToolType = toolType;
        }

        /// <summary>
        /// Gets the tool box.
        /// </summary>
        protected Toolbox Toolbox { get; private set; }

        /// <summary>
        /// Gets the undo redo manager.
        /// </summary>
        protected IUndoRedoManager UndoRedoManager { get; private set; }

        /// <summary>
        /// Gets the tool category.
        /// </summary>
        public ToolCategory ToolCategory { get; private set; }

        /// <summary>
        /// Gets the type of the tool.
        /// </summary>
        public ToolType ToolType { get; private set; }

        /// <summary>
        /// Uses the specified game field.
        /// </summary>
        /// <param name="gameField">The game field.</param>
        /// <param name="gameFieldTile">The game field tile.</param>
        /// <returns>Whether the tool is used.</returns>
        public bool Use(GameField gameField, GameFieldTile gameFieldTile)
        {
            if (!CanUse(gameField, gameFieldTile))
            {
                return false;
            }

            bool usedTool = OnUse(gameField, gameFieldTile);
            if (usedTool)
            {
                Toolbox.RaiseToolUsedEvent(gameField, gameFieldTile, this);
            }

            return usedTool;
        }

        /// <summary>
        /// Determines whether this tool can be used on the specified game field.
        /// </summary>
        /// <param name="gameField">The game field.</param>
        /// <param name="gameFieldTile">The game field tile.</param>
        /// <returns>Whether the tool can be used.</returns>
        public bool CanUse(GameField gameField, GameFieldTile gameFieldTile)
        {
            return OnCanUse(gameField, gameFieldTile);
        }

        /// <summary>
        /// Called when tool is used for the specified game field.
        /// </summary>
        /// <param name="gameField">The game field.</param>
        /// <param name="gameFieldTile">The game field tile.</param>
        /// <returns>Whether the tool is used.</returns>
        protected abstract bool OnUse(GameField gameField, GameFieldTile gameFieldTile);

        /// <summary>
        /// Determines whether this tool can be used on the specified game field.
        /// </summary>
        /// <param name="gameField">The game field.</param>
        /// <param name="gameFieldTile">The game field tile.</param>
        /// <returns>Whether the tool can be used.</returns>
        protected abstract bool OnCanUse(GameField gameField, GameFieldTile gameFieldTile);
    }
}
