/*
 * Tutorial condition that becomes fulfilled when the game view model reports tutorial visibility
 * as false. It listens to TutorialVisibilityChanged only between activation and deactivation.
 */
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.Gui.Game;
using UnityEngine;

namespace DominoRun.Tutorials
{
	public class HintClosedCondition : BaseCondition
	{


		public override DominoRun.Data.TutorialConditionType ConditionType
		{
			get
			{
				return TutorialConditionType.HintClosed;
			}
		}

		public HintClosedCondition(GameField gameField, IGameViewModel gameViewModel) 
			: base(new NullProperties(), gameField, gameViewModel)
		{
		}

		protected override void OnActivate()
		{
			GameViewModel.TutorialVisibilityChanged += GameViewModel_HintVisibilityChanged;
		}

		protected override void OnDeactivate()
		{
			GameViewModel.TutorialVisibilityChanged -= GameViewModel_HintVisibilityChanged;
		}


		private void GameViewModel_HintVisibilityChanged(bool isHintVisible)
		{
			Debug.Log("GameViewModel_HintVisibilityChanged: " + isHintVisible);

			// A change to visible is ignored and does not reset fulfilment, and each change to
			// hidden while active raises ConditionChanged.
			if (!isHintVisible)
			{
				IsFulfilled = true;
				RaiseConditionChanged();
			}
		}
	}
}
