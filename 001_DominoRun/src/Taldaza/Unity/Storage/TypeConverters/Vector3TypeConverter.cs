using UnityEngine;

namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Vector3 type converter.
	/// </summary>
	public class Vector3TypeConverter : BaseStringTypeConverter<Vector3>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.Vector3TypeConverter"/> class.
		/// </summary>
		public Vector3TypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Converts the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(Vector3 value)
		{
			return _converter.Convert(new[] { value.x, value.y, value.z });
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override Vector3 ToTarget(string value)
		{
			var array = _converter.ConvertToFloatArray(value);

			if(array.Length != 3)
			{
				return Vector3.zero;
			}
			else
			{
				return new Vector3(array[0], array[1], array[2]);
			}
		}
	}
}
