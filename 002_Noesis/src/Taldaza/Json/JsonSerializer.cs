/*
 * Builds a JSON tree from a live object by reflection. Serialize handles the top level: value
 * types, generic lists and arrays go straight to ConvertObjectToJsonNode. Other objects become a
 * JsonObject with one member per public property, named after the property.
 * ConvertObjectToJsonNode maps each value by its declared type. It recurses through Serialize for
 * nested classes and through ConvertListToJsonArray for list and array elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Taldaza.Json
{
    public class JsonSerializer
    {
        public JsonSerializer()
        {
            
        }

        public JsonNode Serialize<T>(T instance) where T : class
        {
            return Serialize(instance, typeof(T));
        }

        public JsonNode Serialize(object instance, Type type)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            // Value types are converted by their runtime type, so a boxed int 5 becomes a
            // JsonValue holding 5.
            if (type.IsValueType())
            {
                return ConvertObjectToJsonNode(instance, instance.GetType());
            }

            if (type.IsGenericType() || type.IsArray)
            {
                if (type.GetInterfaces().Any(i => i.IsGenericType() && i.GetGenericTypeDefinition() == typeof(IList<>)))
                {
                    return ConvertObjectToJsonNode(instance, type);
                }
            }

            // Member order in the output follows the order of the array ReflectionHelper returns.
            PropertyInfo[] propertyInfos = ReflectionHelper.GetPublicProperties(type);

            var obj = new JsonObject();

            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                object value = propertyInfo.GetValue(instance, null);
                
                obj.Add(propertyInfo.Name, ConvertObjectToJsonNode(value, propertyInfo.PropertyType));
            }

            return obj;
        }
        
        private JsonNode ConvertObjectToJsonNode(object value, Type type)
        {
            if (value == null)
            {
                // A null reference becomes a value node built from a null string rather than a C#
                // null node.
                return new JsonValue((string) null);
            }

            if (type == typeof(bool))
            {
                return new JsonValue((bool)value);
            }

            if (type == typeof(int))
            {
                return new JsonValue((int)value);
            }

            if (type == typeof(long))
            {
                return new JsonValue((long)value);
            }

            if (type == typeof(float))
            {
                return new JsonValue((float) value);
            }

            if (type == typeof(double))
            {
                return new JsonValue((double) value);
            }

            if (type == typeof(string))
            {
                return new JsonValue((string)value);
            }

            // Enums are stored as their numeric value, not their name.
            if (type.IsEnum())
            {
                return new JsonValue((int)value);
            }

            if (type.IsClass())
            {
                if (type.IsArray)
                {
                    return ConvertListToJsonArray((IList)value, type.GetElementType());
                }

                if (type.IsGenericType())
                {
                    if (type.GetInterfaces().Any(i => i.IsGenericType() && i.GetGenericTypeDefinition() == typeof(IList<>)))
                    {
                        var list = value as IList;

                        // Each list element is serialized by its own runtime type, so a List<int>
                        // yields value nodes and a list of objects yields nested JsonObjects; a null
                        // element, which has none, yields a null value.
                        return ConvertListToJsonArray(list, type.GetGenericTypeArguments()[0]);
                    }
                }

                return Serialize(value, type);
            }

            // Non-class types outside the cases above give a null node, which JsonWriter prints as
            // null.
            return null;
        }

        private JsonArray ConvertListToJsonArray(IList list, Type type)
        {
            var jsonArray = new JsonArray();

            foreach (object item in list)
            {
                jsonArray.Add(ConvertObjectToJsonNode(item, item != null ? item.GetType() : type));
            }

            return jsonArray;
        }
    }
}
