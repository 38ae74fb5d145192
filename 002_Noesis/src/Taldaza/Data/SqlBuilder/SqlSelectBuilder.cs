/*
 * Builds a SELECT of every mapped column from a table; the mapping is fixed at construction and
 * ToSql returns the query for it.
 */
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder {

    public class SqlSelectBuilder : SqlBuilderBase {
        #region fields

        private ITableMapping _tableMapping;

        #endregion fields

        #region constructors

        public SqlSelectBuilder(ITableMapping tableMapping) {
            _tableMapping = tableMapping;
        }

        #endregion constructors

        #region methods

        public string GetQuerySql() {
            string selectList = SqlBuilderHelper.GetSelectList(_tableMapping);
            // E.g. columns Id and Name on table Item give SELECT Id, Name FROM Item, with no WHERE
            // clause and no semicolon.
            return "SELECT " + selectList +
                                   " FROM " + _tableMapping.TableName;
        }

        /// <summary>
        /// This overload ignores the stored mapping and builds the same query for the mapping
        /// passed in.
        /// </summary>
        public string GetQuerySql(ITableMapping tableMapping) {
            string selectList = SqlBuilderHelper.GetSelectList(tableMapping);
            return "SELECT " + selectList +
                                   " FROM " + tableMapping.TableName;
        }

        public override string ToSql() {
            return GetQuerySql();
        }

        #endregion methods
    }
}
