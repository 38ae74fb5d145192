/*
 * Defines the base for tutorial actions: callers pass a tutorial step and its parameter text to
 * Execute, which by default forwards both to the subclass's OnExecute.
 */
using Taldaza;
using UnityEngine;

namespace DominoRun.Tutorials
{
    public abstract class BaseAction : BaseTutorialComponent
    {
        protected BaseAction(IProperties properties, GameField gameField, Gui.Game.IGameViewModel gameViewModel) : base(properties, gameField, gameViewModel)
        {
        }

        public abstract Data.TutorialActionType ActionType { get; }

        /// <summary>
        /// Overrides that do not call the base method skip OnExecute.
        /// </summary>
        public virtual void Execute(TutorialStep step, string parameters)
        {
            OnExecute(step, parameters);
        }

        protected abstract void OnExecute(TutorialStep step, string parameters);
    }
}
