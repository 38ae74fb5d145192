using System;

namespace Taldaza.Data
{
	/// <summary>
	/// Basic Command Interface
	/// </summary>
	public interface IDbCommand : IDisposable
	{
		string CommandText { get; set; }
		int ExecuteNonQuery();
		IDataReader ExecuteReader();
		object ExecuteScalar();
	}
}
