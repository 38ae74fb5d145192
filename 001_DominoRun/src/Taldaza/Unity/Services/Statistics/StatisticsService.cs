/*
 * Keeps the statistics loaded from the statistic data provider in a cache by type, and writes back
 * only the ones that changed. Start loads the cache. SetValue and IncreaseValue change only
 * statistics already in the cache; they flag the container as changed and raise StatisticChanged
 * with the type and the new value. Save sends the flagged records to the provider and then clears
 * the flags. Register and RegisterCategory write definitions straight to the providers and leave
 * the cache alone, so a newly registered statistic can be read only after the next Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Taldaza.Unity.Data;
using Taldaza.Unity.DataProviders;

namespace Taldaza.Unity.Services.Statistics
{
    /// <summary>
    /// Keeps the statistics in a cache by type; changes reach the data provider on Save.
    /// </summary>
    public class StatisticsService : IStatisticsService
    {
        /// <summary>
        /// Keyed by Statistic.Type. Each container pairs the record with the HasChanged flag that
        /// Save reads, and Load replaces every entry.
        /// </summary>
        private Dictionary<int, CacheContainer<Statistic>> _statisticsCache = new Dictionary<int, CacheContainer<Statistic>>();

        /// <summary>
        /// Resolves both providers from ServiceManager.Instance when the service is constructed,
        /// not when it is first used.
        /// </summary>
        public StatisticsService()
            : this(ServiceManager.Instance.Resolve<IStatisticDataProvider>(), ServiceManager.Instance.Resolve<IStatisticCategoryDataProvider>())
        { }

        public StatisticsService(IStatisticDataProvider statisticDataProvider, IStatisticCategoryDataProvider statisticCategoryDataProvider)
        {
            StatisticDataProvider = statisticDataProvider;
            StatisticCategoryDataProvider = statisticCategoryDataProvider;
        }

        public event Action<int, long> StatisticChanged;

        public IStatisticDataProvider StatisticDataProvider { get; private set; }

        public IStatisticCategoryDataProvider StatisticCategoryDataProvider { get; private set; }

        public void Start()
        {
            Load();
        }

        /// <summary>
        /// The per-frame hooks do nothing, so values change only through explicit calls.
        /// </summary>
        public void Update(float deltaTime)
        { }

        public void FixedUpdate(float deltaTime)
        { }

        public void LateUpdate(float deltaTime)
        { }

        public void Register(int category, int statisticType, int orderID)
        {
            Register(category, statisticType, null, orderID, null);
        }

        public void Register(int category, int statisticType, string name, int orderID)
        {
            Register(category, statisticType, name, orderID, null);
        }

        public void Register(int category, int statisticType, int orderID, string parameters)
        {
            Register(category, statisticType, null, orderID, parameters);
        }

        /// <summary>
        /// The category must already exist in the category provider, or this throws
        /// InvalidOperationException. An existing statistic of this type is updated in place:
        /// OrderID and Parameters are always overwritten, so a null parameters clears them, while
        /// Name changes only when one is given.
        /// </summary>
        public void Register(int category, int statisticType, string name, int orderID, string parameters)
        {
            var categoryData = StatisticCategoryDataProvider.GetByCategory(category);
            if (categoryData == null)
            {
                throw new InvalidOperationException("Statistic category not found.");
            }

            var statistic = StatisticDataProvider.GetByType(statisticType) ?? new Statistic() { Type = statisticType };
            statistic.CategoryID = categoryData.ID;
            statistic.OrderID = orderID;
            statistic.Parameters = parameters;
            if (name != null)
            {
                statistic.Name = name;
            }

            StatisticDataProvider.AddOrUpdate(statistic);
        }

        public void RegisterCategory(int category, string categoryName, int orderID)
        {
            RegisterCategory(category, categoryName, orderID, 0);
        }

        /// <summary>
        /// Creates the category when none exists for this number, otherwise overwrites its name,
        /// order and parent. The shorter overload passes parent 0.
        /// </summary>
        public void RegisterCategory(int category, string categoryName, int orderID, long parentID)
        {
            var statisticCategory = StatisticCategoryDataProvider.GetByCategory(category) ?? new StatisticCategory() { Category = category };
            statisticCategory.Name = categoryName;
            statisticCategory.OrderID = orderID;
            statisticCategory.ParentID = parentID;

            StatisticCategoryDataProvider.AddOrUpdate(statisticCategory);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a type that is not in the cache, for example one
        /// registered after the last Load.
        /// </summary>
        public Statistic GetStatistic(int statisticType)
        {
            return _statisticsCache[statisticType].Data;
        }

        public Statistic TryGetStatistic(int statisticType)
        {
            Statistic statistic;
            TryGetStatistic(statisticType, out statistic);
            return statistic;
        }

        /// <summary>
        /// A type that is not cached gives false and a null statistic.
        /// </summary>
        public bool TryGetStatistic(int statisticType, out Statistic statistic)
        {
            CacheContainer<Statistic> container;
            statistic = _statisticsCache.TryGetValue(statisticType, out container) ? container.Data : null;
            return statistic != null;
        }

        public long GetValue(int statisticType)
        {
            return GetStatistic(statisticType).Value;
        }

        public long TryGetValue(int statisticType)
        {
            long value;
            TryGetValue(statisticType, out value);
            return value;
        }

        /// <summary>
        /// A type that is not found gives false and a value of 0, so 0 alone cannot tell a missing
        /// statistic from a real zero.
        /// </summary>
        public bool TryGetValue(int statisticType, out long value)
        {
            Statistic statistic;
            var found = TryGetStatistic(statisticType, out statistic);
            value = found ? statistic.Value : 0;
            return found;
        }

        /// <summary>
        /// A type that is not cached is ignored and raises no event. A cached one is flagged and
        /// raises StatisticChanged even when the new value equals the old.
        /// </summary>
        public void SetValue(int statisticType, long value)
        {
            CacheContainer<Statistic> container;
            if (_statisticsCache.TryGetValue(statisticType, out container))
            {
                container.HasChanged = true;
                container.Data.Value = value;

                RaiseStatisticChanged(container.Data);
            }
        }

        public void IncreaseValue(int statisticType)
        {
            IncreaseValue(statisticType, 1);
        }

        /// <summary>
        /// Goes through SetValue, so the flag and the event apply here too. For example, a value of
        /// 5 increased by 3 stores 8 and raises (type, 8); a negative amount decreases the value.
        /// </summary>
        public void IncreaseValue(int statisticType, long value)
        {
            CacheContainer<Statistic> container;
            if (_statisticsCache.TryGetValue(statisticType, out container))
            {
                SetValue(statisticType, container.Data.Value + value);
            }
        }

        /// <summary>
        /// Clearing first drops types that the provider no longer returns, and it also discards any
        /// flagged changes that were not yet saved.
        /// </summary>
        public void Load()
        {
            _statisticsCache.Clear();

            foreach (var statistic in StatisticDataProvider.GetAll())
            {
                _statisticsCache[statistic.Type] = new CacheContainer<Statistic>(statistic);
            }
        }

        public void Save()
        {
            // The flagged containers are collected once and used for both the provider call and
            // the flag reset. The flags are cleared only after AddOrUpdateRange returns, so if it
            // throws they stay set and the next Save sends those records again.
            var changed = _statisticsCache.Values.Where(s => s.HasChanged).ToList();
            StatisticDataProvider.AddOrUpdateRange(changed.Select(s => s.Data));

            foreach (var statistic in changed)
            {
                statistic.HasChanged = false;
            }
        }

        /// <summary>
        /// Sets every statistic back to 0 and saves them.
        /// </summary>
        public void Reset()
        {
            // Every cached statistic is set to 0, which flags it and raises StatisticChanged with
            // 0. Because of that flag, the Save below writes all of them.
            foreach (var type in _statisticsCache.Keys.ToList())
            {
                SetValue(type, 0);
            }

            Save();
        }

        private void RaiseStatisticChanged(Statistic statistic)
        {
            // With no subscribers, raising the event does nothing.
            if (StatisticChanged != null)
            {
                StatisticChanged(statistic.Type, statistic.Value);
            }
        }
    }
}
