namespace Taldaza.Unity.Storage.TypeConverters
{
	/// <summary>
	/// Long type converter.
	/// </summary>
	public class LongTypeConverter : BaseStringTypeConverter<long>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:Taldaza.Unity.Storage.TypeConverters.LongTypeConverter"/> class.
		/// </summary>
		public LongTypeConverter() { }

		/// <summary>
		/// Convert the specified target value to its source value.
		/// </summary>
		/// <returns>The source.</returns>
		/// <param name="value">Source value.</param>
		public override string ToSource(long value)
		{
			return value.ToString();
		}

		/// <summary>
		/// Convert the specified source value to its target value.
		/// </summary>
		/// <returns>The target.</returns>
		/// <param name="value">The source.</param>
		public override long ToTarget(string value)
		{
			long val = 0;

			if(long.TryParse(value, out val))
			{
				return val;
			}
			else
			{
				return 0;
			}
		}
	}
}
