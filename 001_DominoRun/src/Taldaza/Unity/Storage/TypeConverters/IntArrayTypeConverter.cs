namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Int array type converter.
	/// </summary>
	public class IntArrayTypeConverter : BaseTypeConverter<string, int[]>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.IntArrayTypeConverter"/> class.
		/// </summary>
		public IntArrayTypeConverter() { }

		/// <summary>
		/// Array converter.
		/// </summary>
		ArrayConverter _converter = new ArrayConverter();

		/// <summary>
		/// Convert the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(int[] value)
		{
			return _converter.Convert(value);
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override int[] ToTarget(string value)
		{
			return _converter.ConvertToIntArray(value);
		}
	}
}
