/*
 * Bundles a sort key, an optional key comparer and a default direction into an object that is
 * built once and applied to many sequences. It can act as the primary sort or as a secondary
 * tie-break. GetOrderedBy starts an ordering and GetThenBy extends one already started. With
 * several rules, the first goes through GetOrderedBy and the rest go through GetThenBy on its
 * result. Both methods choose the comparer-taking extension when a comparer was stored and the
 * overload without one otherwise. A direction given per call overrides the stored one without
 * changing the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Taldaza
{
    /// <summary>
    /// This class allows us to define a order by to then reuse many times
    /// </summary>
    /// <seealso cref="IOrderBy{TSource}"/>
    public class OrderBy<TSource, TKey> : IOrderBy<TSource>
    {
        /// <summary>
        /// The order by method.
        /// </summary>
        private Func<TSource, TKey> _orderBy;

        /// <summary>
        /// The comparer.
        /// </summary>
        private IComparer<TKey> _comparer;

        /// <summary>
        /// The is ascending.
        /// </summary>
        private bool _isAscending;

        /// <summary>
        /// Initializes a new instance of the <see cref="Taldaza.OrderBy`2"/> class.
        /// </summary>
        /// <param name="orderBy">Order by.</param>
        public OrderBy(Func<TSource, TKey> orderBy)
            : this(orderBy, true)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Taldaza.OrderBy`2"/> class.
        /// </summary>
        /// <param name="orderBy">Order by.</param>
        /// <param name="isAscending">If set to <c>true</c> is ascending.</param>
        public OrderBy(Func<TSource, TKey> orderBy, bool isAscending)
        {
            // No comparer is stored, so _comparer stays null and both ordering methods take the
            // overload without a comparer.
            _orderBy = orderBy;
            _isAscending = isAscending;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Taldaza.OrderBy`2"/> class.
        /// </summary>
        /// <param name="orderBy">Order by.</param>
        /// <param name="comparer">The comparer.</param>
        public OrderBy(Func<TSource, TKey> orderBy, IComparer<TKey> comparer)
            : this(orderBy, comparer, true)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Taldaza.OrderBy`2"/> class.
        /// </summary>
        /// <param name="orderBy">Order by.</param>
        /// <param name="comparer">The comparer.</param>
        /// <param name="isAscending">If set to <c>true</c> is ascending.</param>
        public OrderBy(Func<TSource, TKey> orderBy, IComparer<TKey> comparer, bool isAscending)
        {
            // Passing a null comparer here acts the same as the constructors without one, because
            // both ordering methods test _comparer for null.
            _orderBy = orderBy;
            _comparer = comparer;
            _isAscending = isAscending;
        }

        /// <summary>
        /// Gets the ordered by.
        /// </summary>
        /// <returns>The ordered by.</returns>
        /// <param name="enumerable">Enumerable.</param>
        public IOrderedEnumerable<TSource> GetOrderedBy(IEnumerable<TSource> enumerable)
        {
            // Uses the direction fixed at construction; the constructors that take no direction
            // set it to ascending.
            return GetOrderedBy(enumerable, _isAscending);
        }

        /// <summary>
        /// Gets the ordered by.
        /// </summary>
        /// <returns>The ordered by.</returns>
        /// <param name="enumerable">Enumerable.</param>
        /// <param name="isAscending">If set to <c>true</c> is ascending.</param>
        public IOrderedEnumerable<TSource> GetOrderedBy(IEnumerable<TSource> enumerable, bool isAscending)
        {
            // The branch depends only on whether a comparer was supplied; the direction flag goes
            // unchanged to either branch.
            if (_comparer != null)
            {
                return enumerable.OrderBy(_orderBy, _comparer, isAscending);
            }
            else
            {
                return enumerable.OrderBy(_orderBy, isAscending);
            }
        }

        /// <summary>
        /// Gets the then by.
        /// </summary>
        /// <returns>The then by.</returns>
        /// <param name="enumerable">Enumerable.</param>
        public IOrderedEnumerable<TSource> GetThenBy(IOrderedEnumerable<TSource> enumerable)
        {
            // The input must already be ordered, typically by another rule's GetOrderedBy, so this
            // key orders only within groups that earlier keys left tied.
            return GetThenBy(enumerable, _isAscending);
        }

        /// <summary>
        /// Gets the then by.
        /// </summary>
        /// <returns>The then by.</returns>
        /// <param name="enumerable">Enumerable.</param>
        /// <param name="isAscending">If set to <c>true</c> is ascending.</param>
        public IOrderedEnumerable<TSource> GetThenBy(IOrderedEnumerable<TSource> enumerable, bool isAscending)
        {
            // The isAscending argument applies to this call only and _isAscending is left as it
            // is, so one object can sort in different directions in different places.
            if (_comparer != null)
            {
                return enumerable.ThenBy(_orderBy, _comparer, isAscending);
            }
            else
            {
                return enumerable.ThenBy(_orderBy, isAscending);
            }
        }
    }
}
