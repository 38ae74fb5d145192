/*
 * Tutorial condition that becomes fulfilled once the game field timer reaches a target time. The
 * target is read from its properties at activation, and the condition listens to the timer's
 * TimeChanged events while active.
 */
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.Gui.Game;
using UnityEngine;

namespace DominoRun.Tutorials
{
	public class TimePassedCondition : BaseCondition
	{


		float _targetTime;


		public override DominoRun.Data.TutorialConditionType ConditionType
		{
			get
			{
				return TutorialConditionType.TimePassed;
			}
		}

		public TimePassedCondition(GameField gameField, IGameViewModel gameViewModel) 
			: base(new TimePassedConditionProperties(), gameField, gameViewModel)
		{
		}


		protected override void OnActivate()
		{
			_targetTime = GetProperties<TimePassedConditionProperties>().TargetTime;
			GameField.Timer.TimeChanged += GameFieldTimer_TimeChanged;
		}

		protected override void OnDeactivate()
		{
			GameField.Timer.TimeChanged -= GameFieldTimer_TimeChanged;
		}


		private void GameFieldTimer_TimeChanged(GameFieldTimer sender, float currentTime)
		{
			// The IsFulfilled check makes this fire only once. With a target of 5, a tick at 4.9
			// does nothing, 5.0 fulfils and raises ConditionChanged, and 5.1 is ignored.
			if (!IsFulfilled && currentTime >= _targetTime)
			{
				IsFulfilled = true;
				RaiseConditionChanged();
			}
		}
	}
}
