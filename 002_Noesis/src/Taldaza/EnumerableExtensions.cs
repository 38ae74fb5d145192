/*
 * OrderBy and ThenBy with the direction given as a flag (true: ascending).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Taldaza
{
    /// <summary>
    /// Each method just picks the ascending or descending LINQ operator, so sorting stays deferred
    /// and stable.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// With isAscending false, keys 3, 1, 2 come out 3, 2, 1.
        /// </summary>
        public static IOrderedEnumerable<TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, bool isAscending)
        {
            return isAscending ? source.OrderBy(keySelector) : source.OrderByDescending(keySelector);
        }

        /// <summary>
        /// The comparer decides key order, and descending reverses its result, so it need not be
        /// written for both directions.
        /// </summary>
        public static IOrderedEnumerable<TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey> comparer, bool isAscending)
        {
            return isAscending ? source.OrderBy(keySelector, comparer) : source.OrderByDescending(keySelector, comparer);
        }

        /// <summary>
        /// This applies only among elements whose earlier keys are equal: the direction of a ThenBy
        /// does not change the order set by the OrderBy before it.
        /// </summary>
        public static IOrderedEnumerable<TSource> ThenBy<TSource, TKey>(this IOrderedEnumerable<TSource> source, Func<TSource, TKey> keySelector, bool isAscending)
        {
            return isAscending ? source.ThenBy(keySelector) : source.ThenByDescending(keySelector);
        }

        public static IOrderedEnumerable<TSource> ThenBy<TSource, TKey>(this IOrderedEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey> comparer, bool isAscending)
        {
            return isAscending ? source.ThenBy(keySelector, comparer) : source.ThenByDescending(keySelector, comparer);
        }
    }
}
