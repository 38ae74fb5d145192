using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Taldaza;
using DominoRun.Data;
using DominoRun.Gui.LevelDesigner.Tools;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.LocalizationService;
using UnityEngine;

namespace DominoRun.Gui.LevelDesigner
{
    /// <summary>
    /// The Toolbox holds all tools of the level designer and the tool categories.
    /// </summary>
    public class Toolbox : BaseViewModel
    {
        /// <summary>
        /// All tools.
        /// </summary>
        private readonly List<ToolContainer> _allTools = new List<ToolContainer>();

        /// <summary>
        /// The selected tools for each category.
        /// </summary>
        private readonly Dictionary<ToolCategory, ToolContainer> _selectedTools = new Dictionary<ToolCategory, ToolContainer>();

        /// <summary>
        /// The currently selected tool category.
        /// </summary>
        private ToolCategoryContainer _selectedToolCategory;

        /// <summary>
        /// The currently selected tool.
        /// </summary>
        private ToolContainer _selectedTool;

        /// <summary>
        /// The currently selected tool as string.
        /// </summary>
        private string _selectedToolString;

        /// <summary>
        /// Occurs when a tool is used.
        /// </summary>
        public event EventHandler<ToolUsedEventArgs> ToolUsed;


        /// <summary>
        /// Initializes a new instance of the <see cref="Toolbox"/> class.
        /// </summary>
        /// <param name="levelDesigner">The level designer.</param>
        /// <param name="localizationService">The localization service.</param>
        /// <param name="undoRedoManager">The undo redo manager.</param>
        public Toolbox(ILevelDesignerViewModel levelDesigner, ILocalizationService localizationService, IUndoRedoManager undoRedoManager)
        {
            LevelDesigner = levelDesigner;
            Localization = localizationService;
            UndoRedoManager = undoRedoManager;
            ToolCategories = new ObservableCollection<ToolCategoryContainer>();
            Tools = new ObservableCollection<ToolContainer>();

            UndoCommand = new RelayCommand(OnUndoCommand, OnCanUndoCommand);
            RedoCommand = new RelayCommand(OnRedoCommand, OnCanRedoCommand);

            FillToolCategories();
            FillTools();
            Select(ToolCategory.Standard);
            Select(ToolType.PlacePlatform);

            UpdateLocalization();
        }

        /// <summary>
        /// Gets the level designer.
        /// </summary>
        public ILevelDesignerViewModel LevelDesigner { get; private set; }

        /// <summary>
        /// Gets the localization service.
        /// </summary>
        public ILocalizationService Localization { get; private set; }

        /// <summary>
        /// Gets the undo redo manager.
        /// </summary>
        public IUndoRedoManager UndoRedoManager { get; private set; }

        /// <summary>
        /// Gets the undo command.
        /// </summary>
        public ICommand UndoCommand { get; private set; }

        /// <summary>
        /// Gets the redo command.
        /// </summary>
        public ICommand RedoCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating whether it is possible to undo.
        /// </summary>
        public bool CanUndo
        {
            get
            {
                return !LevelDesigner.IsInPlayMode && UndoRedoManager.CanUndo;
            }
        }

        /// <summary>
        /// Gets a value indicating whether it is possible to redo.
        /// </summary>
        public bool CanRedo
        {
            get
            {
                return !LevelDesigner.IsInPlayMode && UndoRedoManager.CanRedo;
            }
        }

        /// <summary>
        /// Gets the tool categories.
        /// </summary>
        public ObservableCollection<ToolCategoryContainer> ToolCategories { get; private set; }

        /// <summary>
        /// Gets the tools to display.
        /// </summary>
        public ObservableCollection<ToolContainer> Tools { get; private set; }

        /// <summary>
        /// Gets or sets the currently selected tool category.
        /// </summary>
        public ToolCategoryContainer SelectedToolCategory
        {
            get
            {
                return _selectedToolCategory;
            }

            set
            {
                if (value != _selectedToolCategory)
                {
                    _selectedToolCategory = value;
                    NotifyPropertyChanged("SelectedToolCategory");

                    if (value != null)
                    {
                        OnToolCategorySelected(value.ToolCategory);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the currently selected tool.
        /// </summary>
        public ToolContainer SelectedTool
        {
            get
            {
                return _selectedTool;
            }

            set
            {
                if (value != _selectedTool)
                {
                    _selectedTool = value;
                    NotifyPropertyChanged("SelectedTool");

                    OnToolSelected(value);
                }
            }
        }

        /// <summary>
        /// Gets the selected tool as string.
        /// </summary>
        public string SelectedToolString
        {
            get
            {
                return _selectedToolString;
            }

            set
            {
                if (value != _selectedToolString)
                {
                    _selectedToolString = value;
                    NotifyPropertyChanged("SelectedToolString");
                }
            }
        }

        /// <summary>
        /// Selects the specified tool category.
        /// </summary>
        /// <param name="toolCategory">The tool category.</param>
        public void Select(ToolCategory toolCategory)
        {
            SelectedToolCategory = ToolCategories.FirstOrDefault(tc => tc.ToolCategory == toolCategory);
        }

        /// <summary>
        /// Selects the specified tool type.
        /// </summary>
        /// <param name="toolType">Type of the tool.</param>
        public void Select(ToolType toolType)
        {
            if (SelectedTool != null && SelectedTool.ToolType == toolType)
            {
                return;
            }

            ToolContainer toolContainer = _allTools.FirstOrDefault(t => t.ToolType == toolType);

            if (toolContainer == null)
            {
                return;
            }

            if (SelectedTool != null && SelectedTool.ToolCategory != toolContainer.ToolCategory)
            {
                _selectedTools[toolContainer.ToolCategory] = toolContainer;
                Select(toolContainer.ToolCategory);
            }
            else
            {
                SelectedTool = toolContainer;
            }
        }

        /// <summary>
        /// Clears the undo redo manager.
        /// </summary>
        public void ClearUndoRedoManager()
        {
            UndoRedoManager.Clear();
            UpdateCanUndoRedo();
        }

        /// <summary>
        /// Updates the can undo redo properties.
        /// </summary>
        public void UpdateCanUndoRedo()
        {
            NotifyPropertyChanged("CanUndo");
            NotifyPropertyChanged("CanRedo");
        }

        /// <summary>
        /// Raises the tool used event.
        /// </summary>
        /// <param name="gameField">The game field.</param>
        /// <param name="gameFieldTile">The game field tile.</param>
        /// <param name="tool">The tool.</param>
        public void RaiseToolUsedEvent(GameField gameField, GameFieldTile gameFieldTile, BaseTool tool)
        {
            if (ToolUsed != null)
            {
                ToolUsed(this, new ToolUsedEventArgs(gameField, gameFieldTile, tool));
            }

            UpdateCanUndoRedo();
        }

        /// <summary>
        /// Fills the tool categories.
        /// </summary>
        private void FillToolCategories()
        {
            ToolCategories.Add(new ToolCategoryContainer(Localization, ToolCategory.Standard));
            ToolCategories.Add(new ToolCategoryContainer(Localization, ToolCategory.Block));

            if (Debug.isDebugBuild)
            {
                ToolCategories.Add(new ToolCategoryContainer(Localization, ToolCategory.SpecialObject));
            }
        }

        /// <summary>
        /// Fills the tools.
        /// </summary>
        private void FillTools()
        {
            AddTool(new HandTool(this, UndoRedoManager));
            AddTool(new DemolishTool(this, UndoRedoManager));
            AddTool(new PlacePlatformTool(this, UndoRedoManager));

            AddTool(new PlaceBlockTool(this, UndoRedoManager, BlockType.Standard));
            AddTool(new PlaceBlockTool(this, UndoRedoManager, BlockType.Finisher));
            AddTool(new PlaceBlockTool(this, UndoRedoManager, BlockType.Stopper));
            AddTool(new PlaceBlockTool(this, UndoRedoManager, BlockType.Tumbler));
            AddTool(new PlaceBlockTool(this, UndoRedoManager, BlockType.Filler));
            AddTool(new PlaceBlockTool(this, UndoRedoManager, BlockType.Splitter));
            AddTool(new PlaceBlockTool(this, UndoRedoManager, BlockType.Exploder));
            AddTool(new PlaceBlockTool(this, UndoRedoManager, BlockType.Delayer));
            AddTool(new PlaceBlockTool(this, UndoRedoManager, BlockType.Vanisher));

            AddTool(new PlaceSpecialObjectTool(this, UndoRedoManager, SpecialObjectType.RemotePusher));
        }

        /// <summary>
        /// Adds a tool.
        /// </summary>
        /// <param name="tool">The tool.</param>
        private void AddTool(BaseTool tool)
        {
            _allTools.Add(new ToolContainer(Localization, tool));
        }

        /// <summary>
        /// Is called when a tool category is selected.
        /// </summary>
        /// <param name="toolCategory">The tool category.</param>
        private void OnToolCategorySelected(ToolCategory toolCategory)
        {
            Tools.Fill(_allTools.Where(t => t.ToolCategory == toolCategory));

            if (_selectedTools.ContainsKey(toolCategory))
            {
                SelectedTool = _selectedTools[toolCategory];
            }
            else
            {
                SelectedTool = Tools.FirstOrDefault();
            }
        }

        /// <summary>
        /// Is called when a tool is selected.
        /// </summary>
        /// <param name="toolContainer">An encapsulation container for selected tool.</param>
        private void OnToolSelected(ToolContainer toolContainer)
        {
            if (toolContainer == null)
            {
                return;
            }

            _selectedTools[toolContainer.ToolCategory] = toolContainer;
            CreateSelectedToolString(toolContainer.Tool);
        }

        /// <summary>
        /// Updates the localization.
        /// </summary>
        private void UpdateLocalization()
        {
            foreach (ToolCategoryContainer toolCategory in ToolCategories)
            {
                toolCategory.UpdateLocalization();
            }

            foreach (ToolContainer tool in _allTools)
            {
                tool.UpdateLocalization();
            }
        }

        /// <summary>
        /// Creates the selected tool string.
        /// </summary>
        /// <param name="baseTool">The base tool.</param>
        private void CreateSelectedToolString(BaseTool baseTool)
        {
            if (baseTool == null)
            {
                return;
            }

            if (baseTool.ToolType == ToolType.PlaceBlock)
            {
                SelectedToolString = string.Format("{0} - {1}", Localization.LocalizeEnum(baseTool.ToolType), Localization.LocalizeEnum((baseTool as PlaceBlockTool).BlockType));
            }
            else if (baseTool.ToolType == ToolType.PlaceSpecialObject)
            {
                SelectedToolString = string.Format("{0} - {1}", Localization.LocalizeEnum(baseTool.ToolType), Localization.LocalizeEnum((baseTool as PlaceSpecialObjectTool).SpecialObjectType));
            }
            else
            {
                SelectedToolString = Localization.LocalizeEnum(baseTool.ToolType);
            }
        }

        /// <summary>
        /// Is called when to do an undo step.
        /// </summary>
        /// <param name="obj">Unused.</param>
        private void OnUndoCommand(object obj)
        {
            Debug.Log("Undo Command");
            UndoRedoManager.Undo();
            UpdateCanUndoRedo();
        }

        /// <summary>
        /// Is called to query whether it is possible to do an undo step.
        /// </summary>
        /// <param name="obj">Unused.</param>
        /// <returns>Whether it is possible to do an undo step.</returns>
        private bool OnCanUndoCommand(object obj)
        {
            return CanUndo;
        }

        /// <summary>
        /// Is called when to do an redo step.
        /// </summary>
        /// <param name="obj">Unused.</param>
        private void OnRedoCommand(object obj)
        {
            Debug.Log("Redo Command");
            UndoRedoManager.Redo();
            UpdateCanUndoRedo();
        }

        /// <summary>
        /// Is called to query whether it is possible to do an redo step.
        /// </summary>
        /// <param name="obj">Unused.</param>
        /// <returns>Whether it is possible to do an redo step.</returns>
        private bool OnCanRedoCommand(object obj)
        {
            return CanRedo;
        }
    }
}
