/*
 * Tutorial condition that becomes fulfilled when the first block on a configured tile is pushed in
 * a configured direction. Activation subscribes to that block's Pushed event, and deactivation
 * unsubscribes.
 */
using System;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.Gui.Game;
using UnityEngine;
using DominoRun.GameObjects;

namespace DominoRun.Tutorials
{
	public class BlockToppledCondition : BaseCondition
	{

		Block _observedBlock;
		Direction _targetDirection;


		public override DominoRun.Data.TutorialConditionType ConditionType
		{
			get
			{
				return TutorialConditionType.BlockToppled;
			}
		}

		public BlockToppledCondition(GameField gameField, IGameViewModel gameViewModel) 
			: base(new BlockToppledConditionProperties(), gameField, gameViewModel)
		{
		}


		protected override void OnActivate()
		{
			BlockToppledConditionProperties properties = GetProperties<BlockToppledConditionProperties>();

			_targetDirection = properties.TargetDirection;

			GameFieldTile tile = GameField.GetTile(properties.Index);
			// With no tile or no block at the index, no event is observed and the condition stays
			// unfulfilled.
			if(tile != null && tile.Blocks.HasBlock)
			{
				_observedBlock = tile.Blocks.FirstBlock;
				_observedBlock.Pushed += Block_Pushed;
			}
		}

		protected override void OnDeactivate()
		{
			if(_observedBlock != null)
			{
				_observedBlock.Pushed -= Block_Pushed;
			}
		}


		private void Block_Pushed(Block sender, Direction direction)
		{
			// Only a push in the target direction counts: with target Left, a Right push is
			// ignored, and every Left push sets fulfilment and raises ConditionChanged.
			if(direction == _targetDirection)
			{
				IsFulfilled = true;
				RaiseConditionChanged();
			}
		}
	}
}
