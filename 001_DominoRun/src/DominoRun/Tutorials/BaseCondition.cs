/*
 * Defines the base for tutorial conditions with a fixed lifecycle: Activate sets IsEnabled before
 * the OnActivate hook runs, and Deactivate runs its hook before clearing IsEnabled; subclasses
 * call RaiseConditionChanged to report IsFulfilled to listeners.
 */
using Taldaza;
using System;
using UnityEngine;

namespace DominoRun.Tutorials
{
    public abstract class BaseCondition : BaseTutorialComponent
    {
        public event Action<BaseCondition, bool> ConditionChanged;

        protected BaseCondition(IProperties properties, GameField gameField, Gui.Game.IGameViewModel gameViewModel) : base(properties, gameField, gameViewModel)
        {

        }

        public abstract Data.TutorialConditionType ConditionType { get; }

        public bool IsEnabled { get; private set; }

        public bool IsFulfilled { get; protected set; }

        /// <summary>
        /// Execute game related condition activation
        /// </summary>
        public void Activate()
        {
            IsEnabled = true;

            OnActivate();
        }

        public void Deactivate()
        {
            OnDeactivate();

            IsEnabled = false;
        }

        /// <summary>
        /// Runs the deactivation hook before the cleanup hook but leaves IsEnabled unchanged, so it
        /// stays true if the condition was active.
        /// </summary>
        public void Cleanup()
        {
            OnDeactivate();
            OnCleanup();
        }

        protected virtual void OnActivate()
        {

        }

        protected virtual void OnDeactivate()
        {

        }

        protected virtual void OnCleanup()
        {

        }

        protected void RaiseConditionChanged()
        {
            // Does nothing when no listener is subscribed.
            ConditionChanged?.Invoke(this, IsFulfilled);
        }
    }
}
