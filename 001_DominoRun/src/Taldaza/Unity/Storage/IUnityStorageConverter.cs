using System;

namespace Taldaza.Unity.Storage
{
    /// <summary>
    /// The unity specific data converter interface (for example save and load Vector3 via Playerprefs)
    /// </summary>
    public interface IUnityStorageConverter
    {
        /// <summary>
        /// Gets the source type
        /// </summary>
        Type SourceType { get; }

        /// <summary>
        /// Gets the target type
        /// </summary>
        Type TargetType { get; }
    }

    /// <summary>
    /// The typed unity data converter interface
    /// </summary>
    /// <typeparam name="TTarget">The target type</typeparam>
    public interface IUnityStorageConverter<TTarget> : IUnityStorageConverter
    {
        /// <summary>
        /// Gets the value stored under the given key
        /// </summary>
        /// <param name="key">The key to get the value for</param>
        /// <returns>The value stored</returns>
        TTarget Get(string key);

        /// <summary>
        /// Sets the value to store under the given key
        /// </summary>
        /// <param name="key">The key to store the value under</param>
        /// <param name="value">The value to store</param>
        void Set(string key, TTarget value);
    }
}
