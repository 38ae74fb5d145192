using UnityEngine;

namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Vector2 type converter.
	/// </summary>
	public class Vector2TypeConverter : BaseStringTypeConverter<Vector2>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.Vector2TypeConverter"/> class.
		/// </summary>
		public Vector2TypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Converts the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(Vector2 value)
		{
			return _converter.Convert(new[] { value.x, value.y });
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override Vector2 ToTarget(string value)
		{
			var array = _converter.ConvertToFloatArray(value);

			if(array.Length != 2)
			{
				return Vector2.zero;
			}
			else
			{
				return new Vector2(array[0], array[1]);
			}
		}
	}
}
