namespace Taldaza.Data
{
	/// <summary>
	/// Data Type Enumeration: the types a column may be read as
	/// </summary>
	public enum DbType
	{
		Binary = 1,
		Byte = 2,
		Boolean = 3,
		DateTime = 6,
		Decimal = 7,
		Double = 8,
		Guid = 9,
		Int16 = 10,
		Int32 = 11,
		Int64 = 12,
		SByte = 14,
		Single = 15,
		String = 16
	}
}
