/*
 * Joins a table mapping's column names, in mapping order, into the comma-separated list used after
 * SELECT.
 */
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder {

    public static class SqlBuilderHelper {
        #region methods

        /// <summary>
        /// E.g. columns Id and Name give "Id, Name"; a mapping with no columns gives an empty
        /// string.
        /// </summary>
        public static string GetSelectList(ITableMapping tableMapping) {
            string selectList = string.Empty;

            foreach (Column column in tableMapping.Columns) {
                if (selectList.Length > 0) {
                    selectList += ", ";
                }

                selectList += column.Name;
            }

            return selectList;
        }

        #endregion methods
    }
}
