/*
 * Runs a tutorial's steps strictly one after another. Activate starts the first step, and each
 * step's Completed event activates the next. When the last step completes, the tutorial marks
 * itself completed and raises Completed. Steps are added with AddStep, which subscribes to them,
 * and Cleanup unsubscribes and cleans each step.
 */
using System;
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using UnityEngine;
using System.Collections.ObjectModel;

namespace DominoRun.Tutorials
{
	public class Tutorial
	{
		List<TutorialStep> _steps = new List<TutorialStep>();


		public event Action<Tutorial> Completed;


		public TutorialType TutorialType
		{
			get
			{
				return (TutorialType)TutorialData.TutorialType;
			}
		}

		public string Name
		{
			get
			{
				return TutorialData.Name;
			}
		}

		public bool WasCompleted
		{
			get;
			private set;
		}

		public TutorialData TutorialData
		{
			get;
			private set;
		}

		public ReadOnlyCollection<TutorialStep> Steps
		{
			get;
			private set;
		}


		public Tutorial(TutorialData tutorialData)
		{
			TutorialData = tutorialData;
			WasCompleted = tutorialData.WasCompleted;
			// Steps wraps the live _steps list, so steps added later through AddStep appear in it.
			Steps = new ReadOnlyCollection<TutorialStep>(_steps);
		}


		public void AddStep(TutorialStep tutorialStep)
		{
			_steps.Add(tutorialStep);
			tutorialStep.Completed += TutorialStep_Completed;
		}

		public void Activate()
		{
			if (Steps.Count > 0)
			{
				Steps[0].Activate();
			}
			else
			{
				// A tutorial without steps completes as soon as it is activated.
				Complete();
			}
		}

		public void Cleanup()
		{
			foreach (TutorialStep tutorialStep in Steps)
			{
				tutorialStep.Completed -= TutorialStep_Completed;
				tutorialStep.Cleanup();
			}
		}


		private void Complete()
		{
			WasCompleted = true;

			if (Completed != null)
			{
				Completed(this);
			}
		}


		private void TutorialStep_Completed(TutorialStep tutorialStep)
		{
			Debug.Log("Completed TutStep: " + tutorialStep.Name);
			// With three steps, completing index 1 activates index 2, and completing index 2 finds
			// no index 3 and completes the tutorial. A step that is not in the list gets index -1
			// and is ignored.
			int index = Steps.IndexOf(tutorialStep);

			if (index >= 0)
			{
				if (index + 1 < Steps.Count)
				{
					Steps[index + 1].Activate();
				}
				else
				{
					// Last step...
					Complete();
				}
			}
		}
	}
}
