/*
 * One place to turn objects into JSON and back. Serialize builds the node tree by reflection
 * (JsonSerializer), SerializeToString writes it as text (JsonWriter). Deserialize parses text
 * (JsonParser) and fills a new object of the asked type: objects member by public property,
 * lists element by element, values converted to the property's type (enums from numbers).
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Taldaza.Json
{
    public static class JsonManager
    {
        public static JsonNode Serialize(object instance)
        {
            return new JsonSerializer().Serialize(instance, instance.GetType());
        }

        public static string SerializeToString(object instance)
        {
            return new JsonWriter().Write(instance as JsonNode ?? Serialize(instance));
        }

        public static T Deserialize<T>(string json)
        {
            return (T)Deserialize(typeof(T), json);
        }

        public static object Deserialize(Type type, string json)
        {
            return ToObject(new JsonParser().Parse(json), type);
        }

        private static object ToObject(JsonNode node, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;

            if (node == null || (node.AsValue != null && node.AsValue.ValueType == ValueType.Null))
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            if (node.AsValue != null)
            {
                object value = node.AsValue.Value;
                return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }

            object instance = Activator.CreateInstance(type, true);

            if (node.AsArray != null)
            {
                Type itemType = type.GetGenericTypeArguments()[0];

                foreach (JsonNode item in node.AsArray)
                {
                    ((IList)instance).Add(ToObject(item, itemType));
                }

                return instance;
            }

            PropertyInfo[] properties = ReflectionHelper.GetPublicProperties(type);

            foreach (var member in node.AsObject)
            {
                PropertyInfo property = properties.FirstOrDefault(p => p.Name == member.Key && p.CanWrite);

                if (property != null)
                {
                    property.SetValue(instance, ToObject(member.Value, property.PropertyType), null);
                }
            }

            return instance;
        }
    }
}
