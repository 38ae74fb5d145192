using System;
using Taldaza.Data.SQLite.Interop;

namespace Taldaza.Data.SQLite
{
	/// <summary>
	/// An SQLite call that did not succeed, with its result code and the library's message.
	/// </summary>
	public class SQLiteException : Exception
	{
		public SQLiteException(Result result, string message) : base(message)
		{
			Result = result;
		}

		public Result Result { get; private set; }
	}
}
