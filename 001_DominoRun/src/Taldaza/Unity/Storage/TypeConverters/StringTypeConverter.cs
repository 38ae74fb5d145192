namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// String type converter.
	/// </summary>
	public class StringTypeConverter : BaseTypeConverter<string, string>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.StringTypeConverter"/> class.
		/// </summary>
		public StringTypeConverter() { }

		/// <summary>
		/// Convert the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(string value)
		{
			return value;
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override string ToTarget(string value)
		{
			return value;
		}
	}
}
