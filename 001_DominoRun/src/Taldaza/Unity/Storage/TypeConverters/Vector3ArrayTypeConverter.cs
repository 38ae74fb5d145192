using UnityEngine;

namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Vector3 array type converter.
	/// </summary>
	public class Vector3ArrayTypeConverter : BaseStringTypeConverter<Vector3[]>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.Vector3ArrayTypeConverter"/> class.
		/// </summary>
		public Vector3ArrayTypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Converts the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(Vector3[] value)
		{
			var arr = new float[value.Length * 3];

			for(int idx = 0; idx < value.Length; ++idx)
			{
				arr[idx * 3] = value[idx].x;
				arr[idx * 3 + 1] = value[idx].y;
				arr[idx * 3 + 2] = value[idx].z;
			}

			return _converter.Convert(arr);
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override Vector3[] ToTarget(string value)
		{
			var array = _converter.ConvertToFloatArray(value);

			if(array.Length % 3 != 0)
			{
				return null;
			}

			var vectorCount = array.Length / 3;
			var vectors = new Vector3[vectorCount];

			for(int idx = 0; idx < vectorCount; ++idx)
			{
				vectors[idx].x = array[idx * 3];
				vectors[idx].y = array[idx * 3 + 1];
				vectors[idx].z = array[idx * 3 + 2];
			}

			return vectors;
		}
	}
}
