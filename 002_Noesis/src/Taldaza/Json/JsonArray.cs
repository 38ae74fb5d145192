/*
 * A mutable JSON array node that forwards every list operation to a private List<JsonNode>. It
 * reports ElementType.Array so JsonWriter emits it in square brackets.
 */
using System.Collections;
using System.Collections.Generic;

namespace Taldaza.Json
{
    public class JsonArray : JsonNode, IEnumerable, IList<JsonNode>, ICollection<JsonNode>, IEnumerable<JsonNode>
    {
        /// <summary>
        /// Holds elements in insertion order; null entries are allowed and stand for JSON null.
        /// </summary>
        private List<JsonNode> _list = new List<JsonNode>();

        public JsonArray()
        {
            
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
             return _list.GetEnumerator();
        }

        /// <summary>
        /// JsonWriter and other callers dispatch on this value instead of type checks.
        /// </summary>
        public override ElementType Type
        {
            get
            {
                return ElementType.Array;
            }
        }


        public JsonNode this[int index]
        {
            get
            {
                // Out-of-range indexes throw from the underlying List.
                return _list[index];
            }
            set
            {
                _list[index] = value;
            }
        }

        public int Count
        {
            get
            {
                return _list.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                // Always false: elements can be added, removed and replaced.
                return false;
            }
        }


        public int IndexOf(JsonNode item)
        {
            return _list.IndexOf(item);
        }

        public void Insert(int index, JsonNode item)
        {
            _list.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }

        public void Add(JsonNode item)
        {
            _list.Add(item);
        }

        public void Clear()
        {
            _list.Clear();
        }

        public bool Contains(JsonNode item)
        {
            return _list.Contains(item);
        }

        public void CopyTo(JsonNode[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        public bool Remove(JsonNode item)
        {
            return _list.Remove(item);
        }

        /// <summary>
        /// The generic enumerator lets foreach yield JsonNode without casts; the explicit
        /// non-generic one above serves plain IEnumerable.
        /// </summary>
        public IEnumerator<JsonNode> GetEnumerator()
        {
            return _list.GetEnumerator();
        }
    }
}
