/*
 * Abstract base for all tree nodes: Type tells which subclass a node is, and the As properties
 * cast to it, returning null when the node is another kind.
 */
using System;

namespace Taldaza.Json
{
    public abstract class JsonNode
    {
        public abstract ElementType Type { get; }

        protected JsonNode()
        {
            
        }

        public JsonArray AsArray
        {
            get
            {
                return this as JsonArray;
            }
        }

        public JsonObject AsObject
        {
            get
            {
                return this as JsonObject;
            }
        }

        public JsonValue AsValue
        {
            get
            {
                return this as JsonValue;
            }
        }
    }
}
