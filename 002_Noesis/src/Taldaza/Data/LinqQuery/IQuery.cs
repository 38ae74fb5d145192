/*
 * Declares a chainable query. IQuery<T> adds paging through Skip and Take and produces results
 * through RowCount, SingleOrDefault or ToList. IQuery<T,U> adds filtering and ordering that return
 * the same interface, so calls can be chained before one of those final calls.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Taldaza.Data.LinqQuery
{
	public interface IQuery
	{
	}

	public interface IQuery<T> : IQuery
	{
		IQuery<T> Skip(int offset);
		IQuery<T> Take(int maxResults);
		int RowCount();
		T SingleOrDefault();
		IList<T> ToList();
	}
	
	public interface IQuery<T,U> : IQuery, IQuery<T>
	{
		IQuery<T,U> Where(Expression<Func<T, bool>> expression);
		/// <summary>
		/// This Where overload takes a parameterless predicate, which does not refer to the entity.
		/// </summary>
		IQuery<T, U> Where(Expression<Func<bool>> expression);
		/// <summary>
		/// The ordering keys are expressions over U, whereas Where filters over T.
		/// </summary>
		IQuery<T,U> OrderBy(Expression<Func<U, object>> expression);
		IQuery<T,U> OrderBy(Expression<Func<U, object>> expression, bool isAscending);
		IQuery<T,U> OrderByDescending(Expression<Func<U, object>> expression);
		IQuery<T,U> ThenBy(Expression<Func<U, object>> expression);
		IQuery<T,U> ThenBy(Expression<Func<U, object>> expression, bool isAscending);
		IQuery<T,U> ThenByDescending(Expression<Func<U, object>> expression);
	}
}
