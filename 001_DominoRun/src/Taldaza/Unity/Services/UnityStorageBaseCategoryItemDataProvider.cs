using System.Collections.Generic;
using System.Linq;

namespace Taldaza.Unity.Services
{
    using Unity.Data;
    using Unity.DataProviders;

    /// <summary>
    /// Represents the <see cref="UnityStorageBaseDataProvider{TEntity}"/> implementation for unity
    /// with support for categories and items
    /// </summary>
    public abstract class UnityStorageBaseCategoryItemDataProvider<TEntity> : UnityStorageBaseDataProvider<TEntity>, IStorageBaseCategoryItemDataProvider<TEntity> where TEntity : BaseCategoryItem
    {
        #region Public Methods (2)

        /// <summary>
        /// Gets the specified entity by type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The entity.</returns>
        public TEntity GetByType(int type)
        {
            return Entities.Values.FirstOrDefault(e => e.Type == type);
        }

        /// <summary>
        /// Gets all items by category ID.
        /// </summary>
        /// <param name="categoryID">The category ID.</param>
        /// <returns>The items.</returns>
        public IList<TEntity> GetAllByCategoryID(long categoryID)
        {
            return Entities.Values.Where(e => e.CategoryID == categoryID).ToList();
        }

        #endregion Public Methods
    }
}
