/*
 * One tutorial step, with two phases. Activate enables the start trigger. When it fires, the start
 * actions run and the completion trigger is armed. When that fires, the step is marked completed,
 * the completion actions run and Completed is raised, which the owning Tutorial uses to move to
 * the next step. The manager fills both triggers and both actions after construction.
 */
using System;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.GameObjects;
using UnityEngine;

namespace DominoRun.Tutorials
{
	public class TutorialStep
	{
		public event Action<TutorialStep> Completed;

		public bool IsEnabled
		{
			get;
			private set;
		}

		public bool WasCompleted
		{
			get;
			set;
		}

		public TutorialStepData TutorialStepData
		{
			get;
			private set;
		}

		public long OrderID
		{
			get { return TutorialStepData.OrderID; }
		}

		public string Name
		{
			get { return TutorialStepData.Name; }
		}

		public Tutorial Tutorial
		{
			get;
			set;
		}

		public TutorialTrigger StartTrigger
		{
			get;
			private set;
		}
		public TutorialTrigger CompletionTrigger
		{
			get;
			private set;
		}
		public TutorialAction StartAction
		{
			get;
			private set;
		}
		public TutorialAction CompletionAction
		{
			get;
			private set;
		}


		public TutorialStep(Tutorial tutorial, TutorialStepData tutorialStepData)
		{
			Tutorial = tutorial;
			TutorialStepData = tutorialStepData;

			StartTrigger = new TutorialTrigger(this);
			// Trigger handlers are wired here, once, so the order of phases depends only on when
			// each trigger fires.
			StartTrigger.Triggered += StartTrigger_Triggered;
			CompletionTrigger = new TutorialTrigger(this);
			CompletionTrigger.Triggered += CompletionTrigger_Triggered;
			StartAction = new TutorialAction(this);
			CompletionAction = new TutorialAction(this);
		}


		public void Activate()
		{
			Debug.Log("Step activated: " + Name);
			IsEnabled = true;
			StartTrigger.Activate();
		}

		public void Cleanup()
		{
			StartTrigger.Cleanup();
			CompletionTrigger.Cleanup();
		}


		private void StartTrigger_Triggered(TutorialTrigger startTrigger)
		{
			// Start actions run before the completion trigger is armed; a completion trigger with
			// no conditions fires inside this call, so the whole step can finish right away.
			StartAction.Execute();
			CompletionTrigger.Activate();
		}

		private void CompletionTrigger_Triggered(TutorialTrigger completionTrigger)
		{
			// The step is flagged completed and its completion actions run before Completed is
			// raised, so the next step starts only after them.
			IsEnabled = false;
			WasCompleted = true;

			CompletionAction.Execute();
			if (Completed != null)
			{
				Completed(this);
			}
		}
	}
}
