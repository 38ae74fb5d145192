/*
 * Contract for a true-or-false check run over a sequence of TSource items.
 */
using System.Collections.Generic;

namespace Taldaza
{
	public interface IConstraint<TSource>
	{
		bool DoesAlreadyExist(IEnumerable<TSource> enumerable);
	}
}
