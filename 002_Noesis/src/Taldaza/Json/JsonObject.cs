/*
 * A JSON object node: named members, enumerated in the order they were added. Reports
 * ElementType.Object so JsonWriter emits it in curly brackets.
 */
using System.Collections;
using System.Collections.Generic;

namespace Taldaza.Json
{
    public class JsonObject : JsonNode, IEnumerable<KeyValuePair<string, JsonNode>>
    {
        private readonly List<KeyValuePair<string, JsonNode>> _members = new List<KeyValuePair<string, JsonNode>>();

        public override ElementType Type
        {
            get
            {
                return ElementType.Object;
            }
        }

        /// <summary>
        /// Setting a member that exists replaces its value in place.
        /// </summary>
        public JsonNode this[string key]
        {
            set
            {
                int index = _members.FindIndex(m => m.Key == key);
                var member = new KeyValuePair<string, JsonNode>(key, value);

                if (index < 0)
                {
                    _members.Add(member);
                }
                else
                {
                    _members[index] = member;
                }
            }
        }

        public void Add(string key, JsonNode value)
        {
            this[key] = value;
        }

        public void Add(string key, string value)
        {
            this[key] = new JsonValue(value);
        }

        public void Add(string key, long value)
        {
            this[key] = new JsonValue(value);
        }

        public IEnumerator<KeyValuePair<string, JsonNode>> GetEnumerator()
        {
            return _members.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _members.GetEnumerator();
        }
    }
}
