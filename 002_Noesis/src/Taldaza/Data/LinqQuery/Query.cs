/*
 * Builds a query fluently: Where, the OrderBy variants, Skip and Take each add to the builder's
 * fragments and return the same object, so calls chain. No SQL runs until RowCount, ToList or
 * SingleOrDefault asks the builder for SQL and runs it through the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Taldaza.Data.Mapping;

namespace Taldaza.Data.LinqQuery
{
	/// <summary>
	/// A query on the table of T, turned into SQL and run on the session's connection when its
	/// result is asked for. Each row becomes a new T with its mapped properties set.
	/// </summary>
	public class Query<T, U> : IQuery<T, U>
	{
		private readonly Session _session;

		public Query(Session session)
		{
			_session = session;
			// The builder's fragments exist only after AddSelectQuery has been called, and this
			// constructor does not call it, so that must happen before Where, OrderBy, Skip or
			// Take.
			LinqToSqlBuilder = new LinqToSqlBuilder(session.Configuration.Dialect);
		}

		public LinqToSqlBuilder LinqToSqlBuilder { get; private set; }

		public IQuery<T, U> Where(Expression<Func<T, bool>> expression)
		{
			LinqToSqlBuilder.Where.AddExpression(expression);
			return this;
		}

		public IQuery<T, U> Where(Expression<Func<bool>> expression)
		{
			LinqToSqlBuilder.Where.AddExpression(expression);
			return this;
		}

		public IQuery<T, U> OrderBy(Expression<Func<U, object>> expression)
		{
			return OrderBy(expression, true);
		}

		public IQuery<T, U> OrderBy(Expression<Func<U, object>> expression, bool isAscending)
		{
			LinqToSqlBuilder.OrderBy.Add(expression, isAscending);
			return this;
		}

		public IQuery<T, U> OrderByDescending(Expression<Func<U, object>> expression)
		{
			return OrderBy(expression, false);
		}

		public IQuery<T, U> ThenBy(Expression<Func<U, object>> expression)
		{
			return OrderBy(expression, true);
		}

		public IQuery<T, U> ThenBy(Expression<Func<U, object>> expression, bool isAscending)
		{
			return OrderBy(expression, isAscending);
		}

		public IQuery<T, U> ThenByDescending(Expression<Func<U, object>> expression)
		{
			return OrderBy(expression, false);
		}

		/// <summary>
		/// Returns the narrower IQuery&lt;T&gt;, so ordering can no longer be chained after Skip or
		/// Take.
		/// </summary>
		public IQuery<T> Skip(int offset)
		{
			LinqToSqlBuilder.Limit.SetOffset(offset);
			return this;
		}

		public IQuery<T> Take(int maxResults)
		{
			LinqToSqlBuilder.Limit.SetMaxResults(maxResults);
			return this;
		}

		/// <summary>
		/// Counts with the WHERE clause only, ignoring Skip and Take.
		/// </summary>
		public int RowCount()
		{
			return Convert.ToInt32(_session.ExecuteScalar(LinqToSqlBuilder.ToCountSql()));
		}

		public T SingleOrDefault()
		{
			// Reads all rows first. Two or more rows make SingleOrDefault throw, and no rows gives
			// the default.
			return ToList().SingleOrDefault();
		}

		public IList<T> ToList()
		{
			var result = new List<T>();
			List<Column> columns = LinqToSqlBuilder.TableMapping.Columns;

			using (IDataReader reader = _session.ExecuteReader(LinqToSqlBuilder.ToSql()))
			{
				while (reader.Read())
				{
					// The true flag lets T have a non-public parameterless constructor.
					var entity = (T)Activator.CreateInstance(typeof(T), true);

					for (int i = 0; i < reader.FieldCount; i++)
					{
						// Result columns are matched to mapped columns by name; a column with no
						// mapping makes First throw InvalidOperationException.
						Column column = columns.First(c => c.Name == reader.GetName(i));
						column.SetValue(entity, ReadValue(reader, i, column.PropertyType));
					}

					result.Add(entity);
				}
			}

			return result;
		}

		/// <summary>
		/// 64-bit integers (long, DateTime ticks) and doubles are read at full width.
		/// </summary>
		private static object ReadValue(IDataReader reader, int i, Type type)
		{
			if (reader.IsDBNull(i)) return null;
			// DateTime is read as a 64-bit tick count, which Column.SetValue turns back into a
			// DateTime.
			if (type == typeof(long) || type == typeof(long?) || type == typeof(DateTime) || type == typeof(DateTime?)) return reader.GetInt64(i);
			if (type == typeof(double) || type == typeof(double?)) return reader.GetDouble(i);
			return reader.GetValue(i);
		}
	}
}
