// Stand-in for NoesisGUI (headless): resource dictionaries with merged dictionaries and a Source
// that loads a XAML file.
using System.Collections.Generic;

namespace Noesis
{
    public class ResourceDictionary
    {
        private readonly Dictionary<object, object> _entries = new Dictionary<object, object>();
        private readonly List<ResourceDictionary> _mergedDictionaries = new List<ResourceDictionary>();
        private string _source;

        public IList<ResourceDictionary> MergedDictionaries { get { return _mergedDictionaries; } }

        /// <summary>Setting it loads the XAML dictionary at that path into this one.</summary>
        public string Source
        {
            get { return _source; }
            set
            {
                _source = value;
                var loaded = NoesisGUISystem.LoadXaml(value) as ResourceDictionary;
                if (loaded == null) throw new System.InvalidOperationException("'" + value + "' does not hold a ResourceDictionary");
                foreach (var entry in loaded._entries) _entries[entry.Key] = entry.Value;
                _mergedDictionaries.AddRange(loaded._mergedDictionaries);
            }
        }

        /// <summary>Own entries first, then the merged dictionaries, the last merged first; null when missing.</summary>
        public object this[object key]
        {
            get
            {
                object value;
                return TryGet(key, out value) ? value : null;
            }
            set { _entries[key] = value; }
        }

        internal bool TryGet(object key, out object value)
        {
            if (_entries.TryGetValue(key, out value)) return true;
            for (var i = _mergedDictionaries.Count - 1; i >= 0; i--)
                if (_mergedDictionaries[i] != null && _mergedDictionaries[i].TryGet(key, out value)) return true;
            return false;
        }
    }
}
