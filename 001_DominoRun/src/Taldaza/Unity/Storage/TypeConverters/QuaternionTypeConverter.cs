using UnityEngine;

namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Quaternion type converter.
	/// </summary>
	public class QuaternionTypeConverter : BaseStringTypeConverter<Quaternion>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.QuaternionTypeConverter"/> class.
		/// </summary>
		public QuaternionTypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Converts the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(Quaternion value)
		{
			return _converter.Convert(new[] { value.x, value.y, value.z, value.w });
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override Quaternion ToTarget(string value)
		{
			var array = _converter.ConvertToFloatArray(value);

			if(array.Length != 4)
			{
				return Quaternion.identity;
			}
			else
			{
				return new Quaternion(array[0], array[1], array[2], array[3]);
			}
		}
	}
}
