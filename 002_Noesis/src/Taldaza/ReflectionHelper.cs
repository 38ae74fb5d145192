/*
 * Reflection shortcuts: the public instance properties of a type in declaration order (indexers
 * left out), and the property that a lambda such as x => x.Name names.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Taldaza
{
    public static class ReflectionHelper
    {
        public static PropertyInfo[] GetPublicProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0)
                .OrderBy(p => p.MetadataToken).ToArray();
        }

        public static PropertyInfo GetPropertyInfo<TSource, TProperty>(Expression<Func<TSource, TProperty>> expression)
        {
            Expression body = expression.Body;

            if (body is UnaryExpression)
            {
                body = ((UnaryExpression)body).Operand;
            }

            var member = body as MemberExpression;
            return member != null ? member.Member as PropertyInfo : null;
        }
    }
}
