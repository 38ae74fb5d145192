using System;
using System.Globalization;
using System.Reflection;

namespace Taldaza.Data.Mapping
{
	/// <summary>
	/// One mapped property and the table column it is stored in. SetValue converts what the
	/// database gives back (64-bit or 32-bit integers, reals, text) to the property's type.
	/// </summary>
	public class Column
	{
		public Column(PropertyInfo property)
		{
			Property = property;
			Name = property.Name;
		}

		public PropertyInfo Property { get; private set; }
		public string Name { get; set; }
		public bool IsPrimaryKey { get; set; }
		public object UnsavedValue { get; set; }
		public int Length { get; set; }
		public bool IsNotNullable { get; set; }
		public bool IsUnique { get; set; }

		public Type PropertyType
		{
			get { return Property.PropertyType; }
		}

		public object GetValue(object entity)
		{
			return Property.GetValue(entity, null);
		}

		public void SetValue(object entity, object value)
		{
			Type type = Nullable.GetUnderlyingType(PropertyType) ?? PropertyType;

			if (value == null)
			{
				value = PropertyType.IsValueType && type == PropertyType ? Activator.CreateInstance(type) : null;
			}
			else if (type.IsEnum)
			{
				value = Enum.ToObject(type, value);
			}
			else if (type == typeof(DateTime))
			{
				value = new DateTime(Convert.ToInt64(value));
			}
			else if (!type.IsInstanceOfType(value))
			{
				value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}

			Property.SetValue(entity, value, null);
		}

		public void SetDefaultValue(object entity)
		{
			SetValue(entity, UnsavedValue);
		}
	}
}
