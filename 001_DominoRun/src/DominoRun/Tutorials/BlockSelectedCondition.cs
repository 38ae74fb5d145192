/*
 * Tutorial condition that is fulfilled when a block's selection state reaches a configured value.
 * OnActivate reads the tile index and the target state from the parsed properties and subscribes
 * to SelectionChanged on that tile's first block, and OnDeactivate unsubscribes.
 */
using System;
using Taldaza;
using DominoRun.GameObjects;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class BlockSelectedCondition : BaseCondition
    {
        private GameObjects.Block _observedBlock;
		/// <summary>
		/// True waits for the block to be selected; false waits for it to be deselected.
		/// </summary>
		private bool _targetSelectionState; 

        #region Construction and Destruction

        public BlockSelectedCondition(GameField gameField, IGameViewModel gameViewModel)
            : base(new Data.Embedded.BlockSelectedConditionProperties(), gameField, gameViewModel)
        {
        }

        #endregion

        #region Public Properties

        public override Data.TutorialConditionType ConditionType
        {
            get
            {
                return Data.TutorialConditionType.BlockSelected;
            }
        }

        #endregion

        #region Protected - Template Methods

        protected override void OnActivate()
        {
			var properties = this.GetProperties<Data.Embedded.BlockSelectedConditionProperties>();

			this._targetSelectionState = properties.TargetSelectionState;

			GameFieldTile currentTile = this.GameField.GetTile(properties.Index);
            // With no tile or no block, nothing is subscribed and this class never marks the
            // condition fulfilled.
            if (currentTile != null && currentTile.Blocks.HasBlock)
            {
                this._observedBlock = currentTile.Blocks.FirstBlock;
                this._observedBlock.SelectionChanged += this.Block_SelectionChanged;
            }
        }

        protected override void OnDeactivate()
        {
            if (this._observedBlock != null)
            {
                this._observedBlock.SelectionChanged -= this.Block_SelectionChanged;
            }
        }

        #endregion

        void Block_SelectionChanged(Block sender, bool isSelected)
        {
			// Only a change that lands on the target state counts; a change to the other state
			// leaves IsFulfilled untouched.
			if( isSelected == _targetSelectionState )
			{
				IsFulfilled = true;
				RaiseConditionChanged();
			}
        }
    }
}
