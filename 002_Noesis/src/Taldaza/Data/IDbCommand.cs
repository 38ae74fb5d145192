/*
 * Runs CommandText with the values in Parameters, giving an int, a row reader or a single value.
 */
using System;
using System.Collections.Generic;

namespace Taldaza.Data
{
	/// <summary>
	/// Basic Command Interface
	/// </summary>
	public interface IDbCommand : IDisposable
	{
		string CommandText { get; set; }
		IList<object> Parameters { get; }
		int ExecuteNonQuery();
		IDataReader ExecuteReader();
		object ExecuteScalar();
	}
}
