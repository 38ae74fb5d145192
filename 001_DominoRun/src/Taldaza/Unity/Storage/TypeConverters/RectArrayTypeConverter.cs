using UnityEngine;

namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Rect array type converter.
	/// </summary>
	public class RectArrayTypeConverter : BaseStringTypeConverter<Rect[]>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.RectArrayTypeConverter"/> class.
		/// </summary>
		public RectArrayTypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Converts the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(Rect[] value)
		{
			var arr = new float[value.Length * 4];

			for(int idx = 0; idx < value.Length; ++idx)
			{
				arr[idx * 4] = value[idx].x;
				arr[idx * 4 + 1] = value[idx].y;
				arr[idx * 4 + 2] = value[idx].width;
				arr[idx * 4 + 3] = value[idx].height;
			}

			return _converter.Convert(arr);
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override Rect[] ToTarget(string value)
		{
			var array = _converter.ConvertToFloatArray(value);

			if(array.Length % 4 != 0)
			{
				return null;
			}

			var rectCount = array.Length / 4;
			var rects = new Rect[rectCount];

			for(int idx = 0; idx < rectCount; ++idx)
			{
				rects[idx].x = array[idx * 4];
				rects[idx].y = array[idx * 4 + 1];
				rects[idx].width = array[idx * 4 + 2];
				rects[idx].height = array[idx * 4 + 3];
			}

			return rects;
		}
	}
}
