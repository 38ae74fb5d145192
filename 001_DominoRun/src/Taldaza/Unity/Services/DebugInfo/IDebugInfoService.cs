using System;

using System.Collections.Generic;

namespace Taldaza.Unity.Services.DebugInfo
{
    /// <summary>
    /// Interface for the debug info service
    /// </summary>
    public interface IDebugInfoService : IService
    {
        /// <summary>
        /// Gets invoked when items are updated
        /// </summary>
        event Action<IDebugInfoService> Updated;

        /// <summary>
        /// Gets or sets update interval in seconds.
        /// Set it to a negative value to update continuously on every frame.
        /// </summary>
        float UpdateInterval { get; set; }

        /// <summary>
        /// Gets items
        /// </summary>
        IEnumerable<DebugInfoEntry> Items { get; }

        /// <summary>
        /// Registers a debug info entry based on a name and a function
        /// </summary>
        /// <param name="name">name of entry</param>
        /// <param name="func">function delivering a string</param>
        void Register(string name, Func<string> func);

        /// <summary>
        /// Removes an entry by name
        /// </summary>
        /// <param name="name">name of entry</param>
        void Remove(string name);
    }
}
