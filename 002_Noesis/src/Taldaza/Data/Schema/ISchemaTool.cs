/*
 * Declares schema operations: creating the schema, creating and dropping per-type tables, and
 * listing tables and their columns.
 */
using System.Collections.Generic;

namespace Taldaza.Data.Schema
{
	public interface ISchemaTool
	{
		void CreateSchema();
		void CreateTable<T>();
		void DropTable<T>();

		IList<string> GetTableNames();
		IList<TableColumnInfo> GetTableColumns(string tablename);
	}
}
