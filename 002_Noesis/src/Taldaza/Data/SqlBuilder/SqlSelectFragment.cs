/*
 * Select fragment that passes its dialect and table mapping straight to the fragment base.
 */
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder {
  public class SqlSelectFragment : SqlFragmentBase {
    public SqlSelectFragment(Dialect dialect, ITableMapping tableMapping) : base(dialect, tableMapping) {
    }

    public override string ToSql() {
      return "SELECT " + SqlBuilderHelper.GetSelectList(TableMapping) + " FROM " + TableMapping.TableName;
    }
  }
}
