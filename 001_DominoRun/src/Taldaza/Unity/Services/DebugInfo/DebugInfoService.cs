/*
 * Entries are kept by name. Update adds up the elapsed time and, once the interval has passed,
 * re-reads every entry's value and raises Updated so listeners can read Items.
 */
using System;
using System.Collections.Generic;

namespace Taldaza.Unity.Services.DebugInfo
{
    /// <summary>
    /// Refreshes the registered debug entries every UpdateInterval seconds
    /// </summary>
    public class DebugInfoService : IDebugInfoService
    {
        private readonly List<DebugInfoEntry> _items = new List<DebugInfoEntry>();
        private float _timeSinceUpdate;

        public DebugInfoService()
        {
            UpdateInterval = 1f;
        }

        public event Action<IDebugInfoService> Updated;

        public float UpdateInterval { get; set; }

        public IEnumerable<DebugInfoEntry> Items
        {
            get { return _items; }
        }

        public void Register(string name, Func<string> func)
        {
            // Removing first keeps names unique: registering an existing name replaces its entry,
            // which then moves to the end.
            Remove(name);
            _items.Add(new DebugInfoEntry(name, func));
        }

        public void Remove(string name)
        {
            _items.RemoveAll(e => e.Name == name);
        }

        public void Start()
        { }

        public void Update(float deltaTime)
        {
            _timeSinceUpdate += deltaTime;
            // A negative interval refreshes on every call. With the default 1 second and
            // 0.4-second frames, the third call, at 1.2 seconds, refreshes.
            if (UpdateInterval >= 0 && _timeSinceUpdate < UpdateInterval)
            {
                return;
            }

            // The timer resets to zero and drops any overshoot, so refreshes drift later than
            // exact multiples of the interval.
            _timeSinceUpdate = 0;
            foreach (var item in _items)
            {
                item.Update();
            }

            if (Updated != null)
            {
                Updated(this);
            }
        }

        public void FixedUpdate(float deltaTime)
        { }

        public void LateUpdate(float deltaTime)
        { }
    }
}
