/*
 * Counts actions inside a sliding time window and fires once a target count is reached. OnUpdate
 * advances CurrentTime by each frame's delta and drops recorded times that have fallen out of the
 * window. AddAction records a time and checks the count, and OnRegister resets both the clock and
 * the queue.
 */
using System.Collections.Generic;

namespace Taldaza.Unity.Services.Achievements.Observers
{
    public abstract class CountActionsWithinDurationAchievementObserver : BaseAchievementObserver
    {
        #region Public Properties (2)

        public int TargetNumberOfActions { get; private set; }
        public float WithinDuration { get; private set; }

        #endregion Public Properties

        #region Protected Properties (2)

        protected float CurrentTime { get; set; }
        protected Queue<float> ActionTimeCollection { get; private set; }

        #endregion Protected Properties

        #region Constructors (1)

        protected CountActionsWithinDurationAchievementObserver(int targetNumberOfActions, float withinDuration)
        {
            ActionTimeCollection = new Queue<float>();
            this.TargetNumberOfActions = targetNumberOfActions;
            this.WithinDuration = withinDuration;
        }

        #endregion Constructors

        #region Protected Methods (5)

        protected override void OnRegister()
        {
            base.OnRegister();

            CurrentTime = 0;
            ActionTimeCollection.Clear();
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            CurrentTime += deltaTime;

            // Times are dropped while they are strictly older than CurrentTime minus
            // WithinDuration. With CurrentTime 5.5 and WithinDuration 2, an action at 3.4 goes and
            // one at 3.5 stays. Stopping at the first kept entry assumes the times were queued in
            // nondecreasing order.
            while (ActionTimeCollection.Count > 0 && ActionTimeCollection.Peek() < CurrentTime - WithinDuration)
            {
                ActionTimeCollection.Dequeue();
            }
        }

        protected void AddAction()
        {
            AddAction(CurrentTime);
        }

        protected void AddAction(float time)
        {
            ActionTimeCollection.Enqueue(time);

            // When the target is reached, the subclass hook runs first and then the observer
            // unregisters itself, which needs AchievementsService to be assigned. A target of 0 or
            // less fires on the first action.
            if (ActionTimeCollection.Count >= this.TargetNumberOfActions)
            {
                OnNumberOfActionsReached();

                AchievementsService.UnregisterAchievementObserver(this);
            }
        }

        protected abstract void OnNumberOfActionsReached();

        #endregion Protected Methods
    }
}
