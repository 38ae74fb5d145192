/*
 * A connection that opens and closes, reports its state, and creates transactions and commands.
 */
using System;

namespace Taldaza.Data
{
	/// <summary>
	/// Basic Connection Interface
	/// </summary>
	public interface IDbConnection : IDisposable
	{
		ConnectionState State { get; }
		void Open();
		void Close();
		IDbTransaction BeginTransaction();
		IDbCommand CreateCommand();
	}
}
