/*
 * Turns a node tree back into compact JSON text with no whitespace. Write starts a new
 * StringBuilder, and the overloads append to it recursively, dispatching on ElementType. Arrays
 * and objects emit their brackets and comma-separated children, and values emit literals. String
 * escapes match those ParseString reads, so written strings parse back to the same text.
 */
using System;
using System.Globalization;
using System.Text;

namespace Taldaza.Json
{
    public class JsonWriter
    {
        /// <summary>
        /// Shared by the recursive calls of a single Write; each public Write replaces it.
        /// </summary>
        private StringBuilder _stringBuilder;


        public JsonWriter()
        {
            
        }
        

        public string Write(JsonNode node)
        {
            _stringBuilder = new StringBuilder();

            WriteToStringBuilder(node);

            return _stringBuilder.ToString();
        }

        private void WriteToStringBuilder(JsonNode node)
        {
            // C# null nodes, which the parser produces for JSON null, print as null.
            if (node == null)
            {
                _stringBuilder.Append("null");
                return;
            }

            if (node.Type == ElementType.Array)
            {
                WriteToStringBuilder(node.AsArray);
            }
            else if (node.Type == ElementType.Object)
            {
                WriteToStringBuilder(node.AsObject);
            }
            
            // Checked apart from the chain above; a Value node never matches Array or Object, so
            // only one branch runs.
            if (node.Type == ElementType.Value)
            {
                WriteToStringBuilder(node.AsValue);
            }
        }

        private void WriteToStringBuilder(JsonArray jsonArray)
        {
            _stringBuilder.Append('[');

            for (int i = 0; i < jsonArray.Count; i++)
            {
                // A comma goes before every element except the first, so three elements give
                // [a,b,c].
                if (i > 0)
                {
                    _stringBuilder.Append(',');
                }

                WriteToStringBuilder(jsonArray[i]);
            }

            _stringBuilder.Append(']');
        }

        private void WriteToStringBuilder(JsonObject jsonObject)
        {
            _stringBuilder.Append('{');

            var counter = 0;
            foreach (var pair in jsonObject)
            {
                if (counter > 0)
                {
                    _stringBuilder.Append(',');
                }

                //Add Key
                _stringBuilder.Append('"');
                _stringBuilder.Append(pair.Key);
                _stringBuilder.Append('"');
                _stringBuilder.Append(':');

                //Add Node

                if (pair.Value != null)
                {
                    WriteToStringBuilder(pair.Value);
                }
                else
                {
                    _stringBuilder.Append("null");
                }

                counter++;
            }

            _stringBuilder.Append('}');
        }

        private void WriteToStringBuilder(JsonValue jsonValue)
        {
            if (jsonValue.ValueType == Json.ValueType.Boolean)
            {
                // bool.ToString gives True or False; lowering gives the JSON literals true and
                // false.
                _stringBuilder.Append(jsonValue.AsBoolean.ToString().ToLower());
            }
            else if (jsonValue.ValueType == Json.ValueType.Long)
            {
                _stringBuilder.Append(jsonValue.AsLong);
            }
            else if (jsonValue.ValueType == Json.ValueType.Double)
            {
                // Invariant culture keeps '.' as the decimal separator, so 1.5 is written as 1.5
                // under any system locale.
                _stringBuilder.Append(jsonValue.AsDouble.ToString(CultureInfo.InvariantCulture));
            }
            else if (jsonValue.ValueType == Json.ValueType.Null)
            {
                // A value node of Null type prints the same null literal as a C# null node.
                _stringBuilder.Append("null");
            }
            else if (jsonValue.ValueType == Json.ValueType.String)
            {
                _stringBuilder.Append('"');

                string s = jsonValue.AsString;
                foreach (char c in s)
                {
                    if (c == '"')
                    {
                        _stringBuilder.Append("\\\"");
                    }
                    else if (c == '\\')
                    {
                        _stringBuilder.Append("\\\\");
                    }
                    else if (c == '/')
                    {
                        // '/' is escaped as \/, which ParseString reads back as '/'.
                        _stringBuilder.Append("\\/");
                    }
                    else if (c == 8)
                    {
                        _stringBuilder.Append("\\b");
                    }
                    else if (c == 12)
                    {
                        _stringBuilder.Append("\\f");
                    }
                    else if (c == 10)
                    {
                        _stringBuilder.Append("\\n");
                    }
                    else if (c == 13)
                    {
                        _stringBuilder.Append("\\r");
                    }
                    else if (c == 9)
                    {
                        _stringBuilder.Append("\\t");
                    }
                    else
                    {
                        // All other characters, non-ASCII included, are written unescaped.
                        _stringBuilder.Append(c);
                    }
                }

                _stringBuilder.Append('"');
            }
        }
    }
}
