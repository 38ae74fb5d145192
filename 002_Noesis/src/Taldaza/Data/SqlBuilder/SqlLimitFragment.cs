/*
 * Renders a LIMIT clause from an offset and a row count, both set before ToSql is called.
 */
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder
{
	public class SqlLimitFragment : SqlFragmentBase
	{
		#region Private fileds
		private int _offset;
		private int _maxResults = -1;
		#endregion
		
		#region Constructors
		public SqlLimitFragment(Dialect dialect, ITableMapping tableMapping) : base(dialect, tableMapping)
		{	
		}
		#endregion

		#region Public members
		public void SetOffset(int offset)
		{
			_offset = offset;
		}

		public void SetMaxResults(int maxResults)
		{
			_maxResults = maxResults;
		}
		#endregion

		#region SqlFragmentBase implementation
		public override string ToSql()
		{
			// The clause is empty only when both values are zero or negative. For example, offset
			// 20 with max 10 gives " LIMIT 20, 10", and offset 10 with max -1 gives " LIMIT 10,
			// -1".
			if (_offset <= 0 && _maxResults <= 0)
				return string.Empty;

			return " LIMIT " + _offset + ", " + _maxResults;
		}
		#endregion
	}
}
