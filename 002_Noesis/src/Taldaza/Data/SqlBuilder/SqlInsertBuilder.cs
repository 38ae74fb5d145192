/*
 * Builds an INSERT statement from one entity, writing every mapped column except the primary key
 * and formatting each value as a SQL literal chosen by the column's property type.
 */
using System;
using System.Text;
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder {

    public class SqlInsertBuilder {
        #region constructors

        public SqlInsertBuilder() {
        }

        #endregion constructors

        #region methods

        public static string CreateInsertSql<T>(ITableMapping tableMapping, T entity) {
            string columns = string.Empty, values = string.Empty;

            foreach (Column column in tableMapping.Columns) {
                // The key column is skipped in both lists, so column names and values stay paired
                // in the same order.
                if (column.IsPrimaryKey) {
                    continue;
                }

                if (columns.Length > 0) {
                    columns += ", ";
                }

                columns += column.Name;

                if (values.Length > 0) {
                    values += ", ";
                }

                object val = column.GetValue(entity);

                if (column.PropertyType == typeof(bool)) {
                    values += (bool)val == true ? "1" : "0";
                } else if (column.PropertyType == typeof(string)) {
                    // Strings are single-quoted with embedded quotes doubled, e.g. O'Neil becomes
                    // 'O''Neil'; a null string becomes the null keyword.
                    values += (val == null ? "null" : "'" + val.ToString().Replace("'", "''") + "'");
                } else if (column.PropertyType == typeof(DateTime)) {
                    // DateTime values are stored as their Ticks count, a 64-bit integer.
                    values += val == null ? "null" : ((DateTime)val).Ticks.ToString();
                } else if (column.PropertyType == typeof(byte[])) {
                    byte[] binaryData = (byte[])val;
                    // Byte arrays are decoded as UTF-8 text and then quoted and escaped the same
                    // way as strings.
                    values += (val == null ? "null" : "'" + Encoding.UTF8.GetString(binaryData, 0, binaryData.Length).Replace("'", "''") + "'");
                } else {
                    // Any other type uses ToString with commas turned into periods, so 2,5 from a
                    // comma-decimal culture is written 2.5; null writes the null keyword.
                    values += (val == null ? "null" : val.ToString().Replace(',', '.'));
                }
            }

            return "INSERT INTO " + tableMapping.TableName +
                                   " (" + columns + ")" +
                                   " VALUES (" + values + ");";
        }

        #endregion methods
    }
}
