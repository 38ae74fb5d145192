/*
 * Turns touch gestures on the game field into block selection, toppling and drag-and-drop moves,
 * and reports each outcome through events. Start subscribes the private handlers to the static
 * EasyTouch gesture events, and Stop removes them. A tap reaches Select or Deselect through the
 * touch-up handler. A swipe on a selected block reaches Push. A drag runs from drag start, which
 * records the block and its home tile, through drag, which moves the block under the finger, to
 * drag end, which places it or sends it back. These handlers share the selected block, the dragged
 * block, its tile and the drag flag.
 */
using System;
using UnityEngine;

using Taldaza;
using Taldaza.Unity;
using Taldaza.Unity.Gui.Noesis;

using DominoRun.Data;
using DominoRun.GameObjects;
using Index = DominoRun.Data.Index;

namespace DominoRun
{
	public class GameFieldInteraction : BaseGameFieldExtension
	{
		/// <summary>
		/// Tile the dragged block came from. It is the fallback placement and highlight target when
		/// the cell under the block can't take it, and it is cleared at drag end.
		/// </summary>
		private GameFieldTile _pickedFromTile;
		/// <summary>
		/// The single selected block, or null; Select and Deselect keep it in step with the block's
		/// IsSelected flag.
		/// </summary>
		private Block _selectedBlock;
        /// <summary>
        /// Block being dragged between drag start and drag end; while it is null the drag and
        /// drag-end handlers do nothing to any block.
        /// </summary>
        private Block _pickedBlock;

        /// <summary>
        /// Grid cell from the previous drag event, so highlighting is only redone when the block
        /// crosses into another cell.
        /// </summary>
        private Index _previousIndex;
		/// <summary>
		/// Set at drag start so the touch-up that ends a drag is not also handled as a tap that
		/// selects or deselects; the touch-up handler clears it.
		/// </summary>
		private bool _isTouchFromDragOperation;
		private float _dragStartPositionZ;


		public event EventHandler<BlockDragEventArgs> BlockDragStart;
		public event EventHandler<BlockDragEventArgs> BlockDragEnd;
		public event EventHandler<BlockDragEventArgs> BlockDragCancelled;
		public event EventHandler<BlockPushedEventArgs> BlockToppled;
		public event EventHandler<BlockSelectionChangedEventArgs> BlockSelectionChanged;
		public event Action<GameObject> GameObjectTouched;
        public event Action<GameObject> GameObjectReleased;


        /// <summary>
        /// All three kinds of interaction start enabled; callers turn each off through its Allow
        /// property.
        /// </summary>
        public GameFieldInteraction(GameField gameField)
			: base(gameField)
		{
			AllowBlockDragging = true;
			AllowBlockSelection = true;
			AllowBlockTopple = true;
		}


        public bool IsBlockSelected
		{
			get { return _selectedBlock != null; }
		}

		public bool AllowBlockDragging { get; set; }

		/// <summary>
		/// Checked only by the touch-up handler; calling Select directly ignores it.
		/// </summary>
		public bool AllowBlockSelection { get; set; }

		/// <summary>
		/// Checked only by the swipe handler; calling Push directly ignores it.
		/// </summary>
		public bool AllowBlockTopple { get; set; }


        /// <summary>
        /// Gestures have no effect until this runs; calling it twice adds every handler twice, so
        /// each gesture would then be handled twice.
        /// </summary>
        public void Start()
		{
			SubscribeToEvents();
		}

		public void Stop()
		{
			UnsubscribeFromEvents();
		}

		/// <summary>
		/// Topples the selected block if pushes remain, the direction is Left or Right and the
		/// block has no topple restriction for that direction; in any other case nothing happens.
		/// </summary>
		public void Push(Direction direction)
		{
			if (!GameField.Logic.IsPushPossible)
				return;

			if (direction != Direction.Left && direction != Direction.Right)
				return;

			if (_selectedBlock != null && !_selectedBlock.ToppleRestrictions.IsSet(direction))
			{
				// Kept in a local because the forced Deselect below sets the field to null before
				// the event is raised.
				Block pushedBlock = _selectedBlock;

				// The field is saved only before the first push. Example: at count 0 the state is
				// saved and the count becomes 1; at count 1 no save happens. RestoreLastSavedState
				// therefore returns to the layout just before anything was toppled.
				if (GameField.Logic.CurrentPushCount == 0)
					GameField.Manager.SaveState();

				GameField.Logic.CurrentPushCount++;

				_selectedBlock.Push(direction);

				GameField.IncreaseGameStatisticValue(StatisticType.BlocksPushed);

				// Forced, so the selection is cleared whatever the block's selectable or selected
				// flags report after Push.
				Deselect(_selectedBlock, true);

				if (BlockToppled != null)
					BlockToppled(this, new BlockPushedEventArgs(pushedBlock.Index, pushedBlock, GameField.Logic.CurrentPushCount));
			}
		}

		/// <summary>
		/// Picking the already selected block does nothing. Otherwise the previous selection is
		/// released through the non-forced Deselect, and a block that is not selectable is left
		/// unselected.
		/// </summary>
		public void Select(Block block)
		{
			if (!GameField.Logic.IsPushPossible)
				return;

			if (_selectedBlock == block)
				return;

			if (_selectedBlock != null)
				Deselect(_selectedBlock);

			if (block.IsSelectable)
			{
				block.IsSelected = true;
				_selectedBlock = block;

				if (BlockSelectionChanged != null)
					BlockSelectionChanged(this, new BlockSelectionChangedEventArgs(block.Index, block, true));
			}
		}

		public void Deselect(Block block) {
			Deselect(block, false);
		}

		/// <summary>
		/// Without force, only a block that is both selectable and selected is released; with
		/// force, its flag and the stored selection are cleared regardless. A null block is
		/// ignored.
		/// </summary>
		public void Deselect(Block block, bool forceDeselect)
		{
			if (block != null)
			{
				if (forceDeselect || (block.IsSelectable && block.IsSelected))
				{
					block.IsSelected = false;
					_selectedBlock = null;

					if (BlockSelectionChanged != null)
						BlockSelectionChanged(this, new BlockSelectionChangedEventArgs(block.Index, block, false));
				}
			}
		}


		public void SubscribeToEvents()
		{
			EasyTouch.On_TouchStart += EasyTouch_On_TouchStart;
			EasyTouch.On_TouchUp += EasyTouch_On_TouchUp;
			EasyTouch.On_SwipeEnd += EasyTouch_On_SwipeEnd;
			EasyTouch.On_DragStart += EasyTouch_On_DragStart;
			EasyTouch.On_Drag += EasyTouch_On_Drag;
			EasyTouch.On_DragEnd += EasyTouch_On_DragEnd;
        }

		/// <summary>
		/// Removes the same handlers SubscribeToEvents added; until this runs, the static events
		/// keep a reference to this object.
		/// </summary>
		public void UnsubscribeFromEvents()
		{
			EasyTouch.On_TouchStart -= EasyTouch_On_TouchStart;
			EasyTouch.On_TouchUp -= EasyTouch_On_TouchUp;
			EasyTouch.On_SwipeEnd -= EasyTouch_On_SwipeEnd;
            EasyTouch.On_DragStart -= EasyTouch_On_DragStart;
            EasyTouch.On_Drag -= EasyTouch_On_Drag;
            EasyTouch.On_DragEnd -= EasyTouch_On_DragEnd;
        }

        /// <summary>
        /// Only reports the touched object; selection waits for touch-up. Touches over GUI
        /// elements, touches with other than exactly one finger and touches that hit no object are
        /// dropped.
        /// </summary>
        private void EasyTouch_On_TouchStart(Gesture gesture)
		{
			if (SingletonBehaviour<GuiBehaviour>.Instance.IsMouseOverElement) {
				Debug.LogWarning("EasyTouch_On_TouchStart aborted - IsMouseOverElement");
				return;
			}

            if (gesture.touchCount != 1) {
				Debug.LogWarning("EasyTouch_On_TouchStart aborted - gesture.touchCount != 1");
				return;
			}

			if (gesture.pickedObject == null) {
				Debug.LogWarning("EasyTouch_On_TouchStart aborted - PickedObject null");
				return;
			}

			if (GameObjectTouched != null)
				GameObjectTouched(gesture.pickedObject);
		}

        private void EasyTouch_On_TouchUp(Gesture gesture)
		{
            if (gesture.touchCount > 1)
				return;

			if (gesture.pickedObject == null)
				return;

			// Raised before the drag, selection and GUI checks below, so listeners hear of a
			// release even when selection is disabled or the pointer is over the GUI.
			if (GameObjectReleased != null)
				GameObjectReleased(gesture.pickedObject);

			// The touch-up that ends a drag consumes the flag and stops here, so dropping a block
			// never toggles its selection.
			if (_isTouchFromDragOperation) {
				_isTouchFromDragOperation = false;
				return;
			}

			if (AllowBlockSelection == false)
				return;

			if (SingletonBehaviour<GuiBehaviour>.Instance.IsMouseOverElement)
				return;

			if (!GameField.Logic.IsPushPossible)
				return;

			Debug.Log("Touch: " + gesture.pickedObject.name);

			// block touch/select/deselect
			Block block = gesture.pickedObject.GetComponent<Block>();

			// Tapping a selected block deselects it; tapping any other block selects it and
			// replaces the previous selection.
			if (block != null)
			{
				if (block.IsSelected)
					Deselect(block);
				else
					Select(block);
			}
		}

        private void EasyTouch_On_SwipeEnd(Gesture gesture)
		{
			if (AllowBlockTopple == false)
				return;

            if (gesture.touchCount > 1)
				return;

			if (SingletonBehaviour<GuiBehaviour>.Instance.IsMouseOverElement)
				return;

			// A swipe only acts on an already selected block; Push discards any direction other
			// than left or right.
			if (_selectedBlock != null)
			{
				Push(gesture.swipe.ConvertToDirection());
			}
		}

        private void EasyTouch_On_DragStart(Gesture gesture)
        {
			if (AllowBlockDragging == false) {
				Debug.LogWarning("DragStart aborted - AllowBlockDragging false");
				return;
			}

            if (gesture.touchCount > 1) {
				Debug.LogWarning("DragStart aborted - TouchCount > 1");
				return;
			}

			if (SingletonBehaviour<GuiBehaviour>.Instance.IsMouseOverElement) {
				Debug.LogWarning("DragStart aborted - Mousse over GUI");
				return;
			}
			
			if (gesture.pickedObject != null) {
				Block block = gesture.pickedObject.GetComponent<Block>();
				if (block != null) {
					// In editor mode any block can be picked up; otherwise only blocks whose
					// CanBeDragged is true.
					if (GameField.IsInEditorMode || block.CanBeDragged) {
						block.IsDragged = true;

				        _isTouchFromDragOperation = true;
				        _dragStartPositionZ = block.transform.position.z;

				        // Setting these marks the drag as active for the drag and drag-end
				        // handlers.
				        _pickedBlock = block;
				        _pickedFromTile = block.GameFieldTile;

				        block.PrepareForDrag();
				        Deselect(block);

				        // The preview starts on the home tile, which is where the block returns if
				        // the drop fails.
				        GameField.Highlighting.ShowHighlight(_pickedFromTile.Index, HighlightType.BlockPreview, true);

				        // Source and destination are both the home tile because the block has not
				        // moved yet.
				        if (BlockDragStart != null)
					        BlockDragStart(this, new BlockDragEventArgs(_pickedFromTile.Index, _pickedFromTile.Index, _pickedBlock, GameField.Logic.CurrentMoves));
					} else {
						Debug.LogWarning("DragStart aborted - IsInEditorMode " + GameField.IsInEditorMode + " CanBeDragged " + block.CanBeDragged);
					}
				} else {
					Debug.LogWarning("DragStart aborted - block is null");
				}
			} else {
				Debug.LogWarning("DragStart pickedObject null");
			}
        }

		/// <summary>
		/// Moves the dragged block to the point where the touch ray meets the z = 0 plane, then
		/// updates the preview when the block enters another grid cell.
		/// </summary>
		private void EasyTouch_On_Drag(Gesture gesture)
		{
            if (gesture.touchCount > 1)
				return;

			if (_pickedBlock != null) {
		        var ray = Camera.main.ScreenPointToRay(gesture.position);
		        Plane plane = new Plane(Vector3.forward, Vector3.zero);

		        float distance = 0;
		        plane.Raycast(ray, out distance);

		        Vector3 target = ray.GetPoint(distance);

		        _pickedBlock.transform.position = target;

		        Index index = GameField.GetIndexFromPosition(_pickedBlock.transform.position);

		        if (index != _previousIndex) {
		            Debug.Log("Index: " + index);

		            if (GameField.IsWithinBoundaries(index)) {
		                GameFieldTile tile = GameField.GetTile(index);

		                // A tile that can hold the block gets the preview; otherwise, as outside
		                // the field, the preview returns to the home tile, matching where drag end
		                // will put the block.
		                if (tile.CanHoldBlock) {
		                    Debug.Log("Dest Tile can hold block.");

		                    GameField.Highlighting.ShowHighlight(index, HighlightType.BlockPreview, true);
		                } else {
		                    Debug.Log("Dest Tile can't hold block.");

		                    GameField.Highlighting.ShowHighlight(_pickedFromTile.Index, HighlightType.BlockPreview, true);
		                }
		            } else {
		                Debug.Log("Index is out of bounds.");

		                GameField.Highlighting.ShowHighlight(_pickedFromTile.Index, HighlightType.BlockPreview, true);
		            }

		            _previousIndex = index;
		        }
		    }
		}

        /// <summary>
        /// Hides the preview even when no drag is active. A drop inside the field on a tile that
        /// can hold a block places it there and counts as a move; any other drop returns it home
        /// and raises BlockDragCancelled.
        /// </summary>
        private void EasyTouch_On_DragEnd(Gesture gesture)
        {
            GameField.Highlighting.Hide(HighlightType.BlockPreview);

			if (_pickedBlock != null) {
	            Index index = GameField.GetIndexFromPosition(_pickedBlock.transform.position);

	            Debug.Log("Index: " + index);

	            if (GameField.IsWithinBoundaries(index)) {
	                GameFieldTile tile = GameField.GetTile(index);

	                if (tile.CanHoldBlock) {
	                    _pickedBlock.Place(index);

				        // Drops made in editor mode don't add to CurrentMoves, but the Moves
				        // statistic still grows.
				        if (!GameField.IsInEditorMode) {
				        	GameField.Logic.CurrentMoves++;
				        }

				        GameField.IncreaseGameStatisticValue(StatisticType.Moves);

	                    if (BlockDragEnd != null)
	                        BlockDragEnd(this, new BlockDragEventArgs(_pickedFromTile.Index, index, _pickedBlock, GameField.Logic.CurrentMoves));
	                } else {
	                    _pickedBlock.Place(_pickedFromTile);

	                    if (BlockDragCancelled != null)
	                        BlockDragCancelled(this, new BlockDragEventArgs(_pickedFromTile.Index, _pickedFromTile.Index, _pickedBlock, GameField.Logic.CurrentMoves));
	                }
	            } else {
	                _pickedBlock.Place(_pickedFromTile);

	                if (BlockDragCancelled != null)
	                    BlockDragCancelled(this, new BlockDragEventArgs(_pickedFromTile.Index, _pickedFromTile.Index, _pickedBlock, GameField.Logic.CurrentMoves));
	            }

	            // Runs after both a drop and a cancel; clearing _pickedBlock ends the drag for the
	            // drag handler.
	            _pickedBlock.IsDragged = false;
	            _pickedBlock.FinishDrag();

	            _pickedBlock = null;
	            _pickedFromTile = null;
	        }
        }
    }
}
