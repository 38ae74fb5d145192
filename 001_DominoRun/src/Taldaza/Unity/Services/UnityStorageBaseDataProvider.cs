/*
 * Keeps every entity of one type in memory by ID and mirrors each change into storage. Each entity
 * is stored under its own key, BaseKeyName, a dot and the ID, and the list of IDs is stored under
 * IndexName. LoadIndex rebuilds the dictionary from the stored ID list. AddOrUpdate and Delete
 * change the dictionary first, then the entity's key, and then rewrite the whole index.
 */
using System.Collections.Generic;
using System.Linq;

namespace Taldaza.Unity.Services
{
    using Unity.Data;
    using Unity.DataProviders;
    using Unity.Storage;

    /// <summary>
    /// Represents the <see cref="IStorageBaseDataProvider{TEntity}"/> implementation for unity: each
    /// entity is stored under BaseKeyName.ID, and the IDs under IndexName.
    /// </summary>
    public abstract class UnityStorageBaseDataProvider<TEntity> : UnityStorage, IStorageBaseDataProvider<TEntity> where TEntity : BaseEntity
    {
        /// <summary>
        /// The loaded entities by ID. Set here, because OnLoad runs inside the base constructor.
        /// </summary>
        protected readonly Dictionary<long, TEntity> Entities = new Dictionary<long, TEntity>();

        public abstract string IndexName { get; }

        public abstract string BaseKeyName { get; }

        /// <summary>
        /// Loads the index and every entity it names.
        /// </summary>
        protected void LoadIndex()
        {
            Entities.Clear();
            foreach (int id in GetValue<int[]>(IndexName, new int[0]))
            {
                Entities[id] = GetValue<TEntity>(GetKeyName(id));
            }
        }

        public TEntity Get(long id)
        {
            TEntity entity;
            Entities.TryGetValue(id, out entity);
            return entity;
        }

        public IList<TEntity> GetAll()
        {
            return Entities.Values.ToList();
        }

        public bool AddOrUpdate(TEntity entity)
        {
            if (entity.ID == 0)
            {
                // An ID of 0 means the entity has not been stored yet, so it gets one more than
                // the highest ID: keys 1, 2 and 5 give 6, and an empty store gives 1.
                entity.ID = Entities.Count == 0 ? 1 : Entities.Keys.Max() + 1;
            }
            Entities[entity.ID] = entity;
            SetValue(GetKeyName(entity.ID), entity);
            SaveIndex();
            return true;
        }

        public int AddOrUpdateRange(IEnumerable<TEntity> entities)
        {
            // AddOrUpdate returns true every time, so the count equals the number of entities. The
            // index is rewritten once for each entity.
            return entities.Count(AddOrUpdate);
        }

        public bool Delete(TEntity entity)
        {
            if (!Entities.Remove(entity.ID))
            {
                return false;
            }
            Delete(GetKeyName(entity.ID));
            SaveIndex();
            return true;
        }

        public int DeleteRange(IEnumerable<TEntity> entities)
        {
            // ToList copies the entities first because DeleteAll passes Entities.Values, which
            // Delete removes from while the loop runs.
            return entities.ToList().Count(Delete);
        }

        public int DeleteAll()
        {
            return DeleteRange(Entities.Values);
        }

        private string GetKeyName(long id)
        {
            return BaseKeyName + "." + id;
        }

        private void SaveIndex()
        {
            SaveValue(IndexName, Entities.Keys.Select(id => (int)id).ToArray());
        }
    }
}
