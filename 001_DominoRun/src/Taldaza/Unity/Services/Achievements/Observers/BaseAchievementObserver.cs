/*
 * Base for observers that the achievements service registers, activates and ticks. The service
 * hands itself over through AssignAchievementService. Activate and Deactivate flip IsActivated and
 * report to the service's internal interface, so the observer joins or leaves the service's
 * per-frame list, and then call the matching hook. Update runs the OnUpdate hook only while the
 * observer is activated.
 */
namespace Taldaza.Unity.Services.Achievements.Observers
{
    public abstract class BaseAchievementObserver : IAchievementObserver, IAchievementObserverInternal
    {
        #region Public Properties (3)

        /// <summary>
        /// The service uses this as the registry key, so it must be unique among registered
        /// observers.
        /// </summary>
        public abstract string Key { get; }
        public IAchievementsService AchievementsService { get; private set; }
        public bool IsActivated { get; private set; }

        #endregion

        #region Private Properties (1)

        private IAchievementsServiceInternal AchievementsServiceInternal { get; set; }
        #endregion Private Properties

        #region Public Methods (7)

        public abstract bool HasLockedAchievements();

        public abstract void FetchInterestedAchievements();

        public void AssignAchievementService(IAchievementsService achievementService)
        {
            this.AchievementsService = achievementService;
            // The cast yields null for a service without the internal interface. Activate and
            // Deactivate then only flip the flag and run hooks, and the service's Update never
            // ticks this observer.
            this.AchievementsServiceInternal = achievementService as IAchievementsServiceInternal;
        }
        
        public void Register()
        {
            OnRegister();
        }

        public void Unregister()
        {
            OnUnregister();
        }

        public void Activate()
        {
            // The flag is set before the service call and the OnActivate hook, so both already see
            // the observer as active.
            IsActivated = true;

            if (AchievementsServiceInternal != null)
            {
                AchievementsServiceInternal.ActivateAchievementObserverInternal(this);
            }

            OnActivate();
        }

        public void Deactivate()
        {
            IsActivated = false;

            if (AchievementsServiceInternal != null)
            {
                AchievementsServiceInternal.DeactivateAchievementObserverInternal(this);
            }

            OnDeactivate();
        }

        public void Update(float deltaTime)
        {
            if (IsActivated)
            {
                OnUpdate(deltaTime);
            }
        }

        #endregion Public Methods

        #region Protected Methods (5)

        protected virtual void OnRegister()
        { }

        protected virtual void OnUnregister()
        { }

        protected virtual void OnActivate()
        { }

        protected virtual void OnDeactivate()
        { }

        protected virtual void OnUpdate(float deltaTime)
        { }

        #endregion Protected Methods
    }
}
