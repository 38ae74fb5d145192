using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Taldaza.Data.Mapping
{
	/// <summary>
	/// Base of the mapping classes: in its constructor a subclass maps the properties of T to
	/// columns (Auto for all public read/write properties, or Column one by one), names the table
	/// (T's name by default) and sets the primary key with the value that marks an unsaved entity.
	/// </summary>
	public abstract class TableMapping<T> : ITableMapping
	{
		protected TableMapping()
		{
			TableName = typeof(T).Name;
			Columns = new List<Column>();
		}

		public Type Type
		{
			get { return typeof(T); }
		}

		public string TableName { get; private set; }
		public List<Column> Columns { get; private set; }
		public Column PrimaryKey { get; private set; }

		protected void Auto()
		{
			foreach (PropertyInfo property in ReflectionHelper.GetPublicProperties(typeof(T)).Where(p => p.CanRead && p.CanWrite))
			{
				GetColumn(property);
			}
		}

		protected void Name(string tableName)
		{
			TableName = tableName;
		}

		/// <summary>
		/// The unsaved value has the key's type, so 0 for a long key is stored as 0L.
		/// </summary>
		protected void SetPrimaryKey<TKey>(Expression<Func<T, TKey>> expression, TKey unsavedValue)
		{
			PrimaryKey = GetColumn(ReflectionHelper.GetPropertyInfo(expression));
			PrimaryKey.IsPrimaryKey = true;
			PrimaryKey.UnsavedValue = unsavedValue;
		}

		protected void Column<TProperty>(Expression<Func<T, TProperty>> expression, Action<IColumnMapper> map)
		{
			map(new ColumnMapper(GetColumn(ReflectionHelper.GetPropertyInfo(expression))));
		}

		private Column GetColumn(PropertyInfo property)
		{
			Column column = Columns.FirstOrDefault(c => c.Property.Name == property.Name);

			if (column == null)
			{
				column = new Column(property);
				Columns.Add(column);
			}

			return column;
		}
	}
}
