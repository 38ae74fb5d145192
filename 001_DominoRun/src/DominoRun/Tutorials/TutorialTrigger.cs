/*
 * Fires Triggered once all of its conditions are fulfilled. Activate enables the trigger and
 * activates every condition. Each condition's ConditionChanged re-checks all conditions while the
 * trigger is enabled; when they all hold, the conditions are deactivated, Triggered is raised and
 * the trigger disables itself. Conditions are subscribed when added, and Cleanup only calls
 * Cleanup on each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.GameObjects;
using UnityEngine;

namespace DominoRun.Tutorials
{
	public class TutorialTrigger
	{
		public event Action<TutorialTrigger> Triggered;


		public TutorialStep TutorialStep
		{
			get;
			private set;
		}

		public bool IsEnabled
		{
			get;
			private set;
		}

		public List<BaseCondition> Conditions
		{
			get;
			private set;
		}


		public TutorialTrigger(TutorialStep tutorialStep)
		{
			TutorialStep = tutorialStep;
			Conditions = new List<BaseCondition>();
		}


		public void AddCondition(BaseCondition condition)
		{
			Conditions.Add(condition);
			condition.ConditionChanged += Condition_ConditionChanged;
		}

		public void Activate()
		{
			Debug.Log("Trigger activated: " + TutorialStep.Name);

			IsEnabled = true;

			// An empty trigger fires at once, inside Activate.
			if (Conditions.Count == 0)
			{
				HandleAllConditionsFulfilled();
			}

			foreach (BaseCondition condition in Conditions)
			{
				condition.Activate();
			}
		}

		public void Cleanup()
		{
			foreach (BaseCondition condition in Conditions)
			{
				condition.Cleanup();
			}
		}


		private void HandleAllConditionsFulfilled()
		{
			foreach (BaseCondition condition in Conditions)
			{
				condition.Deactivate();
			}

			// Triggered is raised before IsEnabled is cleared, so handlers run while the trigger
			// still counts as enabled.
			RaiseTriggered();

			IsEnabled = false;
		}

		private void RaiseTriggered()
		{
			if (Triggered != null)
			{
				Triggered(this);
			}
		}


		private void Condition_ConditionChanged(BaseCondition sender, bool isFulfilled)
		{
			// Changes that arrive before Activate or after the trigger has fired are ignored.
			if(!IsEnabled)
			{
				return;
			}

			Debug.Log("Condition changed: " + sender.GetType().Name + " " + isFulfilled);

			// Every condition must be fulfilled at once: with two conditions, the first one's
			// change does nothing until the second is also fulfilled.
			if (Conditions.All(c => c.IsFulfilled))
			{
				HandleAllConditionsFulfilled();
			}
		}
	}
}
