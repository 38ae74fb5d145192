/*
 * Builds tutorial step actions from tutorial data. The public Create reads the action type from
 * the data, gets a new instance through the inherited enum-keyed Create, and then hands the data's
 * parameters to that instance's Init. RegisterTypes maps each TutorialActionType to a concrete
 * action class, and Create(Type) builds that class with the game field and view model the base
 * holds.
 */
using System;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class TutorialActionsFactory : BaseTutorialComponentFactory<BaseAction, TutorialActionType>
    {
        public TutorialActionsFactory(GameField gameField, IGameViewModel gameViewModel) : base (gameField, gameViewModel)
        {
        }

        /// <summary>
        /// The instance is fully constructed before Init runs, so the action already holds the
        /// field and view model when it reads its parameters.
        /// </summary>
        public BaseAction Create(TutorialActionData tutorialActionData)
        {
            var tutorialAction = Create((TutorialActionType)tutorialActionData.ActionType);
            tutorialAction.Init(tutorialActionData.ActionParameters);
            
            return tutorialAction;
        }

        /// <summary>
        /// Each new action type needs a line here.
        /// </summary>
        protected override void RegisterTypes()
        {
            RegisterType(TutorialActionType.RestrictDrag, typeof(RestrictDragAction));
            RegisterType(TutorialActionType.RestrictSelection, typeof(RestrictSelectionAction));
            RegisterType(TutorialActionType.RestrictTopple, typeof(RestrictToppleAction));
            RegisterType(TutorialActionType.ShowHint, typeof(ShowHintAction));
            RegisterType(TutorialActionType.RemoveHint, typeof(RemoveHintAction));
            RegisterType(TutorialActionType.PauseGame, typeof(PauseGameAction));
            RegisterType(TutorialActionType.ResumeGame, typeof(ResumeGameAction));
            RegisterType(TutorialActionType.SelectBlockForTopple, typeof(SelectBlockForToppleAction));
            RegisterType(TutorialActionType.HighlightForDrop, typeof(HighlightForDropAction));
            RegisterType(TutorialActionType.HighlightBlockForPickup, typeof(HighlightBlockForPickupAction));
            RegisterType(TutorialActionType.HighlightBlockForSelection, typeof(HighlightBlockForSelectionAction));
            RegisterType(TutorialActionType.RemoveHighlights, typeof(RemoveHighlightsAction));
            RegisterType(TutorialActionType.SolutionMove, typeof(SolutionMoveAction));
            RegisterType(TutorialActionType.SolutionTopple, typeof(SolutionToppleAction));
            RegisterType(TutorialActionType.SolutionRemoveMoveHighlight, typeof(SolutionRemoveMoveHighlightAction));
        }

        /// <summary>
        /// Every registered type must derive from BaseAction, or the as cast yields null. It also
        /// needs a public constructor taking (GameField, IGameViewModel) in that order, because
        /// Activator.CreateInstance picks the constructor by these arguments and throws
        /// MissingMethodException when none matches.
        /// </summary>
        protected override BaseAction Create(Type type)
        {
            return Activator.CreateInstance(type, GameField, GameViewModel) as BaseAction;
        }
    }
}
