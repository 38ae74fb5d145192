namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Boolean type converter.
	/// </summary>
	public class BooleanTypeConverter : BaseTypeConverter<int, bool>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Taldaza.Unity.Storage.TypeConverters.BooleanTypeConverter"/> class.
		/// </summary>
		public BooleanTypeConverter() {}

		/// <summary>
		/// Convert the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override int ToSource(bool value)
		{
			return value ? 1 : 0;
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override bool ToTarget(int value)
		{
			return value != 0;
		}
	}
}
