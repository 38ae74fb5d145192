using UnityEngine;

namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Color array type converter.
	/// </summary>
	public class ColorArrayTypeConverter : BaseStringTypeConverter<Color[]>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.ColorArrayTypeConverter"/> class.
		/// </summary>
		public ColorArrayTypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Converts the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(Color[] value)
		{
			var arr = new float[value.Length * 4];

			for(int idx = 0; idx < value.Length; ++idx)
			{
				arr[idx * 4] = value[idx].r;
				arr[idx * 4 + 1] = value[idx].g;
				arr[idx * 4 + 2] = value[idx].b;
				arr[idx * 4 + 3] = value[idx].a;				
			}

			return _converter.Convert(arr);
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override Color[] ToTarget(string value)
		{
			var array = _converter.ConvertToFloatArray(value);

			if(array.Length % 4 != 0)
			{
				return null;
			}

			var colorCount = array.Length / 4;
			var colors = new Color[colorCount];

			for(int idx = 0; idx < colorCount; ++idx)
			{
				colors[idx].r = array[idx * 4];
				colors[idx].g = array[idx * 4 + 1];
				colors[idx].b = array[idx * 4 + 2];
				colors[idx].a = array[idx * 4 + 3];
			}

			return colors;
		}
	}
}
