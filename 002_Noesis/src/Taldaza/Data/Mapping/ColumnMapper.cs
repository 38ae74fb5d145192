namespace Taldaza.Data.Mapping
{
	/// <summary>
	/// Sets the details of one column from a table mapping.
	/// </summary>
	public class ColumnMapper : IColumnMapper
	{
		private readonly Column _column;

		public ColumnMapper(Column column)
		{
			_column = column;
		}

		public void Length(int length)
		{
			_column.Length = length;
		}

		public void Name(string name)
		{
			_column.Name = name;
		}

		public void NotNullable(bool isNotNullable = true)
		{
			_column.IsNotNullable = isNotNullable;
		}

		public void Unique(bool isUnique = true)
		{
			_column.IsUnique = isUnique;
		}
	}
}
