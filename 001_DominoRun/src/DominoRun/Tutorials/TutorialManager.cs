/*
 * Builds the tutorials of a level from data providers and drives the one that is active. Load
 * assembles each Tutorial: its steps, each step's start and completion triggers filled with
 * conditions, and its start and completion actions, with conditions and actions made by the two
 * factories. It then exposes the first Standard tutorial and the first LevelSolution tutorial.
 * Activate starts a loaded tutorial and listens for its completion. Completion and Cancel both end
 * in OnTutorialCompleted, which unsubscribes and cleans up the tutorial, raises TutorialCompleted,
 * stores the completed flag and clears ActiveTutorial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.DataProviders.Embedded;
using DominoRun.Gui.Game;
using Taldaza;
using Taldaza.Data;
using Taldaza.Unity.Gui.Noesis;
using Taldaza.Unity.Services.Analytics;
using UnityEngine;

namespace DominoRun.Tutorials
{
	public class TutorialManager : BaseViewModel
	{
		TutorialConditionsFactory _conditionsFactory;
		TutorialActionsFactory _actionsFactory;
		GameField _gameField;
		IGameViewModel _gameViewModel;

		ITutorialDataProvider _tutorialDataProvider;
		ITutorialStepsDataProvider _tutorialStepDataProvider;
		ITutorialActionDataProvider _tutorialActionsDataProvider;
		ITutorialConditionsDataProvider _tutorialConditionsDataProvider;
		IAnalyticsService _analyticsService;


		/// <summary>
		/// Filled by Load(LevelData) and emptied by CleanUp; Activate and Cancel only accept
		/// tutorials from this list.
		/// </summary>
		List<Tutorial> _loadedTutorials = new List<Tutorial>();

		bool _isTutorialAvailable;
		bool _isLevelSolutionAvailable;


		public event EventHandler<TutorialsLoadedEventArgs> TutorialsLoaded;
		public event EventHandler<TutorialEventArgs> TutorialCompleted;
		public event EventHandler<TutorialEventArgs> TutorialCancelled;


		public Tutorial Tutorial
		{
			get;
			private set;
		}

		public Tutorial LevelSolution
		{
			get;
			private set;
		}

		public Tutorial ActiveTutorial
		{
			get;
			private set;
		}

		public bool IsTutorialAvailable
		{
			get
			{
				return _isTutorialAvailable;
			}
			set
			{
				if (value != _isTutorialAvailable)
				{
					_isTutorialAvailable = value;
					NotifyPropertyChanged("IsTutorialAvailable");
				}
			}
		}

		public bool IsLevelSolutionAvailable
		{
			get
			{
				return _isLevelSolutionAvailable;
			}
			set
			{
				if (value != _isLevelSolutionAvailable)
				{
					_isLevelSolutionAvailable = value;
					NotifyPropertyChanged("IsLevelSolutionAvailable");
				}
			}
		}


		public TutorialManager(GameField gameField, IGameViewModel gameViewModel)
		{
			if (gameField == null)
			{
				throw new ArgumentNullException("gameField");
			}

			if (gameViewModel == null)
			{
				throw new ArgumentNullException("gameViewModel");
			}

			_gameField = gameField;
			_gameViewModel = gameViewModel;

			_conditionsFactory = new TutorialConditionsFactory(gameField, gameViewModel);
			_actionsFactory = new TutorialActionsFactory(gameField, gameViewModel);

			// Data providers and analytics are resolved from the service locator once, at
			// construction time.
			_tutorialDataProvider = ServiceManager.Instance.Resolve<ITutorialDataProvider>();
			_tutorialStepDataProvider = ServiceManager.Instance.Resolve<ITutorialStepsDataProvider>();
			_tutorialActionsDataProvider = ServiceManager.Instance.Resolve<ITutorialActionDataProvider>();
			_tutorialConditionsDataProvider = ServiceManager.Instance.Resolve<ITutorialConditionsDataProvider>();

			_analyticsService = ServiceManager.Instance.Resolve<IAnalyticsService>();
		}


		public List<Tutorial> Load(LevelData level)
		{
			// Only tutorials whose LevelID matches the level are loaded; earlier tutorials are
			// dropped from the list before the new ones are added.
			var tutorialsData = this._tutorialDataProvider.GetAll(td => td.LevelID == level.ID);

			_loadedTutorials.Clear();

			foreach (TutorialData tutorialData in tutorialsData)
			{
				Tutorial tutorial = Load(tutorialData);

				if (tutorial != null)
				{
					_loadedTutorials.Add(tutorial);
				}
			}

			// If several tutorials share a type, only the first in load order is exposed; either
			// property is null when none of that type exists.
			Tutorial = _loadedTutorials.FirstOrDefault(t => t.TutorialType == TutorialType.Standard);
			LevelSolution = _loadedTutorials.FirstOrDefault(t => t.TutorialType == TutorialType.LevelSolution);

			IsTutorialAvailable = Tutorial != null;
			IsLevelSolutionAvailable = LevelSolution != null;

			// TutorialsLoaded fires only when at least one tutorial was loaded.
			if (_loadedTutorials.Count > 0 && TutorialsLoaded != null)
			{
				TutorialsLoaded(this, new TutorialsLoadedEventArgs(_loadedTutorials));
			}

			// The returned list is the manager's own list, so a later Load or CleanUp changes what
			// the caller holds.
			return _loadedTutorials;
		}

		public void Activate(Tutorial tutorial)
		{
			// Tutorial does not override equality, so only the very instances built by Load pass
			// this check.
			if (!_loadedTutorials.Contains(tutorial))
			{
				return;
			}

			Debug.Log("Activating tutorial: " + tutorial.Name);

			ActiveTutorial = tutorial;
			ActiveTutorial.Completed += ActiveTutorial_Completed;
			ActiveTutorial.Activate();
		}

		public void CancelActiveTutorial()
		{
			if (ActiveTutorial != null)
			{
				Cancel(ActiveTutorial);
			}
		}

		public void Cancel(Tutorial tutorial)
		{
			// Membership is checked by TutorialData reference, and the second check then allows
			// cancelling only the active tutorial.
			if (_loadedTutorials.All(t => t.TutorialData != tutorial.TutorialData))
			{
				return;
			}

			if (tutorial != ActiveTutorial)
			{
				return;
			}

			if (TutorialCancelled != null)
			{
				TutorialCancelled(this, new TutorialEventArgs(tutorial.TutorialData));
			}

			// A cancelled tutorial takes the same path as a completed one: listeners get
			// TutorialCancelled first, then TutorialCompleted, and the tutorial is stored as
			// completed.
			OnTutorialCompleted(tutorial);
		}

		public void CleanUp()
		{
			foreach (Tutorial tutorial in _loadedTutorials)
			{
				tutorial.Cleanup();
			}

			_loadedTutorials.Clear();
		}


		private Tutorial Load(TutorialData tutorialData)
		{
			Tutorial tutorial = new Tutorial(tutorialData);

			// Steps for this tutorial are requested ordered by OrderID, which sets the order in
			// which Tutorial runs them.
			IList<TutorialStepData> tutorialStepsData = this._tutorialStepDataProvider.GetAll(tsd => tsd.TutorialID == tutorialData.ID, tsd => tsd.OrderID, true);

			foreach (TutorialStepData tutorialStepData in tutorialStepsData)
			{
				TutorialStep tutorialStep = new TutorialStep(tutorial, tutorialStepData);
				tutorial.AddStep(tutorialStep);

				Load(tutorialStep, tutorialStepData);
			}

			return tutorial;
		}

		private void Load(TutorialStep tutorialStep, TutorialStepData tutorialStepData)
		{
			// Condition and action rows are split by StepTime: Start rows fill the start trigger
			// and start action, and Completion rows fill the completion ones.
			Load(tutorialStep.StartTrigger, tutorialStepData, TutorialStepTime.Start);
			Load(tutorialStep.CompletionTrigger, tutorialStepData, TutorialStepTime.Completion);
			Load(tutorialStep.StartAction, tutorialStepData, TutorialStepTime.Start);
			Load(tutorialStep.CompletionAction, tutorialStepData, TutorialStepTime.Completion);
		}

		private void Load(TutorialTrigger tutorialTrigger, TutorialStepData tutorialStepData, TutorialStepTime stepTime)
		{
			// Conditions are not sorted, because a trigger fires only when all of them are
			// fulfilled.
			IList<TutorialConditionData> conditionsData = this._tutorialConditionsDataProvider.GetAll(tcd => tcd.TutorialStepID == tutorialStepData.ID && tcd.StepTime == (int)stepTime);
			foreach (TutorialConditionData conditionData in conditionsData)
			{
				BaseCondition condition = _conditionsFactory.Create(conditionData);
				tutorialTrigger.AddCondition(condition);
			}
		}

		private void Load(TutorialAction tutorialAction, TutorialStepData tutorialStepData, TutorialStepTime stepTime)
		{
			IList<TutorialActionData> actionsData = this._tutorialActionsDataProvider.GetAll(tad => tad.TutorialStepID == tutorialStepData.ID && tad.StepTime == (int)stepTime);
			// Actions are sorted by OrderID, because TutorialAction executes them in insertion
			// order.
			foreach (TutorialActionData actionData in actionsData.OrderBy(a => a.OrderID))
			{
				BaseAction action = _actionsFactory.Create(actionData);
				tutorialAction.AddAction(action);
			}
		}

		private void OnTutorialCompleted(Tutorial tutorial)
		{
			if(tutorial == null)
			{
				throw new ArgumentNullException("tutorial");
			}

			// Prevents a second run for a tutorial that is no longer active, for example a late
			// Completed event after a cancel.
			if (tutorial != ActiveTutorial)
			{
				return;
			}

			// The handler is removed before cleanup, so the same tutorial can be activated again
			// without being subscribed twice.
			tutorial.Completed -= ActiveTutorial_Completed;
			tutorial.Cleanup();

			if (TutorialCompleted != null)
			{
				TutorialCompleted(this, new TutorialEventArgs(tutorial.TutorialData));
			}

			TutorialData tutorialData = tutorial.TutorialData;

			// The data is written back to the provider only on the first completion; repeated runs
			// of a completed tutorial store nothing.
			if (!tutorialData.WasCompleted)
			{
				tutorialData.WasCompleted = true;

				this._tutorialDataProvider.AddOrUpdate(tutorialData);
			}

			ActiveTutorial = null;
		}


		private void ActiveTutorial_Completed(Tutorial tutorial)
		{
			OnTutorialCompleted(tutorial);
		}
	}
}
