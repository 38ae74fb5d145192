/*
 * Base class for SQL clause builders. It holds the Dialect and table mapping passed to its
 * constructor, which are read-only afterwards. Subclasses render their clause text through ToSql.
 */
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder
{
	public abstract class SqlFragmentBase
	{
		#region Protected constructor
		protected SqlFragmentBase(Dialect dialect, ITableMapping tableMapping)
		{
			Dialect = dialect;
			TableMapping = tableMapping;
		}
		#endregion

		#region Protected members
		protected Dialect Dialect {get; private set;}
		protected ITableMapping TableMapping { get; private set;}
		#endregion

		#region Public abstract methods.
		public abstract string ToSql();
		#endregion
	}
}
