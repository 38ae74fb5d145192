using System;

namespace Taldaza.Data
{
	/// <summary> 
	/// Connection state enumerator. 
	/// </summary> 
	[Flags]
	public enum ConnectionState
	{
		Closed = 0,
		Open = 1,
		Connecting = 2,
		Executing = 4,
		Fetching = 8,
		Broken = 16
	};
}
