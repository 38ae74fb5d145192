using System;

namespace Taldaza.Json
{
	public enum ValueType
	{
		None = 0,
		Null,		// null
		Boolean,	// true, false
		Long,		// Used for integers, this type will cast to doubles and Longs correctly.
		Double,		// Used for floating point numbers
		String,		// Text
	}
}
