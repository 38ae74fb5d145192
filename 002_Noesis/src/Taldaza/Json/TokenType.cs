/*
 * Lists the JSON token kinds: the punctuation marks, strings, numbers, and the literals true,
 * false and null.
 */
using System;

namespace Taldaza.Json
{
	public enum TokenType
	{
		None = 0,	// Empty
		CurlyOpen,	// {
		CurlyClose,	// }
		SquareOpen,	// [
		SquareClose,// ]
		Comma,		// ,
		Colon,		// :
		String,		// "something"
		Number,		// 0 - 9
		False,		// false
		True,		// true
		Null		// null
	}
}
