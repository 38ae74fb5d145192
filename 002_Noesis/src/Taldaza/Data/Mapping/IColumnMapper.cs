namespace Taldaza.Data.Mapping
{
	public interface IColumnMapper
	{
		void Length(int length);
		void Name(string name);
		void NotNullable(bool isNotNullable);
		void Unique(bool isUnique);
	}
}
