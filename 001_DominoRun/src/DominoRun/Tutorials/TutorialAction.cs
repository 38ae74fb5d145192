/*
 * Holds the actions of one tutorial step in insertion order. Execute runs them in that order,
 * passing the owning step and null as the second argument.
 */
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Embedded;

namespace DominoRun.Tutorials
{
	public class TutorialAction
	{


		public TutorialStep TutorialStep
		{
			get;
			private set;
		}

		public bool IsEnabled
		{
			get;
			set;
		}

		public List<BaseAction> Actions
		{
			get;
			private set;
		}


		public TutorialAction(TutorialStep tutorialStep)
		{
			TutorialStep = tutorialStep;
			Actions = new List<BaseAction>();
		}


		public void AddAction(BaseAction action)
		{
			Actions.Add(action);
		}

		public void Execute()
		{
			foreach (BaseAction action in Actions)
			{
				action.Execute(this.TutorialStep, null);
			}
		}
	}
}
