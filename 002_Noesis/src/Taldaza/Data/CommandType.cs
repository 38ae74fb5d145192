using System;

namespace Taldaza.Data
{
	/// <summary> 
	/// Command Type Enumration 
	/// </summary> 
	public enum CommandType
	{
		StoredProcedure = 1,
		Text = 512,
		TableDirect = 4
	}
}
