namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Float type converter.
	/// </summary>
	public class FloatTypeConverter : BaseTypeConverter<float, float>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.FloatTypeConverter"/> class.
		/// </summary>
		public FloatTypeConverter() { }

		/// <summary>
		/// Convert the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override float ToSource(float value)
		{
			return value;
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override float ToTarget(float value)
		{
			return value;
		}
	}
}
