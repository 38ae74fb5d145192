using UnityEngine;

namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Vector2 array type converter.
	/// </summary>
	public class Vector2ArrayTypeConverter : BaseStringTypeConverter<Vector2[]>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.Vector2ArrayTypeConverter"/> class.
		/// </summary>
		public Vector2ArrayTypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Converts the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(Vector2[] value)
		{
			var arr = new float[value.Length * 2];

			for(int idx = 0; idx < value.Length; ++idx)
			{
				arr[idx * 2] = value[idx].x;
				arr[idx * 2 + 1] = value[idx].y;		
			}

			return _converter.Convert(arr);
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override Vector2[] ToTarget(string value)
		{
			var array = _converter.ConvertToFloatArray(value);

			if(array.Length % 2 != 0)
			{
				return null;
			}

			var vectorCount = array.Length / 2;
			var vectors = new Vector2[vectorCount];

			for(int idx = 0; idx < vectorCount; ++idx)
			{
				vectors[idx].x = array[idx * 2];
				vectors[idx].y = array[idx * 2 + 1];
			}

			return vectors;
		}
	}
}
