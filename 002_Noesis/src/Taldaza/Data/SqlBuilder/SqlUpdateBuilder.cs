/*
 * Builds an UPDATE statement that writes every non-key mapped column of an entity and selects the
 * row by its primary key value.
 */
using System;
using System.Text;
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder {

    public class SqlUpdateBuilder {
        #region constructors

        public SqlUpdateBuilder() {
        }

        #endregion constructors

        #region methods

        public static string CreateUpdateSql<T>(ITableMapping tableMapping, T entity) {
            string values = string.Empty;

            // The key value is a parameter for the caller to bind, as in the delete builder.
            string where = "WHERE " + tableMapping.PrimaryKey.Name + "=?";

            foreach (Column column in tableMapping.Columns) {
                if (column.IsPrimaryKey) {
                    continue;
                }

                object val = column.GetValue(entity);

                if (values.Length > 0) {
                    values += ", ";
                }

                values = values + column.Name + "=";

                // Null is tested before the type checks, so a null value of any type writes
                // column=null.
                if (val == null) {
                    values += "null";
                } else if (column.PropertyType == typeof(bool)) {
                    values += (bool)val == true ? "1" : "0";
                } else if (column.PropertyType == typeof(string)) {
                    values = values + "'" + val.ToString().Replace("'", "''") + "'";
                } else if (column.PropertyType == typeof(DateTime)) {
                    values += ((DateTime)val).Ticks.ToString();
                } else if (column.PropertyType == typeof(byte[])) {
                    // Decoded as UTF-8 text and quoted as strings are, as the insert builder does.
                    byte[] binaryData = (byte[])val;
                    values = values + "'" + Encoding.UTF8.GetString(binaryData, 0, binaryData.Length).Replace("'", "''") + "'";
                } else {
                    // Other types use ToString with commas turned into periods, e.g. 2,5 becomes
                    // 2.5.
                    values += val.ToString().Replace(',', '.');
                }
            }

            // E.g. Item with Name Bob, Active true gives UPDATE Item SET Name='Bob', Active=1
            // WHERE Id=?;.
            return "UPDATE " + tableMapping.TableName +
                                   " SET " + values + " " + where + ";";
        }

        #endregion methods
    }
}
