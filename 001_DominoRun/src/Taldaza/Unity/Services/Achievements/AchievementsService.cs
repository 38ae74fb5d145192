/*
 * Keeps the progress of achievements in a cache of the ones still locked, and drives observer
 * objects that watch gameplay and report progress back. Start calls Load, which fills the cache
 * from the achievement data provider. SetValue, IncreaseValue and Unlock then change cached
 * entries, mark them changed and raise AchievementChanged or AchievementUnlocked, and Save writes
 * only the changed entries back. Activating a registered observer makes the observer call back
 * into ActivateAchievementObserverInternal, which puts it on the list that Update ticks each
 * frame. The Register methods write categories and achievement definitions straight to their
 * providers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Taldaza.Unity.Services.Achievements
{
    public class AchievementsService : IAchievementsService, IAchievementsServiceInternal
    {
        #region Constructors (2)

        /// <summary>
        /// Parameterless form: there is no enum type, so the providers come from ServiceManager and
        /// the Register overloads that derive a name will throw.
        /// </summary>
        public AchievementsService()
            : this(null)
        { }

        /// <summary>
        /// Resolves both data providers from ServiceManager.Instance at construction time, so both
        /// must already be registered there.
        /// </summary>
        public AchievementsService(Type enumType)
            : this(ServiceManager.Instance.Resolve<Unity.DataProviders.IAchievementDataProvider>(), ServiceManager.Instance.Resolve<Unity.DataProviders.IAchievementCategoryDataProvider>(), enumType)
        { }

        /// <summary>
        /// With explicit providers and no enum type, the Register overloads that take no name throw
        /// InvalidOperationException, so names must be passed explicitly.
        /// </summary>
        public AchievementsService(Unity.DataProviders.IAchievementDataProvider achievementDataProvider, Unity.DataProviders.IAchievementCategoryDataProvider achievementCategoryDataProvider)
            : this(achievementDataProvider, achievementCategoryDataProvider, null)
        { }

        #endregion Constructors

        #region Public Events (2)

        /// <summary>
        /// Raised with the achievement type and its new CurrentValue after SetValue or
        /// IncreaseValue changes a cached entry.
        /// </summary>
        public event Action<int, long> AchievementChanged;
        /// <summary>
        /// Raised with the cached achievement after Unlock has set it to its maximum and stamped
        /// the unlock time.
        /// </summary>
        public event Action<Data.Achievement> AchievementUnlocked;

        #endregion Public Events

        #region Public Properties (3)

        public Unity.DataProviders.IAchievementDataProvider AchievementDataProvider { get; private set; }
        public Unity.DataProviders.IAchievementCategoryDataProvider AchievementCategoryDataProvider { get; private set; }
        /// <summary>
        /// Enum used to turn an achievement type number into a name. Null is allowed, but it blocks
        /// the Register overloads that take no name.
        /// </summary>
        public Type EnumType { get; private set; }

        #endregion Public Properties

        #region Public Methods (25)

        /// <summary>
        /// Main constructor, and every other constructor chains here. Nothing is loaded until Start
        /// or Load is called.
        /// </summary>
        public AchievementsService(Unity.DataProviders.IAchievementDataProvider achievementDataProvider, Unity.DataProviders.IAchievementCategoryDataProvider achievementCategoryDataProvider, Type enumType)
        {
            AchievementDataProvider = achievementDataProvider;
            AchievementCategoryDataProvider = achievementCategoryDataProvider;
            this.EnumType = enumType;
        }

        public void Start()
        {
            Load();
        }

        /// <summary>
        /// Ticks only the observers on the active list, in the order they were activated. Observers
        /// that are registered but inactive are skipped.
        /// </summary>
        public void Update(float deltaTime)
        {
            foreach (var item in _activeAchievementObservers)
            {
                item.Update(deltaTime);
            }
        }

        public void FixedUpdate(float deltaTime)
        { }

        public void LateUpdate(float deltaTime)
        { }

        public void Register(int category, int achievementType, int orderID)
        {
            Register(category, achievementType, orderID, null);
        }

        /// <summary>
        /// Derives the name from EnumType, e.g. type 3 becomes the name of the member whose value
        /// is 3. Enum.GetName gives null when no member has that value, and that null is stored as
        /// the name.
        /// </summary>
        public void Register(int category, int achievementType, int orderID, string parameters)
        {
            if (EnumType == null)
            {
                throw new InvalidOperationException("EnumType of service is not set.");
            }

            var name = Enum.GetName(EnumType, achievementType);
            Register(category, achievementType, name, orderID, parameters);
        }

        public void Register(int category, int achievementType, string name, int orderID)
        {
            Register(category, achievementType, name, orderID, null);
        }

        /// <summary>
        /// The category must be registered first, because its stored ID, not the category number,
        /// becomes the achievement's CategoryID. The write goes straight to the provider, so the
        /// cache only sees the achievement after the next Load.
        /// </summary>
        public void Register(int category, int achievementType, string name, int orderID, string parameters)
        {
            var categoryData = AchievementCategoryDataProvider.GetByCategory(category);
            if (categoryData == null)
            {
                throw new InvalidOperationException("Achievement category not found.");
            }

            var achievement = new Data.Achievement()
            {
                CategoryID = categoryData.ID,
                Type = achievementType,
                Name = name,
                OrderID = orderID,
                Parameters = parameters
            };

            AchievementDataProvider.AddOrUpdate(achievement);
        }

        public void RegisterCategory(int category, string categoryName, int orderID)
        {
            RegisterCategory(category, categoryName, orderID, 0);
        }

        /// <summary>
        /// A ParentID of 0 is what the three-argument overload passes.
        /// </summary>
        public void RegisterCategory(int category, string categoryName, int orderID, long parentID)
        {
            var achievementCategory = new Data.AchievementCategory()
            {
                Category = category,
                Name = categoryName,
                OrderID = orderID,
                ParentID = parentID
            };

            AchievementCategoryDataProvider.AddOrUpdate(achievementCategory);
        }

        public void RegisterAchievementObserver(Observers.IAchievementObserver achievementObserver)
        {
            RegisterAchievementObserver(achievementObserver, false);
        }

        /// <summary>
        /// The service is handed to the observer before it fetches, so the fetch can already use
        /// it. An observer with no locked achievements is not stored, its Register hook is not
        /// called and it is never activated. A second observer with the same Key makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public void RegisterAchievementObserver(Observers.IAchievementObserver achievementObserver, bool activateAchievementObserver)
        {
            var serviceAware = achievementObserver as Observers.IAchievementObserverInternal;
            if (serviceAware != null)
            {
                serviceAware.AssignAchievementService(this);
            }

            achievementObserver.FetchInterestedAchievements();

            if (achievementObserver.HasLockedAchievements())
            {
                _achievementObservers.Add(achievementObserver.Key, achievementObserver);

                achievementObserver.Register();

                if (activateAchievementObserver)
                {
                    ActivateAchievementObserver(achievementObserver);
                }
            }
        }

        /// <summary>
        /// Unknown keys are ignored.
        /// </summary>
        public void UnregisterAchievementObserver(string key)
        {
            Observers.IAchievementObserver achievementObserver = null;
            if (_achievementObservers.TryGetValue(key, out achievementObserver))
            {
                UnregisterAchievementObserver(achievementObserver);
            }
        }

        /// <summary>
        /// Removes the observer from the registry, then calls Deactivate, which also takes it off
        /// the active list through the internal callback, then runs the Unregister hook. Deactivate
        /// is called even if the observer was never activated.
        /// </summary>
        public void UnregisterAchievementObserver(Observers.IAchievementObserver achievementObserver)
        {
            if (achievementObserver == null)
            {
                throw new ArgumentNullException("achievementObserver");
            }

            _achievementObservers.Remove(achievementObserver.Key);
            achievementObserver.Deactivate();
            achievementObserver.Unregister();
        }

        /// <summary>
        /// Unknown keys are ignored. The observer performs the activation itself and calls back
        /// into ActivateAchievementObserverInternal.
        /// </summary>
        public void ActivateAchievementObserver(string key)
        {
            Observers.IAchievementObserver achievementObserver = null;
            if (_achievementObservers.TryGetValue(key, out achievementObserver))
            {
                ActivateAchievementObserver(achievementObserver);
            }
        }

        public void ActivateAchievementObserver(Observers.IAchievementObserver achievementObserver)
        {
            if (achievementObserver == null)
            {
                throw new ArgumentNullException("achievementObserver");
            }

            // Skipping observers that are already active keeps their OnActivate hook from running
            // twice.
            if (!achievementObserver.IsActivated)
            {
                achievementObserver.Activate();
            }
        }

        public void DeactivateAchievementObserver(string key)
        {
            Observers.IAchievementObserver achievementObserver = null;
            if (_achievementObservers.TryGetValue(key, out achievementObserver))
            {
                DeactivateAchievementObserver(achievementObserver);
            }
        }

        public void DeactivateAchievementObserver(Observers.IAchievementObserver achievementObserver)
        {
            if (achievementObserver == null)
            {
                throw new ArgumentNullException("achievementObserver");
            }

            if (achievementObserver.IsActivated)
            {
                achievementObserver.Deactivate();
            }
        }

        /// <summary>
        /// The observer calls this from its Activate. The Contains check keeps duplicates off the
        /// active list, so Update ticks each observer once per frame.
        /// </summary>
        public void ActivateAchievementObserverInternal(Observers.IAchievementObserver achievementObserver)
        {
            if (achievementObserver == null)
            {
                throw new ArgumentNullException("achievementObserver");
            }

            if (!_activeAchievementObservers.Contains(achievementObserver))
            {
                _activeAchievementObservers.Add(achievementObserver);
            }
        }

        /// <summary>
        /// List.Remove does nothing for an observer that is not on the list.
        /// </summary>
        public void DeactivateAchievementObserverInternal(Observers.IAchievementObserver achievementObserver)
        {
            if (achievementObserver == null)
            {
                throw new ArgumentNullException("achievementObserver");
            }

            _activeAchievementObservers.Remove(achievementObserver);
        }

        /// <summary>
        /// Only achievements that were locked at the last Load are cached. This throws
        /// KeyNotFoundException for unknown or already unlocked types, where TryGet returns null
        /// instead.
        /// </summary>
        public Data.Achievement Get(int achievementType)
        {
            return _achievementsCache[achievementType].Data;
        }

        public Data.Achievement TryGet(int achievementType)
        {
            CacheContainer<Data.Achievement> container = null;
            if (_achievementsCache.TryGetValue(achievementType, out container))
            {
                return container.Data;
            }

            return null;
        }

        /// <summary>
        /// Unknown types are ignored and raise no event. The new value goes through
        /// MathUtilities.Clamp with bounds 0 and MaxValue, and the flag marks the entry for Save.
        /// </summary>
        public void SetValue(int achievementType, long value)
        {
            CacheContainer<Data.Achievement> container = null;
            if (_achievementsCache.TryGetValue(achievementType, out container))
            {
                // update value
                container.HasChanged = true;
                container.Data.CurrentValue = MathUtilities.Clamp(value, 0, container.Data.MaxValue);

                // trigger event
                RaiseAchievementChanged(container.Data);
            }
        }

        public void IncreaseValue(int achievementType)
        {
            IncreaseValue(achievementType, 1);
        }

        /// <summary>
        /// The amount is added as given, e.g. CurrentValue 4 plus 3 gives 7. Reaching MaxValue does
        /// not set IsUnlocked; only Unlock does.
        /// </summary>
        public void IncreaseValue(int achievementType, long value)
        {
            CacheContainer<Data.Achievement> container = null;
            if (_achievementsCache.TryGetValue(achievementType, out container))
            {
                // update value
                container.HasChanged = true;
                container.Data.CurrentValue += value;

                // trigger event
                RaiseAchievementChanged(container.Data);
            }
        }

        /// <summary>
        /// Reads the data provider rather than the cache. It reports true for a type the provider
        /// does not know, so unknown achievements count as unlocked.
        /// </summary>
        public bool IsUnlocked(int achievementType)
        {
            var achievement = AchievementDataProvider.GetByType(achievementType);
            if (achievement != null)
            {
                return achievement.IsUnlocked;
            }

            return true;
        }

        /// <summary>
        /// The entry stays in the cache after unlocking and is dropped only by the next Load, which
        /// skips unlocked achievements. The timestamp is local time in DateTime ticks.
        /// </summary>
        public void Unlock(int achievementType)
        {
            CacheContainer<Data.Achievement> container = null;
            if (_achievementsCache.TryGetValue(achievementType, out container))
            {
                // update value
                container.HasChanged = true;
                container.Data.CurrentValue = container.Data.MaxValue;
                container.Data.IsUnlocked = true;
                container.Data.UnlockTimestamp = DateTime.Now.Ticks;

                // trigger event
                RaiseAchievementUnlocked(container.Data);
            }
        }

        /// <summary>
        /// Rebuilds the cache from scratch and discards any unsaved changes. Entries are keyed by
        /// Type, so two stored achievements with the same Type make Dictionary.Add throw.
        /// </summary>
        public void Load()
        {
            _achievementsCache.Clear();

            var achievements = AchievementDataProvider.GetAll().Where(a => !a.IsUnlocked);

            foreach (var achievement in achievements)
            {
                _achievementsCache.Add(achievement.Type, new CacheContainer<Data.Achievement>(achievement));
            }
        }

        /// <summary>
        /// The Where/Select query is deferred and is evaluated when AddOrUpdateRange enumerates it.
        /// The flags are cleared only afterwards, because clearing them first would leave the query
        /// empty.
        /// </summary>
        public void Save()
        {
            var achievements = _achievementsCache.Values.Where(a => a.HasChanged).Select(a => a.Data);
            AchievementDataProvider.AddOrUpdateRange(achievements);

            foreach (var achievement in _achievementsCache.Values.Where(a => a.HasChanged))
            {
                achievement.HasChanged = false;
            }
        }

        /// <summary>
        /// Persists pending changes through Save and leaves the cached progress as it is.
        /// </summary>
        public void Reset()
        {
            Save();
        }

        #endregion Public Methods

        #region Private Fields (3)

        /// <summary>
        /// Maps achievement type to cached entry. Only Load fills it, with the achievements that
        /// were locked at that time.
        /// </summary>
        private Dictionary<int, CacheContainer<Data.Achievement>> _achievementsCache = new Dictionary<int, CacheContainer<Data.Achievement>>();
        /// <summary>
        /// Holds registered observers by Key, and only those that had locked achievements when they
        /// were registered.
        /// </summary>
        private Dictionary<string, Observers.IAchievementObserver> _achievementObservers = new Dictionary<string, Observers.IAchievementObserver>();
        /// <summary>
        /// Holds the observers that Update ticks. The observers' own Activate and Deactivate calls
        /// keep it in sync.
        /// </summary>
        private List<Observers.IAchievementObserver> _activeAchievementObservers = new List<Observers.IAchievementObserver>();

        #endregion Private Fields

        #region Private Methods (3)

        /// <summary>
        /// The null check skips raising the event when nobody has subscribed.
        /// </summary>
        private void RaiseAchievementChanged(Data.Achievement achievement)
        {
            if (AchievementChanged != null)
            {
                AchievementChanged(achievement.Type, achievement.CurrentValue);
            }
        }

        private void RaiseAchievementChanged(int achievementType, long value)
        {
            if (AchievementChanged != null)
            {
                AchievementChanged(achievementType, value);
            }
        }

        private void RaiseAchievementUnlocked(Data.Achievement achievement)
        {
            if (AchievementUnlocked != null)
            {
                AchievementUnlocked(achievement);
            }
        }

        #endregion Private Methods
    }
}
