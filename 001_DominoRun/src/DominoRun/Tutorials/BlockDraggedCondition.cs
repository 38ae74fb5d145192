/*
 * Tutorial condition that is fulfilled when the block on a source tile is released on a target
 * tile. OnActivate looks up both tiles from the parsed indices and subscribes to DragChanged on
 * the source tile's first block. OnDeactivate unsubscribes, and the handler sets IsFulfilled and
 * raises ConditionChanged.
 */
using Taldaza;
using DominoRun.GameObjects;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class BlockDraggedCondition : BaseCondition
    {
        private GameObjects.Block _observedBlock;
		private GameFieldTile _targetTile;

        #region Construction and Destruction

        public BlockDraggedCondition(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.BlockDraggedConditionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialConditionType ConditionType
        {
            get
            {
                return Data.TutorialConditionType.BlockDragged;
            }
        }

        #endregion

        #region Protected - Template Methods

        protected override void OnActivate()
        {
			var properties = this.GetProperties<Data.Embedded.BlockDraggedConditionProperties>();
			
            GameFieldTile sourceTile = this.GameField.GetTile(properties.SourceIndex);
			_targetTile = this.GameField.GetTile(properties.TargetIndex);
            // If either tile is missing or the source tile holds no block, nothing is subscribed
            // and this class never marks the condition fulfilled.
            if (sourceTile != null && sourceTile.Blocks.HasBlock && _targetTile != null)
            {
                this._observedBlock = sourceTile.Blocks.FirstBlock;
                this._observedBlock.DragChanged += this.Block_DragChanged;
            }
        }

        protected override void OnDeactivate()
        {
            if (this._observedBlock != null)
            {
                this._observedBlock.DragChanged -= this.Block_DragChanged;
            }
        }

        #endregion

        private void Block_DragChanged(MovableObject sender, bool isBeingDragged)
        {
            // Only a release counts (isBeingDragged false), and only while the block sits on the
            // target tile; a pickup or a drop elsewhere leaves the condition unfulfilled.
            if (!isBeingDragged && this._observedBlock.GameFieldTile == _targetTile)
            {
                this.IsFulfilled = true;
                this.RaiseConditionChanged();
            }
        }
    }
}
