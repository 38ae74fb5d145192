/*
 * Builds CREATE TABLE and DROP TABLE statements for a mapped table, with the dialect supplying the
 * create keyword and each column's definition text.
 */
using System;
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder {
    public static class SqlTableBuilder {
        #region methods

        public static string GetCreateTableSql(Dialect dialect, ITableMapping tableMapping) {
            if (dialect == null) {
                throw new ArgumentNullException("dialect");
            }

            if (tableMapping == null) {
                throw new ArgumentNullException("tableMapping");
            }

            // Starts as null; C# string concatenation treats null as empty, so the first column
            // gets no leading separator.
            string columns = null;

            foreach (Column column in tableMapping.Columns) {
                if (!string.IsNullOrEmpty(columns)) {
                    columns += ", ";
                }

                columns += dialect.GetCreateColumnStatement(column);
            }

            // With no columns the list stays null and the text ends with " ();".
            return dialect.CreateTableString + " IF NOT EXISTS " + tableMapping.TableName + " (" + columns + ");";
        }

        public static string GetDropTableSql(Dialect dialect, ITableMapping tableMapping) {
            if (dialect == null) {
                throw new ArgumentNullException("dialect");
            }

            if (tableMapping == null) {
                throw new ArgumentNullException("tableMapping");
            }

            // Only the table name goes into the statement, which has no IF EXISTS and no trailing
            // semicolon.
            return "DROP TABLE " + tableMapping.TableName;
        }

        #endregion methods
    }
}
