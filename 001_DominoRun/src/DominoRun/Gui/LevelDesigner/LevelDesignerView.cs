/*
 * Runs the level editor screen, where the player edits a resizable grid of platforms, blocks and
 * special objects, test-plays it and saves it as their own content. Navigating here selects the
 * own-created-content world, creates a default level if none is current, applies its name and size
 * and loads it. Taps outside the GUI go to the selected toolbox tool. Drags and resizes go into
 * the shared undo/redo manager, and every edit clears the recorded aim moves and time. Play mode
 * snapshots the level and restores it on exit, winning records new aim values, and Save writes the
 * field back into LevelContent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DominoRun.Content;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.GameObjects;
using DominoRun.Gui.Dialogs;
using DominoRun.Gui.LevelDesigner.Tools;
using Noesis;
using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Gui.Noesis.Services.DisplayService;
using Taldaza.Unity.Parallax;
using Taldaza.Unity.Services.Analytics;
using Taldaza.Unity.Storage;
using UnityEngine;
using ICommand = System.Windows.Input.ICommand;
using RelayCommand = Taldaza.Unity.Gui.Noesis.RelayCommand;
using SizeChangedEventArgs = DominoRun.GameObjects.SizeChangedEventArgs;
using Index = DominoRun.Data.Index;

namespace DominoRun.Gui.LevelDesigner
{
    [UserControlSource("Assets/[Gui]/LevelDesigner/LevelDesignerView.xaml")]
    public class LevelDesignerView : BaseGameViewModel, ILevelDesignerViewModel
    {
        /// <summary>
        /// Inclusive width limits in tiles. They are enforced by clamping in the GameFieldWidth
        /// setter and checked again by the CanDecrease and CanIncrease properties.
        /// </summary>
        private const int MinGamefieldWidth = 5;
        private const int MaxGamefieldWidth = 20;

        /// <summary>
        /// Inclusive height limits in tiles, used the same way as the width limits.
        /// </summary>
        private const int MinGamefieldHeight = 3;
        private const int MaxGamefieldHeight = 10;

        /// <summary>
        /// LevelName only accepts names strictly shorter than this, so at most 14 characters.
        /// </summary>
        private const int MaxLevelNameLength = 15;

        private bool _isInPlayMode;
        private bool _levelHasChanged;
        private string _levelName;

        /// <summary>
        /// Set only when a touch begins outside a GUI element. Touch-up then consumes it, so only a
        /// press that started on the game field can trigger a tool.
        /// </summary>
        private bool _hasTouchStarted;

        public LevelDesignerView()
        {
        }

        public override string Key
        {
            get { return ViewNames.LevelDesigner; }
        }

        protected override GameFieldType GameFieldType
        {
            get { return GameFieldType.LevelEditor; }
        }

        /// <summary>
        /// Created in OnBeginPostInit and handed to the Toolbox. Its execute and revert callbacks
        /// clear the aim values.
        /// </summary>
        public IUndoRedoManager UndoRedoManager { get; private set; }
        public Toolbox Toolbox { get; private set; }

        public ICommand PlayLevelCommand { get; private set; }
        public ICommand ClearCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand DecreaseGameFieldWidth { get; private set; }
        public ICommand IncreaseGameFieldWidth { get; private set; }
        public ICommand DecreaseGameFieldHeight { get; private set; }
        public ICommand IncreaseGameFieldHeight { get; private set; }

        #region Properties

        public bool IsInPlayMode
        {
            get { return _isInPlayMode; }
            set
            {
                if (value != _isInPlayMode)
                {
                    // Entering play mode needs exactly one Finisher block; zero or two both fail.
                    // On failure a message is shown and the flag stays false, with no property
                    // notification. Leaving play mode is never blocked.
                    if (value && this.GameField.Blocks.Items.Count(b => b.Type == BlockType.Finisher) != 1)
                    {
                        this.GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("LevelDesigner_FinisherRequired_Title", "LevelDesigner_FinisherRequired_Desc"));
                        return;
                    }

                    _isInPlayMode = value;
                    NotifyPropertyChanged("IsInPlayMode");

                    // Every command that depends on play mode has its enabled state refreshed
                    // before the field switches between editing and playing.
                    this.Toolbox.UpdateCanUndoRedo();
                    UpdateCanClear();
                    UpdateCanSave();
                    UpdateCanDeIncreaseGameFieldWidthHeight();

                    OnPlayModeChanged(value);
                }
            }
        }

        public bool LevelHasChanged
        {
            get { return _levelHasChanged; }
            set
            {
                if (value != _levelHasChanged)
                {
                    _levelHasChanged = value;
                    NotifyPropertyChanged("LevelHasChanged");

                    UpdateCanSave();
                }
            }
        }

        /// <summary>
        /// Kept in sync with OnCanClearCommand, which repeats the same test, and refreshed through
        /// UpdateCanClear.
        /// </summary>
        public bool CanClear
        {
            get { return !this.IsInPlayMode; }
        }

        public bool CanSave
        {
            get { return !this.IsInPlayMode && this.LevelHasChanged; }
        }

        public bool CanDecreaseGameFieldWidth
        {
            // Both the global minimum and the platform-derived minimum must be exceeded. For
            // example, at width 8 with a platform at X 7, the minimum is 8, so decreasing is
            // disabled.
            get { return !this.IsInPlayMode && this.GameFieldWidth > MinGamefieldWidth && this.GameFieldWidth > GetMinimumGameFieldWidth(); }
        }

        public bool CanIncreaseGameFieldWidth
        {
            get { return !this.IsInPlayMode && this.GameFieldWidth < MaxGamefieldWidth; }
        }

        public bool CanDecreaseGameFieldHeight
        {
            get { return !this.IsInPlayMode && this.GameFieldHeight > MinGamefieldHeight && this.GameFieldHeight > GetMinimumGameFieldHeight(); }
        }

        public bool CanIncreaseGameFieldHeight
        {
            get { return !this.IsInPlayMode && this.GameFieldHeight < MaxGamefieldHeight; }
        }

        public string LevelName
        {
            get { return _levelName; }
            set
            {
                // Null, unchanged or too-long values are ignored and the old name is kept. "My
                // Level" (8 characters) is accepted; a 15-character name is dropped without
                // notice.
                if (value != _levelName && value != null && value.Length < MaxLevelNameLength)
                {
                    _levelName = value;
                    NotifyPropertyChanged("LevelName");
                }
            }
        }

        public int GameFieldWidth
        {
            // Reads straight from the game field, so GameField_SizeChanged must raise the change
            // notification whenever the field resizes.
            get { return this.GameField != null ? this.GameField.SizeX : 0; }
            set
            {
                if (this.GameField != null && value != this.GameField.SizeX)
                {
                    // First clamped to the global range, then raised to the smallest width that
                    // still holds every platform. Example: with the rightmost platform at X 9, the
                    // minimum is 10, so a request for 6 becomes 10, and nothing happens if the
                    // width is already 10.
                    value = MathHelper.Clamp(value, MinGamefieldWidth, MaxGamefieldWidth);

                    int minGamefieldWidth = GetMinimumGameFieldWidth();
                    if (minGamefieldWidth > 0)
                    {
                        value = MathHelper.Clamp(value, minGamefieldWidth, MaxGamefieldWidth);
                    }

                    if (value != this.GameField.SizeX)
                    {
                        // Goes through an undoable operation instead of setting the size directly,
                        // so the undo history can restore the size.
                        ChangeGameFieldSize(value, this.GameFieldHeight);
                    }
                }
            }
        }

        public int GameFieldHeight
        {
            get { return this.GameField != null ? this.GameField.SizeY : 0; }
            set
            {
                if (this.GameField != null && value != this.GameField.SizeY)
                {
                    // Same two-stage clamp as the width. For example, with a top platform at Y 5
                    // the minimum is 6, so a request for 3 becomes 6.
                    value = MathHelper.Clamp(value, MinGamefieldHeight, MaxGamefieldHeight);

                    int minGamefieldHeight = GetMinimumGameFieldHeight();
                    if (minGamefieldHeight > 0)
                    {
                        value = MathHelper.Clamp(value, minGamefieldHeight, MaxGamefieldHeight);
                    }

                    if (value != this.GameField.SizeY)
                    {
                        ChangeGameFieldSize(this.GameFieldWidth, value);
                    }
                }
            }
        }

        #endregion

        public override void OnNavigatingTo(NavigationContext navigationContext)
        {
            base.OnNavigatingTo(navigationContext);

            // The editor only works on the own-created-content world, so any other current world
            // is replaced before a level is chosen.
            if (Singleton<GameConfig>.Instance.CurrentWorld.WorldType != (int)WorldType.OwnCreatedContent)
            {
                Singleton<GameConfig>.Instance.CurrentWorld = WorldDataProvider.Get(w => w.WorldType == (int)WorldType.OwnCreatedContent);
            }

            if (Singleton<GameConfig>.Instance.CurrentLevel == null)
            {
                Singleton<GameConfig>.Instance.CurrentLevel = CreateNewLevelData();
            }

            // Size and name are applied before LoadLevel, so the field has the right dimensions
            // when content is loaded. The setters do nothing while GameField is null.
            LevelName = Singleton<GameConfig>.Instance.CurrentLevel.Name;
            GameFieldWidth = Singleton<GameConfig>.Instance.CurrentLevel.SizeX;
            GameFieldHeight = Singleton<GameConfig>.Instance.CurrentLevel.SizeY;

            LoadLevel();

            // Update UI
            this.GameField.TileBackgrounds.Show();
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            SubscribeToInputEvents();
            this.GameField.IsInEditorMode = true;
            this.GameField.Interaction.AllowBlockSelection = false;

            // The hint is shown only until the player has seen it once; HandleShowHintDialogResult
            // stores that fact.
            if (!UnityStorageSingleton<Storages.GameData>.Instance.HasSeenHintDialog(HintDialogs.LevelDesigner))
            {
                GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("HintDialogs.LevelDesigner_Title", "HintDialogs.LevelDesigner_Message"), HandleShowHintDialogResult);
            }
        }

        public override void OnNavigatingFrom(NavigationContext navigationContext)
        {
            // Leaving play mode first restores the start state and re-subscribes the input
            // handlers. The unsubscribe below must come after it, or the re-subscribed handlers
            // would stay attached after leaving.
            this.IsInPlayMode = false;
            base.OnNavigatingFrom(navigationContext);

            UnsubscribeFromInputEvents();
        }

        public void UpdateCanClear()
        {
            NotifyPropertyChanged("CanClear");
        }

        public void UpdateCanSave()
        {
            NotifyPropertyChanged("CanSave");
        }

        /// <summary>
        /// Raises all four size-button notifications together, because play mode and platform
        /// placement affect every one of them.
        /// </summary>
        public void UpdateCanDeIncreaseGameFieldWidthHeight()
        {
            NotifyPropertyChanged("CanDecreaseGameFieldWidth");
            NotifyPropertyChanged("CanIncreaseGameFieldWidth");
            NotifyPropertyChanged("CanDecreaseGameFieldHeight");
            NotifyPropertyChanged("CanIncreaseGameFieldHeight");
        }

        protected override void OnBeginPostInit()
        {
            base.OnBeginPostInit();

            // Each command gets a can-execute predicate that mirrors the matching Can property.
            this.ClearCommand = new RelayCommand(OnClearCommand, OnCanClearCommand);
            this.SaveCommand = new RelayCommand(OnSaveCommand, OnCanSaveCommand);
            this.PlayLevelCommand = new RelayCommand(OnPlayLevelCommand, OnCanPlayLevelCommand);

            this.DecreaseGameFieldWidth = new RelayCommand(OnDecreaseGameFieldWidthCommand, OnCanDecreaseGameFieldWidthCommand);
            this.IncreaseGameFieldWidth = new RelayCommand(OnIncreaseGameFieldWidthCommand, OnCanIncreaseGameFieldWidthCommand);
            this.DecreaseGameFieldHeight = new RelayCommand(OnDecreaseGameFieldHeightCommand, OnCanDecreaseGameFieldHeightCommand);
            this.IncreaseGameFieldHeight = new RelayCommand(OnIncreaseGameFieldHeightCommand, OnCanIncreaseGameFieldHeightCommand);

            UndoRedoManager = new UndoRedoOperationManager();
            // Any executed or reverted operation changes the level, so recorded aim values and
            // best scores no longer apply.
            UndoRedoManager.OnExecute += operation => ResetMovesAndTimes();
            UndoRedoManager.OnRevert += operation => ResetMovesAndTimes();
            this.Toolbox = new Toolbox(this, this.Localization, this.UndoRedoManager);
            this.Toolbox.ToolUsed += Toolbox_ToolUsed;

            // Subscribed once during initialisation rather than on each navigation, unlike the
            // touch and drag handlers.
            this.GameField.SizeChanged += GameField_SizeChanged;
        }

        public override void OnHandleInput()
        {
            base.OnHandleInput();

            // Control+Z undoes and Control+Y redoes, only when the command can run. The letter
            // shortcuts below are checked whether or not Control is held, so Control+S also
            // selects the special-object tool.
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
            {
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    this.Toolbox.UndoCommand.ExecuteIfPossible();
                }
                else if (Input.GetKeyDown(KeyCode.Y))
                {
                    this.Toolbox.RedoCommand.ExecuteIfPossible();
                }
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                this.Toolbox.Select(ToolType.Demolish);
            }
            else if (Input.GetKeyDown(KeyCode.P))
            {
                this.Toolbox.Select(ToolType.PlacePlatform);
            }
            else if (Input.GetKeyDown(KeyCode.B))
            {
                this.Toolbox.Select(ToolType.PlaceBlock);
            }
            else if (Input.GetKeyDown(KeyCode.S))
            {
                this.Toolbox.Select(ToolType.PlaceSpecialObject);
            }
        }

        protected override void OnLevelLoaded()
        {
            base.OnLevelLoaded();

            // Runs after load so the camera and parallax limits fit the loaded level size.
            UpdateCameraBoundaries();

            // The load is not an undoable edit, so earlier history is dropped and the level starts
            // out unchanged.
            this.Toolbox.ClearUndoRedoManager();
            UpdateCanClear();
            UpdateCanSave();

            this.LevelHasChanged = false;
        }

        protected override void OnLevelWon()
        {
            base.OnLevelWon();

            // Aim time is updated if the best time is better than aim time
            if (this.Level.AimTime == 0 || this.GameField.Score.BestTime < this.Level.AimTime)
            {
                // An aim of 0 counts as unset, so the first win always sets it. Example: aim time
                // 12.5 and best time 10.2 give a new aim of 10.2, written to both the level and
                // GameInfo so Save picks it up.
                this.Level.AimTime = this.GameInfo.AimTime = this.GameField.Score.BestTime;
                this.LevelHasChanged = true;
            }

            // Aim moves are updated if the best moves are better than aim moves
            if (this.Level.AimMoves == 0 || this.GameField.Score.BestMoves < this.Level.AimMoves)
            {
                this.Level.AimMoves = this.GameInfo.AimMoves = this.GameField.Score.BestMoves;
                this.LevelHasChanged = true;
            }

            // Closing this dialog leaves play mode through HandleWinLoseDialogResult, which
            // restores the level's start state.
            this.GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("LevelDesigner_LevelWon_Title", "LevelDesigner_LevelWon_Desc"), HandleWinLoseDialogResult);
        }

        protected override void OnLevelLost()
        {
            base.OnLevelLost();

            string title = this.Localization.Localize("LevelDesigner_LevelLost_Title");
            // Unlike the other dialogs, the texts are localized here and passed as finished
            // strings, because the loss causes are appended. Example: two causes give the
            // description, a blank line, then "- cause1" and "- cause2" on separate lines.
            string message = this.Localization.Localize("LevelDesigner_LevelLost_Desc") + "\n";
            foreach (string cause in this.LoseCauseTexts)
            {
                message += "\n- " + cause;
            }
            this.GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData(false, title, message), HandleWinLoseDialogResult);
        }

        /// <summary>
        /// Called after any edit. Zeroing the aims means the next test win sets them fresh; the
        /// change flag enables Save.
        /// </summary>
        private void ResetMovesAndTimes()
        {
            if (this.Level != null)
            {
                this.Level.AimMoves = 0;
                this.Level.AimTime = 0f;
            }

            this.GameField.Score.ResetBest();
            this.GameInfo.Reset();

            this.LevelHasChanged = true;
        }

        /// <summary>
        /// A default 8x4 level, inside both size ranges, that belongs to the own-created-content
        /// world and is unlocked.
        /// </summary>
        private LevelData CreateNewLevelData()
        {
            var world = WorldDataProvider.Get(w => w.WorldType == (int)WorldType.OwnCreatedContent);

            var level = new LevelData
            {
                WorldID = world.ID,
                Name = "My Level",
                MaxPushes = 1,
                SizeX = 8,
                SizeY = 4,
            };

            level.IsUnlocked = true;
            level.Author = "me";
            return level;
        }

        /// <summary>
        /// Clears the field and the stored content together, then drops the undo history, so a
        /// clear cannot be undone step by step.
        /// </summary>
        private void ClearContent()
        {
            this.GameField.ClearContent();
            this.LevelContent.Clear();
            this.Toolbox.ClearUndoRedoManager();
            this.LevelHasChanged = true;
        }

        /// <summary>
        /// EasyTouch events are static, so each subscribe must be matched by
        /// UnsubscribeFromInputEvents, or the handlers keep this view reachable and responding
        /// after it is left. Play mode uses the same pair to turn off editing taps and drag
        /// recording.
        /// </summary>
        private void SubscribeToInputEvents()
        {
            EasyTouch.On_TouchStart += EasyTouch_On_TouchStart;
            EasyTouch.On_TouchUp += EasyTouch_On_TouchUp;
            this.GameField.Interaction.BlockDragEnd += Interaction_BlockDragged;
        }

        private void UnsubscribeFromInputEvents()
        {
            EasyTouch.On_TouchStart -= EasyTouch_On_TouchStart;
            EasyTouch.On_TouchUp -= EasyTouch_On_TouchUp;
            this.GameField.Interaction.BlockDragEnd -= Interaction_BlockDragged;
        }

        private void Save()
        {
            // LevelContent is rebuilt from scratch from the current field, so clearing first keeps
            // items from being added twice.
            this.LevelContent.Clear();

            // The query runs lazily inside AddRange, so the level ID is read at that moment. Every
            // row gets ID 0 and is linked to the level only through LevelID.
            var platforms = from p in this.GameField.Platforms.Items
                select new PlatformTileData
                {
                    ID = 0,
                    LevelID = this.LevelContent.Level.ID,
                    X = p.Index.X,
                    Y = p.Index.Y,
                };
            this.LevelContent.PlatformTiles.AddRange(platforms);

            var blocks = from b in this.GameField.Blocks.Items
                select new BlockData
                {
                    ID = 0,
                    LevelID = this.LevelContent.Level.ID,
                    X = b.Index.X,
                    Y = b.Index.Y,
                    Type = (int)b.Type,
                };
            this.LevelContent.Blocks.AddRange(blocks);

            var specialObjects = from s in this.GameField.SpecialObjects.Items
                select new SpecialObjectData
                {
                    ID = 0,
                    LevelID = this.LevelContent.Level.ID,
                    X = s.Index.X,
                    Y = s.Index.Y,
                    Type = (int)s.Type,
                    Properties = s.PropertiesString
                };
            this.LevelContent.SpecialObjects.AddRange(specialObjects);

            // Size and aim values come from the live field and GameInfo, so a win recorded in play
            // mode is saved too.
            this.LevelContent.Level.SizeX = this.GameFieldWidth;
            this.LevelContent.Level.SizeY = this.GameFieldHeight;

            this.LevelContent.Level.AimMoves = this.GameInfo.AimMoves;
            this.LevelContent.Level.AimTime = this.GameInfo.AimTime;

            this.LevelContent.Level.Name = this.LevelName;

            // Theme and version come from the least world content the saved objects require. If
            // none is found, theme 1 and version 0 are used.
            WorldContent worldContent = Singleton<ContentManager>.Instance.GetMinRequiredWorldContent(this.LevelContent);
            this.LevelContent.Level.ThemeID = worldContent != null ? worldContent.ThemeID : 1L;
            this.LevelContent.Level.Version = worldContent != null ? worldContent.Version : 0;

            this.LevelContentManager.Save(this.LevelContent);

            // Cleared only after the content manager returns, so a failed save leaves the level
            // marked as changed.
            this.LevelHasChanged = false;
        }

        /// <summary>
        /// Switches the field between editing and playing. Entering play snapshots the level
        /// content; leaving restores that snapshot, so anything moved during the test run is thrown
        /// away. Editor input is off while playing, so taps and drags are not recorded as edits.
        /// </summary>
        private void OnPlayModeChanged(bool isInPlayMode)
        {
            if (isInPlayMode)
            {
                UnsubscribeFromInputEvents();
                this.GameField.Timer.Restart();
                this.GameField.IsInEditorMode = false;
                this.GameField.Interaction.AllowBlockSelection = true;
                this.GameField.TileBackgrounds.Hide();
                this.GameField.Manager.SaveState(this.GameField.Manager.LevelContent);
            }
            else
            {
                this.GameField.Timer.Stop();
                this.GameField.IsInEditorMode = true;
                this.GameField.Interaction.AllowBlockSelection = false;
                this.GameField.TileBackgrounds.Show();
                this.GameField.Manager.RestoreLevelStartState();
                this.GameField.Highlighting.Reset();
                SubscribeToInputEvents();
                HighlightManager.Clear();
            }
        }

        private void ChangeGameFieldSize(int width, int height)
        {
            // The operation keeps both the new and the current size, so reverting it can restore
            // the old dimensions. It runs once here and is then stored for undo.
            var operation = new ChangeGamefieldSizeOperation(this.GameField, new Index(width, height), this.GameField.Size);
            operation.Execute();
            this.UndoRedoManager.Add(operation);

            UpdateCanDeIncreaseGameFieldWidthHeight();
            this.Toolbox.UpdateCanUndoRedo();
        }

        /// <summary>
        /// Returns the smallest width that keeps every platform inside the field. Example:
        /// platforms at X 2 and 7 give 8. With no platforms, or when the rightmost one is at X 0,
        /// it returns 0, which the callers treat as no extra limit.
        /// </summary>
        private int GetMinimumGameFieldWidth()
        {
            if (this.GameField == null || this.GameField.Platforms == null || this.GameField.Platforms.Count == 0)
            {
                return 0;
            }

            int minWidth = this.GameField.Platforms.Items.Max(p => p.Index.X);
            if (minWidth > 0)
            {
                minWidth++;
            }
            return minWidth;
        }

        /// <summary>
        /// Same rule for the vertical axis. Example: a topmost platform at Y 4 gives a minimum
        /// height of 5.
        /// </summary>
        private int GetMinimumGameFieldHeight()
        {
            if (this.GameField == null || this.GameField.Platforms == null || this.GameField.Platforms.Count == 0)
            {
                return 0;
            }

            int minHeight = this.GameField.Platforms.Items.Max(p => p.Index.Y);
            if (minHeight > 0)
            {
                minHeight++;
            }
            return minHeight;
        }

        private void UpdateCameraBoundaries()
        {
            // The camera area is padded beyond the field, two tiles wider and one tile taller; for
            // example, an 8x4 field gives 10x5.
            this.GameField.CameraInteraction.SetGameFieldSize(new Index(this.GameFieldWidth + 2, this.GameFieldHeight + 1));

            // The parallax range covers the camera's largest distance plus the parallax layer's
            // depth, with 10% extra. Example: 20 and 5 give 27.5.
            SingletonBehaviour<ParallaxManager>.Instance.MaxDistance = (Mathf.Abs(this.GameField.CameraInteraction.MaxCameraDistance) + Mathf.Abs(SingletonBehaviour<ParallaxManager>.Instance.transform.position.z)) * 1.1f;
            SingletonBehaviour<ParallaxManager>.Instance.ResetPositions();
        }

        #region Event Handler

        /// <summary>
        /// Called when the message dialog (hint about the controls) gets closed by the user,
        /// remembers that user has seen it already so it will not be displayed again
        /// </summary>
        /// <param name="dialogResult">The dialog result</param>
        private void HandleShowHintDialogResult(DialogResult dialogResult)
        {
            // Marked as seen whatever the dialog result was.
            UnityStorageSingleton<Storages.GameData>.Instance.SetHasSeenHintDialog(HintDialogs.LevelDesigner);
        }

        /// <summary>
        /// Only a Yes answer leaves the view. Nothing is saved here, so the unsaved changes are
        /// dropped; any other answer keeps the editor open.
        /// </summary>
        private void HandleQuitSaveDialogResult(DialogResult dialogResult)
        {
            if (dialogResult == DialogResult.Yes)
            {
                GoBack();
            }
        }

        /// <summary>
        /// Called when the message dialog (won or lost information) gets closed by the user
        /// </summary>
        /// <param name="dialogResult">The dialog result</param>
        private void HandleWinLoseDialogResult(DialogResult dialogResult)
        {
            this.IsInPlayMode = false;
        }

        /// <summary>
        /// Every tool use except the hand tool counts as an edit and clears the recorded aims.
        /// </summary>
        private void Toolbox_ToolUsed(object sender, ToolUsedEventArgs e)
        {
            // When the hand was active, nothing should be reset. Nothing will directly be changed on the GameField
            if (e.Tool.ToolType == ToolType.Hand)
            {
                return;
            }

            ResetMovesAndTimes();
        }

        /// <summary>
        /// Raised for every size change, including ones made by undo or redo, so the bound width
        /// and height, aims and camera all follow the field.
        /// </summary>
        void GameField_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            NotifyPropertyChanged("GameFieldWidth");
            NotifyPropertyChanged("GameFieldHeight");

            ResetMovesAndTimes();
            UpdateCameraBoundaries();
        }

        #region Event Handlers - EasyTouch

        private void EasyTouch_On_TouchStart(Gesture gesture)
        {
            // Touches that start over a GUI element are ignored, so pressing toolbar buttons never
            // places or removes tiles.
            if (SingletonBehaviour<GuiBehaviour>.Instance.IsMouseOverElement)
            {
                return;
            }

            _hasTouchStarted = true;
        }

        private void EasyTouch_On_TouchUp(Gesture gesture)
        {
            if (SingletonBehaviour<GuiBehaviour>.Instance.IsMouseOverElement)
            {
                return;
            }

            // Consumes the start flag. A release with no matching start on the field, such as a
            // press that began on the GUI, is ignored.
            if (_hasTouchStarted)
            {
                _hasTouchStarted = false;
            }
            else
            {
                return;
            }

            var tapPos = gesture.GetTouchToWorldPoint(-EasyTouch.GetCamera(0).transform.position.z);
            var pickedObject = gesture.pickedObject;
            if (pickedObject != null)
            {
                // With no tool selected, a tap does nothing.
                if (this.Toolbox.SelectedTool == null)
                {
                    return;
                }

                // Only objects with a tile attachment map to a tile. The tool checks CanUse on
                // that tile first, so a tool that cannot be used there does nothing.
                var attachment = pickedObject.GetComponent<BaseGameFieldTileAttachment>();
                var tile = attachment != null ? attachment.GameFieldTile : null;
                if (tile != null)
                {
                    if (this.Toolbox.SelectedTool.Tool.CanUse(tile.GameField, tile))
                    {
                        this.Toolbox.SelectedTool.Tool.Use(tile.GameField, tile);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Records a block drag made on the field as an undoable step. The operation is added to
        /// the history without calling Execute here, and the drag counts as an edit, so the aims
        /// are cleared.
        /// </summary>
        private void Interaction_BlockDragged(object sender, BlockDragEventArgs e)
        {
            var dragBlockOperation = new DragBlockOperation(this.GameField.GetTile(e.From), this.GameField.GetTile(e.To));
            this.Toolbox.UndoRedoManager.Add(dragBlockOperation);
            this.Toolbox.UpdateCanUndoRedo();

            ResetMovesAndTimes();
        }

        #endregion Event Handler

        #region Command Handler

        protected override void OnGoBackCommand(object obj)
        {
            // With unsaved changes the player must confirm leaving with Yes or No; otherwise the
            // view closes at once.
            if (this.LevelHasChanged)
            {
                this.GuiDisplayService.ShowModal(ViewNames.MessageDialog, new MessageDialogUserData("LevelDesigner_QuitSave_Title", "LevelDesigner_QuitSave_Desc", true, DialogResult.Yes, DialogResult.No), HandleQuitSaveDialogResult);
            }
            else
            {
                GoBack();
            }
        }

        private void OnPlayLevelCommand(object obj)
        {
            // Toggles through the IsInPlayMode setter, so the finisher check can still refuse to
            // start play even though the command is always enabled.
            this.IsInPlayMode = !this.IsInPlayMode;
        }

        private bool OnCanPlayLevelCommand(object obj)
        {
            return true;
        }

        private void OnSaveCommand(object obj)
        {
            Save();
        }

        private bool OnCanSaveCommand(object obj)
        {
            return this.CanSave;
        }

        private void OnDecreaseGameFieldWidthCommand(object obj)
        {
            // Steps by one through the setter, so the range and platform clamps still apply.
            this.GameFieldWidth--;
        }

        private bool OnCanDecreaseGameFieldWidthCommand(object obj)
        {
            return this.CanDecreaseGameFieldWidth;
        }

        private void OnIncreaseGameFieldWidthCommand(object obj)
        {
            // Goes through the setter, which clamps to the maximum of 20.
            this.GameFieldWidth++;
        }

        private bool OnCanIncreaseGameFieldWidthCommand(object obj)
        {
            return this.CanIncreaseGameFieldWidth;
        }

        private void OnDecreaseGameFieldHeightCommand(object obj)
        {
            // Goes through the setter, so the height cannot drop below the minimum or below the
            // top platform row.
            this.GameFieldHeight--;
        }

        private bool OnCanDecreaseGameFieldHeightCommand(object obj)
        {
            return this.CanDecreaseGameFieldHeight;
        }

        private void OnIncreaseGameFieldHeightCommand(object obj)
        {
            // Goes through the setter, which clamps to the maximum of 10.
            this.GameFieldHeight++;
        }

        private bool OnCanIncreaseGameFieldHeightCommand(object obj)
        {
            return this.CanIncreaseGameFieldHeight;
        }

        private void OnClearCommand(object obj)
        {
            Debug.Log("Clear Command");
            // Also clears the undo history and marks the level changed.
            ClearContent();
        }

        private bool OnCanClearCommand(object obj)
        {
            return !this.IsInPlayMode;
        }

        #endregion
    }
}
