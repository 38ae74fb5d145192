using System;

namespace Taldaza.Data
{
	/// <summary>
	/// Basic Transaction Interface
	/// </summary>
	public interface IDbTransaction : IDisposable
	{
		void Commit();
		void Rollback();
		IDbConnection Connection { get;}
		IsolationLevel IsolationLevel { get; }
	}
}
