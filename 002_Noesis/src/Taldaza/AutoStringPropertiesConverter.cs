/*
 * Converts BaseProperties objects to and from "Key=Value;Key=Value" text by reflection. Values of
 * types with a registered string converter go through it; enums, numbers, booleans and strings
 * are converted in the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Taldaza
{
    public class AutoStringPropertiesConverter : IPropertiesConverter
    {
        /// <summary>
        /// Holds one converter per target type, shared by all instances; registering a second
        /// converter for the same type replaces the first. Lookups match the exact type only.
        /// </summary>
        private static readonly Dictionary<Type, ITypeConverter> _typeConverters = new Dictionary<Type, ITypeConverter>();

        public static void RegisterTypeConverter<T>(ITypeConverter<string, T> typeConverter)
        {
            _typeConverters[typeof(T)] = typeConverter;
        }

        public IEnumerable<KeyValuePair<string, string>> Parse(BaseProperties properties, string text)
        {
            // Yields the pairs lazily. Each element splits at its first '=' only, so "Url=a=b"
            // gives the key Url and the value a=b. Elements without '=' are skipped, and keys are
            // trimmed but values are not.
            var elements = (text ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var element in elements)
            {
                var pair = element.Split(new[] { '=' }, 2);

                if (pair.Length == 2)
                {
                    yield return new KeyValuePair<string, string>(pair[0].Trim(), pair[1]);
                }
            }
        }

        public string ToPropertiesString(BaseProperties properties)
        {
            return string.Join(";", GetProperties(properties.GetType())
                .Select(p => p.Name + "=" + ToString(p.GetValue(properties, null))));
        }

        public void SetValue(BaseProperties properties, string key, string value)
        {
            // Keys must match property names exactly, including case; a key with no matching
            // property is ignored.
            var property = GetProperties(properties.GetType()).FirstOrDefault(p => p.Name == key);

            if (property != null)
            {
                property.SetValue(properties, ToValue(property.PropertyType, value), null);
            }
        }

        private static IEnumerable<PropertyInfo> GetProperties(Type type)
        {
            return ReflectionHelper.GetPublicProperties(type)
                .Where(p => p.CanWrite && !p.IsDefined(typeof(PropertiesIgnoreAttribute), true));
        }

        private static string ToString(object value)
        {
            ITypeConverter converter;

            // A null value has no runtime type, so it skips the converters and Convert.ToString
            // turns it into an empty string.
            if (value != null && _typeConverters.TryGetValue(value.GetType(), out converter))
            {
                return (string)converter.ToSource(value);
            }

            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object ToValue(Type type, string value)
        {
            ITypeConverter converter;

            // A converter registered for the property type is tried before the built-in enum and
            // Convert.ChangeType paths.
            if (_typeConverters.TryGetValue(type, out converter))
            {
                return converter.ToTarget(value);
            }

            // Enum names are matched ignoring case, so "easy" reads as a member named Easy.
            if (type.IsEnum)
            {
                return Enum.Parse(type, value, true);
            }

            // Numbers are read in the invariant culture, so "1.5" means one and a half whatever
            // the device's locale.
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
