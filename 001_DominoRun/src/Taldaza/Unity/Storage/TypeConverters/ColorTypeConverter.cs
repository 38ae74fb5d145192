using UnityEngine;

namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Color type converter.
	/// </summary>
	public class ColorTypeConverter : BaseStringTypeConverter<Color>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.ColorTypeConverter"/> class.
		/// </summary>
		public ColorTypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Converts the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(Color value)
		{
			return _converter.Convert(new[] { value.r, value.g, value.b, value.a });
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override Color ToTarget(string value)
		{
			var array = _converter.ConvertToFloatArray(value);

			if(array.Length != 4)
			{
				return new Color();
			}
			else
			{
				return new Color(array[0], array[1], array[2], array[3]);
			}
		}
	}
}
