/*
 * A property bag describing one database table column; it is the element type of the list
 * SchemaTool.GetTableColumns returns.
 */
namespace Taldaza.Data.Schema
{
	public class TableColumnInfo
	{
		public TableColumnInfo()
		{			
		}

		public string Name {get; set;}
		public string Type {get; set;}
		public bool IsPrimaryKey { get; set; }
		public bool IsUnique { get; set; }
		public bool IsNotNull { get; set; }
		public int Length {get; set;}
		public int Scale {get; set;}
	}
}
