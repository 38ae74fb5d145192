/*
 * Contract producing LINQ ordered sequences: GetOrderedBy starts an ordering and GetThenBy adds a
 * further key to an existing one; overloads take an ascending flag.
 */
using System.Collections.Generic;
using System.Linq;

namespace Taldaza
{
	public interface IOrderBy<TSource>
	{
		IOrderedEnumerable<TSource> GetOrderedBy(IEnumerable<TSource> enumerable);
		IOrderedEnumerable<TSource> GetOrderedBy(IEnumerable<TSource> enumerable, bool isAscending);
		IOrderedEnumerable<TSource> GetThenBy(IOrderedEnumerable<TSource> enumerable);
		IOrderedEnumerable<TSource> GetThenBy(IOrderedEnumerable<TSource> enumerable, bool isAscending);
	}
}
