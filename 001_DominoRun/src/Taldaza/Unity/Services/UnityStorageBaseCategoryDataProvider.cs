namespace Taldaza.Unity.Services
{
    using System.Linq;

    using Unity.Data;
    using Unity.DataProviders;

    /// <summary>
    /// Represents the <see cref="UnityStorageBaseDataProvider{TEntity}"/> implementation for unity
    /// with support for categories
    /// </summary>
    public abstract class UnityStorageBaseCategoryDataProvider<TEntity> : UnityStorageBaseDataProvider<TEntity>, IStorageBaseCategoryDataProvider<TEntity> where TEntity : BaseCategory
    {
        #region Public Methods (1)

        /// <summary>
        /// Gets the specified entity by category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns>The entity</returns>
        public TEntity GetByCategory(int category)
        {
            return Entities.Values.FirstOrDefault(e => e.Category == category);
        }

        #endregion Public Methods
    }
}
