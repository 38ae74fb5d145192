using UnityEngine;

namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Rect type converter.
	/// </summary>
	public class RectTypeConverter : BaseStringTypeConverter<Rect>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.RectTypeConverter"/> class.
		/// </summary>
		public RectTypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Converts the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(Rect value)
		{
			return _converter.Convert(new[] { value.x, value.y, value.width, value.height });
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override Rect ToTarget(string value)
		{
			var array = _converter.ConvertToFloatArray(value);

			if(array.Length != 4)
			{
				return new Rect();
			}
			else
			{
				return new Rect(array[0], array[1], array[2], array[3]);
			}
		}
	}
}
