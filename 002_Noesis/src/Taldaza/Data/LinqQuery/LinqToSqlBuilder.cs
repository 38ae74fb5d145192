/*
 * Builds the SQL for a query on one table. AddSelectQuery sets the table and creates fresh WHERE,
 * ORDER BY and limit fragments for callers to fill, and ToSql joins the select, where, order and
 * limit parts in that order.
 */
using Taldaza.Data.Mapping;
using Taldaza.Data.SqlBuilder;

namespace Taldaza.Data.LinqQuery
{
	/// <summary>
	/// Collects the parts of a query on one table and joins them into a SELECT statement.
	/// </summary>
	public class LinqToSqlBuilder
	{
		private readonly Dialect _dialect;

		public LinqToSqlBuilder(Dialect dialect)
		{
			_dialect = dialect;
		}

		public ITableMapping TableMapping { get; private set; }
		public SqlWhereFragment Where { get; private set; }
		public SqlOrderByFragment OrderBy { get; private set; }
		public SqlLimitFragment Limit { get; private set; }

		/// <summary>
		/// Must run before ToSql, ToCountSql or any use of the fragments, because they are null
		/// until then.
		/// </summary>
		public void AddSelectQuery(ITableMapping tableMapping)
		{
			TableMapping = tableMapping;
			Where = new SqlWhereFragment(_dialect, tableMapping);
			OrderBy = new SqlOrderByFragment(_dialect, tableMapping);
			Limit = new SqlLimitFragment(_dialect, tableMapping);
		}

		public string ToSql()
		{
			return new SqlSelectFragment(_dialect, TableMapping).ToSql() + Where.ToSql() + OrderBy.ToSql() + Limit.ToSql();
		}

		/// <summary>
		/// The count uses only the WHERE fragment, so ordering and Skip/Take limits do not change
		/// it.
		/// </summary>
		public string ToCountSql()
		{
			return "SELECT COUNT(*) FROM " + TableMapping.TableName + Where.ToSql();
		}
	}
}
