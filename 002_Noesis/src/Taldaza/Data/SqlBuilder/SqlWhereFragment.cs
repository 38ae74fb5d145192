/*
 * Turns one stored LINQ expression tree into the text of a SQL WHERE clause. AddExpression keeps
 * the expression, and ToSql rebuilds the text from it on every call. A lambda whose body is a
 * binary expression is walked recursively: comparisons become member, operator and literal, and
 * AndAlso/OrElse become parenthesised pairs. A lambda whose body is a method call is rendered
 * through a format string from the dialect. If nothing could be rendered, no WHERE is emitted at
 * all.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Taldaza.Data.Mapping;

namespace Taldaza.Data.SqlBuilder {
    public class SqlWhereFragment : SqlFragmentBase {
        // fields

        private string _sql;
        private Expression _expression;

        // constructors

        public SqlWhereFragment(Dialect dialect, ITableMapping tableMapping) : base(dialect, tableMapping) { }

        // methods

        public void AddExpression(Expression expression) {
            if (null == expression) {
                throw new ArgumentNullException("expression");
            }
            // Each call replaces the stored expression rather than combining with it, so only the
            // last expression added reaches the SQL.
            _expression = expression;
        }

        public override string ToSql() {
            Build();
            return _sql;
        }

        // private

        private void Build() {
            // Reset first so repeated ToSql calls don't accumulate text from earlier builds.
            _sql = String.Empty;
            Expression exp = _expression;

            if (exp is LambdaExpression) {
                LambdaExpression lambda = exp as LambdaExpression;

                if (lambda.Body is BinaryExpression) {
                    BinaryExpression pred = lambda.Body as BinaryExpression;
                    _sql += ProcessExpression(pred);

                } else if (lambda.Body is MethodCallExpression) {
                    MethodCallExpression method = lambda.Body as MethodCallExpression;
                    // The format string is looked up by the type of the call's target instance and
                    // the method name. If the dialect returns null or empty, the call contributes
                    // nothing and the clause stays empty.
                    string formatString = Dialect.GetFormatStringForMethod(method.Object.Type, method.Method.Name);

                    if (!String.IsNullOrEmpty(formatString)) {
                        Expression arg = method.Arguments.FirstOrDefault();
                        object value = ExpressionHelper.FindValue(arg);
                        if (value is string) {
                            // Single quotes are doubled, so O'Brien becomes O''Brien. Values that
                            // are not strings are passed into the format string as they are.
                            value = ((string)value).Replace("'", "''");
                        }
                        string member = ExpressionHelper.FindMemberName(method.Object);
                        // The value is inserted into the format string without added quotes, so
                        // any quoting has to come from the format string itself.
                        _sql = _sql + member + String.Format(formatString, value);
                    }
                }
            }

            if (!String.IsNullOrEmpty(_sql)) {
                // Only a non-empty condition gets the keyword, so an absent or unsupported
                // expression yields an empty string.
                _sql = " WHERE " + _sql;
            }
        }

        /// <summary>
        /// The type argument is the static type of the value side of the comparison. A null becomes
        /// the literal NULL, a string is quoted with its quotes doubled, a bool becomes 1 or 0, and
        /// a DateTime becomes its Ticks. Any other value is returned unchanged and is converted to
        /// text by the concatenation in the caller.
        /// </summary>
        private object MakeValueSqlConform(object value, Type type) {
            if (value == null) {
                value = "NULL";

            } else if (type == typeof(string)) {
                value = "'" + Convert.ToString(value).Replace("'", "''") + "'";

            } else if (type == typeof(bool)) {
                value = (bool)value ? 1 : 0;

            } else if (value is DateTime) {
                // Stored as Ticks, as the insert and update builders write it.
                value = ((DateTime)value).Ticks;
            }

            return value;
        }

        /// <summary>
        /// Null is compared with IS or IS NOT, e.g. Name IS NULL, as = and &lt;&gt; never match a NULL.
        /// </summary>
        private string GetSqlOperator(ExpressionType nodeType, object value, bool reversed = false) {
            if (value == null && (nodeType == ExpressionType.Equal || nodeType == ExpressionType.NotEqual)) {
                return nodeType == ExpressionType.Equal ? " IS " : " IS NOT ";
            }

            return ExpressionHelper.GetSqlOperator(nodeType, reversed);
        }

        private string ProcessExpression(BinaryExpression expression) {
            if (null == expression) {
                throw new ArgumentNullException("expression");
            }

            string result = String.Empty;

            switch (expression.NodeType) {
                // comparision expressions
                case ExpressionType.Equal:
                case ExpressionType.GreaterThan:
                case ExpressionType.GreaterThanOrEqual:
                case ExpressionType.LessThan:
                case ExpressionType.LessThanOrEqual:
                case ExpressionType.NotEqual:
                    // simple
                    if (ExpressionHelper.IsMemberExpression(expression.Left)) {
                        string member = ExpressionHelper.FindMemberName(expression.Left);
                        object value = ExpressionHelper.FindValue(expression.Right);
                        result = member + GetSqlOperator(expression.NodeType, value) + MakeValueSqlConform(value, expression.Right.Type);

                    } else if (ExpressionHelper.IsMemberExpression(expression.Right)) {
                        string member = ExpressionHelper.FindMemberName(expression.Right);
                        object value = ExpressionHelper.FindValue(expression.Left);
                        // The operator is requested with reversed set, because the member came
                        // from the right side. For a null value the IS / IS NOT branch ignores
                        // reversed, since both are symmetric.
                        result = member + GetSqlOperator(expression.NodeType, value, true) + MakeValueSqlConform(value, expression.Left.Type);

                    } else if (ExpressionHelper.IsConversion(expression.Left.NodeType)) {
                        string member = ExpressionHelper.FindMemberName(expression.Left);
                        object value = ExpressionHelper.FindValue(expression.Right);
                        result = member + GetSqlOperator(expression.NodeType, value) + MakeValueSqlConform(value, expression.Right.Type);
                    }
                    break;
                // logical operation expressions
                case ExpressionType.OrElse:
                case ExpressionType.AndAlso:
                    BinaryExpression leftExp = expression.Left as BinaryExpression;
                    BinaryExpression rightExp = expression.Right as BinaryExpression;

                    // Each side is processed recursively, so nested && and || give nested
                    // parentheses. A side that is not a BinaryExpression arrives as null and
                    // throws ArgumentNullException.
                    string leftSide = ProcessExpression(leftExp);
                    string rightSide = ProcessExpression(rightExp);
                    result = "(" + leftSide + " " + ExpressionHelper.GetSqlOperator(expression.NodeType) + " " + rightSide + ")";
                    break;
            }

            // Any other node type, or a comparison where no member side was recognised, leaves the
            // result empty and ends here with an exception.
            if (String.IsNullOrEmpty(result)) {
                throw new Exception("Unhandled binary expression: " + expression.NodeType + ", " + expression);
            }

            return result;
        }
    }
}
