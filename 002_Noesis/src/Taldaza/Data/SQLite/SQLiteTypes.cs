namespace Taldaza.Data.SQLite
{
	public enum SQLiteTypes
	{
		Unknown = 0,
		/// <summary>
		/// 64-bit signed integer.
		/// </summary>
		Integer = 1,
		/// <summary>
		/// Floating point 64-bit IEEE 754
		/// </summary>
		Float,
		/// <summary>
		/// UTF-8 encoded string.
		/// </summary>
		Text,
		/// <summary>
		/// Binary data stored 'as is' as received.
		/// </summary>
		Blob,
		/// <summary>
		/// Null Value.
		/// </summary>
		Null
	}
}
