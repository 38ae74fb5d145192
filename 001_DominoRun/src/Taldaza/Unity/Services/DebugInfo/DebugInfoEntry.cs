using System;

namespace Taldaza.Unity.Services.DebugInfo
{
    /// <summary>
    /// A named debug value, read from its function on each update
    /// </summary>
    public class DebugInfoEntry
    {
        private readonly Func<string> _func;

        public DebugInfoEntry(string name, Func<string> func)
        {
            Name = name;
            _func = func;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }

        public void Update()
        {
            Value = _func();
        }
    }
}
