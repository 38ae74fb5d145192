/*
 * Builds tutorial step conditions the same way actions are built. The data's condition type
 * selects a registered class, which is constructed with the shared game field and view model and
 * then initialised from the data's parameters.
 */
using System;
using DominoRun.Data;
using DominoRun.Data.Embedded;
using DominoRun.Gui.Game;

namespace DominoRun.Tutorials
{
    public class TutorialConditionsFactory : BaseTutorialComponentFactory<BaseCondition, TutorialConditionType>
    {
        public TutorialConditionsFactory(GameField gameField, IGameViewModel gameViewModel) : base (gameField, gameViewModel)
        {
        }

        public BaseCondition Create(TutorialConditionData tutorialConditionData)
        {
            var tutorialCondition = Create((TutorialConditionType)tutorialConditionData.ConditionType);
            tutorialCondition.Init(tutorialConditionData.ConditionParameters);
            
            return tutorialCondition;
        }

        /// <summary>
        /// Each new condition type needs a line here, and its class needs a public constructor
        /// taking (GameField, IGameViewModel).
        /// </summary>
        protected override void RegisterTypes()
        {
            RegisterType(TutorialConditionType.TimePassed, typeof(TimePassedCondition));
            RegisterType(TutorialConditionType.BlockSelected, typeof(BlockSelectedCondition));
            RegisterType(TutorialConditionType.BlockState, typeof(BlockStateCondition));
            RegisterType(TutorialConditionType.BlockToppled, typeof(BlockToppledCondition));
            RegisterType(TutorialConditionType.BlockDragged, typeof(BlockDraggedCondition));
            RegisterType(TutorialConditionType.BlockMoved, typeof(BlockMovedCondition));
            RegisterType(TutorialConditionType.HintClosed, typeof(HintClosedCondition));
        }
        
        /// <summary>
        /// The as cast gives null for a registered type that does not derive from BaseCondition.
        /// Activator.CreateInstance throws MissingMethodException when no constructor matches these
        /// two arguments.
        /// </summary>
        protected override BaseCondition Create(Type type)
        {
            return Activator.CreateInstance(type, GameField, GameViewModel) as BaseCondition;
        }
    }
}
