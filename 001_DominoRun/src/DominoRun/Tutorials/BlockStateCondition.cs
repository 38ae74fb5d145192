/*
 * Tutorial condition that becomes fulfilled when the first block on a configured tile reaches a
 * configured state. On activation it reads the target state and tile index from its properties and
 * subscribes to that block's StateChanged event; deactivation unsubscribes.
 */
using System;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.Gui.Game;
using UnityEngine;
using DominoRun.GameObjects;

namespace DominoRun.Tutorials
{
	public class BlockStateCondition : BaseCondition
	{

		Block _observedBlock;
		BlockState _targetBlockState;


		public override DominoRun.Data.TutorialConditionType ConditionType
		{
			get
			{
				return TutorialConditionType.BlockState;
			}
		}

		public BlockStateCondition(GameField gameField, IGameViewModel gameViewModel) 
			: base(new BlockStateConditionProperties(), gameField, gameViewModel)
		{
		}


		protected override void OnActivate()
		{
			BlockStateConditionProperties properties = GetProperties<BlockStateConditionProperties>();

			_targetBlockState = properties.TargetState;

			GameFieldTile tile = GameField.GetTile(properties.Index);
			// If the tile is missing or holds no block, nothing is observed, so this condition
			// cannot become fulfilled.
			if(tile != null && tile.Blocks.HasBlock)
			{
				_observedBlock = tile.Blocks.FirstBlock;
				_observedBlock.StateChanged += Block_StateChanged;
			}
		}

		protected override void OnDeactivate()
		{
			if(_observedBlock != null)
			{
				_observedBlock.StateChanged -= Block_StateChanged;
			}
		}


		private void Block_StateChanged(Block sender, BlockState blockState)
		{
			// Fulfilment is never reset here: a later change away from the target state leaves
			// IsFulfilled true. Each return to the target state raises ConditionChanged again.
			if(blockState == _targetBlockState)
			{
				IsFulfilled = true;
				RaiseConditionChanged();
			}
		}
	}
}
