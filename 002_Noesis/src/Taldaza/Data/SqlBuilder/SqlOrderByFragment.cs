/*
 * Collects OrderBy lambdas with their sort directions and turns them into an ORDER BY clause over
 * mapped column names. Add keeps expressions in call order. ToSql rebuilds the text from scratch
 * on every call, so repeated calls give the same result and any Adds made since are included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder
{
	public class SqlOrderByFragment : SqlFragmentBase
	{
		#region Public members
		public SqlOrderByFragment(Dialect dialect, ITableMapping tableMapping) : base(dialect, tableMapping)
		{
		}

		public void Add(Expression expression, bool isAscending)
		{
			_expressions.Add(new OrderByContainer(expression, isAscending));
		}
		#endregion

		#region Public SqlFraggment implementation
		public override string ToSql()
		{
			Build();
			return _sql;
		}
		#endregion

		#region Helper methods.
		private void Build()
		{
			// The text is reset first so that a second ToSql call does not append onto the earlier
			// output.
			_sql = string.Empty;

			foreach (OrderByContainer container in _expressions)
			{
				// Only lambda expressions are accepted; any other node type throws
				// NotSupportedException.
				if (container.Expression.NodeType != ExpressionType.Lambda) throw new NotSupportedException();
				
				var lambdaExpr = container.Expression as LambdaExpression;
				string propertyName = ExpressionHelper.FindMemberName(lambdaExpr.Body);

				// The member name is matched to a mapped column by exact name. A member with no
				// matching column adds nothing to the clause.
				Column column = TableMapping.Columns.FirstOrDefault(c => c.Name == propertyName);
				if(column != null)
				{
					// The first matched column opens the clause and later ones are joined with
					// commas. For example, Name ascending then Age descending gives " ORDER BY
					// Name ASC, Age DESC".
					_sql += string.IsNullOrEmpty(_sql) ? " ORDER BY " : ", ";
					_sql += column.Name;
					_sql += container.IsAscending ? " ASC" : " DESC";
				}
			}
		}
        
		#endregion

		#region Private fields
        /// <summary>
        /// Container to store an OrderBy expression and its sort direction
        /// </summary>
		private struct OrderByContainer
		{
			#region Constructors
			internal OrderByContainer(Expression expression, bool isAscending) : this()
			{
				this.Expression = expression;
				this.IsAscending = isAscending;
			}
			#endregion

			#region Internal Members
			internal Expression Expression { get; private set; }
			internal bool IsAscending { get; private set; }
			#endregion
		}

		private string _sql = string.Empty;
		private List<OrderByContainer> _expressions = new List<OrderByContainer>();
		#endregion
	}
}
