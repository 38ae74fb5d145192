/*
 * Builds DELETE statements for a mapped table, either for one entity's row by primary key or for
 * all rows at once.
 */
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder {

    public class SqlDeleteBuilder {
        #region constructors

        public SqlDeleteBuilder() {
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// The key value is a parameter for the caller to bind, e.g. table Item with key Id gives
        /// DELETE FROM Item WHERE Id=?;.
        /// </summary>
        public static string CreateDeleteSql<T>(ITableMapping tableMapping, T entity) {
            return "DELETE FROM " + tableMapping.TableName +
                                   " WHERE " + tableMapping.PrimaryKey.Name + "=?;";
        }

        /// <summary>
        /// No WHERE clause and no trailing semicolon, unlike the single-row form.
        /// </summary>
        public static string CreateDeleteAllSql(ITableMapping tableMapping) {
            return "DELETE FROM " + tableMapping.TableName;
        }

        #endregion methods
    }
}
