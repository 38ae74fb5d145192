namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Float array type converter.
	/// </summary>
	public class FloatArrayTypeConverter : BaseTypeConverter<string, float[]>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.FloatArrayTypeConverter"/> class.
		/// </summary>
		public FloatArrayTypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Convert the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(float[] value)
		{
			return _converter.Convert(value);
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override float[] ToTarget(string value)
		{
			return _converter.ConvertToFloatArray(value);
		}
	}
}
