/*
 * Tutorial condition that is fulfilled once the block found on a source tile at activation moves
 * to a target index. The target index is copied from the parsed properties on activation and
 * compared in the Moved handler, and OnDeactivate removes the handler.
 */
using System;
using Taldaza;
using DominoRun.GameObjects;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class BlockMovedCondition : BaseCondition
    {
        private GameObjects.Block _observedBlock;
		private Data.Index _targetIndex;

        #region Construction and Destruction

        public BlockMovedCondition(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.BlockMovedConditionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialConditionType ConditionType
        {
            get
            {
                return Data.TutorialConditionType.BlockMoved;
            }
        }

        #endregion

        #region Protected - Template Methods

        protected override void OnActivate()
        {
			var properties = this.GetProperties<Data.Embedded.BlockMovedConditionProperties>();

			// Stored before the source-tile check, so it is set even when no block ends up
			// observed.
			this._targetIndex = properties.TargetIndex;

            GameFieldTile currentTile = this.GameField.GetTile(properties.SourceIndex);
            // Only the first block on the tile is observed; with no tile or no block, no handler
            // is attached and this class never marks the condition fulfilled.
            if (currentTile != null && currentTile.Blocks.HasBlock)
            {
                this._observedBlock = currentTile.Blocks.FirstBlock;
                this._observedBlock.Moved += this.Block_Moved;
            }
        }

        protected override void OnDeactivate()
        {
            if (this._observedBlock != null)
            {
                this._observedBlock.Moved -= this.Block_Moved;
            }
        }

        #endregion

        private void Block_Moved(MovableObject sender, Data.Index index)
        {
            // Moves to any other index are ignored; each move that reaches the target sets
            // IsFulfilled and raises ConditionChanged again.
            if (index == this._targetIndex )
            {
                this.IsFulfilled = true;
                this.RaiseConditionChanged();
            }
        }
    }
}
