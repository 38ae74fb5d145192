/*
 * A JSON value node: a string, boolean, whole number (long) or fraction (double). A null string
 * makes a Null value. The As properties convert between the number kinds.
 */
using System;
using System.Globalization;

namespace Taldaza.Json
{
    /// <summary>
    /// Holds the value boxed in one field; the constructor used fixes ValueType.
    /// </summary>
    public class JsonValue : JsonNode
    {
        private readonly object _value;

        public JsonValue(string value)
        {
            _value = value;
            // Null can only arrive here, because null matches no other overload.
            ValueType = value == null ? ValueType.Null : ValueType.String;
        }

        public JsonValue(bool value)
        {
            _value = value;
            ValueType = ValueType.Boolean;
        }

        public JsonValue(long value)
        {
            _value = value;
            ValueType = ValueType.Long;
        }

        public JsonValue(double value)
        {
            _value = value;
            ValueType = ValueType.Double;
        }

        public override ElementType Type
        {
            get
            {
                return ElementType.Value;
            }
        }

        public ValueType ValueType { get; private set; }

        /// <summary>
        /// JsonManager converts this raw value to the target type.
        /// </summary>
        internal object Value
        {
            get
            {
                return _value;
            }
        }

        public bool AsBoolean
        {
            get
            {
                // A string must read true or false, a number is true when nonzero, and Null gives
                // false.
                return Convert.ToBoolean(_value, CultureInfo.InvariantCulture);
            }
        }

        public long AsLong
        {
            get
            {
                // Doubles round to even, 2.5 giving 2 and 3.5 giving 4; Null gives 0.
                return Convert.ToInt64(_value, CultureInfo.InvariantCulture);
            }
        }

        public double AsDouble
        {
            get
            {
                // A string is parsed with a dot as the decimal separator.
                return Convert.ToDouble(_value, CultureInfo.InvariantCulture);
            }
        }

        public string AsString
        {
            get
            {
                // Numbers are written with a dot in any locale; Null gives an empty string.
                return Convert.ToString(_value, CultureInfo.InvariantCulture);
            }
        }
    }
}
