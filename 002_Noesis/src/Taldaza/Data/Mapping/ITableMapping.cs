using System;
using System.Collections.Generic;

namespace Taldaza.Data.Mapping
{
	/// <summary>
	/// Interface for table mappings, which are essentially a mapping from a class (type) to a 
	/// table in a database
	/// </summary>
	public interface ITableMapping
	{
		Type Type { get; }
		string TableName { get; }

		List<Column> Columns { get; }
		Column PrimaryKey { get; }
	}
}
