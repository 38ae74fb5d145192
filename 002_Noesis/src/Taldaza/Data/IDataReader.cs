using System;

namespace Taldaza.Data
{
	/// <summary>
	/// Basic Reader Interface: steps through the rows of a result
	/// </summary>
	public interface IDataReader : IDisposable, IDataRecord
	{
		bool Read();
	}
}
