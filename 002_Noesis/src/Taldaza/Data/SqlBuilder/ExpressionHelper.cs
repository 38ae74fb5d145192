/*
 * Reads the parts of a where or order-by lambda that become SQL: the column a member stands for,
 * the value of a constant or captured variable, and the SQL form of an operator.
 */
using System;
using System.Linq.Expressions;

namespace Taldaza.Data.SqlBuilder {
    public static class ExpressionHelper {
        /// <summary>
        /// The name of the member, also when it is boxed or converted, e.g. (object)x.OrderID.
        /// </summary>
        public static string FindMemberName(Expression expression) {
            while (expression is UnaryExpression && IsConversion(expression.NodeType)) {
                expression = ((UnaryExpression)expression).Operand;
            }

            var member = expression as MemberExpression;
            if (member == null) {
                throw new NotSupportedException("Not a member expression: " + expression);
            }

            return member.Member.Name;
        }

        /// <summary>
        /// Evaluates an expression that does not depend on the lambda's parameter, such as a
        /// constant or a captured variable's property.
        /// </summary>
        public static object FindValue(Expression expression) {
            var constant = expression as ConstantExpression;
            if (constant != null) {
                return constant.Value;
            }

            return Expression.Lambda<Func<object>>(Expression.Convert(expression, typeof(object))).Compile()();
        }

        /// <summary>
        /// True for a member of the lambda's parameter, e.g. x.OrderID in x => x.OrderID > 2.
        /// </summary>
        public static bool IsMemberExpression(Expression expression) {
            var member = expression as MemberExpression;
            return member != null && member.Expression is ParameterExpression;
        }

        public static bool IsConversion(ExpressionType nodeType) {
            return nodeType == ExpressionType.Convert || nodeType == ExpressionType.ConvertChecked;
        }

        /// <summary>
        /// Reversed gives the operator for the operands swapped, e.g. 3 &lt; x becomes x &gt; 3.
        /// </summary>
        public static string GetSqlOperator(ExpressionType nodeType, bool reversed = false) {
            switch (nodeType) {
                case ExpressionType.Equal: return "=";
                case ExpressionType.NotEqual: return "<>";
                case ExpressionType.LessThan: return reversed ? ">" : "<";
                case ExpressionType.LessThanOrEqual: return reversed ? ">=" : "<=";
                case ExpressionType.GreaterThan: return reversed ? "<" : ">";
                case ExpressionType.GreaterThanOrEqual: return reversed ? "<=" : ">=";
                case ExpressionType.AndAlso: return "AND";
                case ExpressionType.OrElse: return "OR";
            }

            throw new NotSupportedException("Operator not supported: " + nodeType);
        }
    }
}
