/*
 * Contract that takes a sequence of T and returns a filtered sequence of T.
 */
using System.Collections.Generic;

namespace Taldaza
{
	public interface IFilterBy<T>
	{
		IEnumerable<T> GetFilteredBy(IEnumerable<T> enumerable);
	}
}
