/*
 * Lists the kinds of JSON element, which are array, object and value, with None as zero.
 */
using System;

namespace Taldaza.Json
{
	public enum ElementType
	{
		None = 0,
		Array,
		Object,
		Value
	}
}
