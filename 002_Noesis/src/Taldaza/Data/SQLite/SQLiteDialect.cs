using System;
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SQLite
{
	/// <summary>
	/// SQLite's column types: whole numbers, booleans, enums and DateTime ticks are INTEGER,
	/// fractions REAL, text TEXT and byte arrays BLOB. The key becomes the table's row id.
	/// </summary>
	public class SQLiteDialect : Dialect
	{
		public override string GetCreateColumnStatement(Column column)
		{
			string statement = column.Name + " " + GetColumnType(column.PropertyType);

			if (column.IsPrimaryKey) statement += " PRIMARY KEY AUTOINCREMENT";
			if (column.IsNotNullable) statement += " NOT NULL";
			if (column.IsUnique) statement += " UNIQUE";

			return statement;
		}

		/// <summary>
		/// No method has an SQL form: the project's queries compare members only.
		/// </summary>
		public override string GetFormatStringForMethod(Type declaringType, string methodName)
		{
			return null;
		}

		private static string GetColumnType(Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;

			if (type == typeof(string)) return "TEXT";
			if (type == typeof(byte[])) return "BLOB";
			if (type == typeof(float) || type == typeof(double) || type == typeof(decimal)) return "REAL";

			return "INTEGER";
		}
	}
}
