namespace Taldaza.Data
{
	/// <summary>
	/// Basic Record Interface: the columns of the current row
	/// </summary>
	public interface IDataRecord
	{
		int FieldCount { get; }
		object this[int i] { get; }
		object this[string name] { get; }
		string GetName(int i);
		bool IsDBNull(int i);
		object GetValue(int i);
		double GetDouble(int i);
		long GetInt64(int i);
		string GetString(int i);
	}
}
