using UnityEngine;

namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Quaternion array type converter.
	/// </summary>
	public class QuaternionArrayTypeConverter : BaseStringTypeConverter<Quaternion[]>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.QuaternionArrayTypeConverter"/> class.
		/// </summary>
		public QuaternionArrayTypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Converts the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(Quaternion[] value)
		{
			var arr = new float[value.Length * 4];

			for(int idx = 0; idx < value.Length; ++idx)
			{
				arr[idx * 4] = value[idx].x;
				arr[idx * 4 + 1] = value[idx].y;
				arr[idx * 4 + 2] = value[idx].z;
				arr[idx * 4 + 3] = value[idx].w;				
			}

			return _converter.Convert(arr);
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override Quaternion[] ToTarget(string value)
		{
			var array = _converter.ConvertToFloatArray(value);

			if(array.Length % 4 != 0)
			{
				return null;
			}

			var quatCount = array.Length / 4;
			var quats = new Quaternion[quatCount];

			for(int idx = 0; idx < quatCount; ++idx)
			{
				quats[idx].x = array[idx * 4];
				quats[idx].y = array[idx * 4 + 1];
				quats[idx].z = array[idx * 4 + 2];
				quats[idx].w = array[idx * 4 + 3];
			}

			return quats;
		}
	}
}
