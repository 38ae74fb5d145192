namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Int type converter.
	/// </summary>
	public class IntTypeConverter : BaseTypeConverter<int, int>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.IntTypeConverter"/> class.
		/// </summary>
		public IntTypeConverter() { }

		/// <summary>
		/// Convert the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override int ToSource(int value)
		{
			return value;
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override int ToTarget(int value)
		{
			return value;
		}
	}
}
