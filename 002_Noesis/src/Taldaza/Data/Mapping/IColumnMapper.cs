/*
 * Declares the mapping settings for a column: its length, name, nullability and uniqueness.
 */
namespace Taldaza.Data.Mapping
{
	public interface IColumnMapper
	{
		void Length(int length);
		void Name(string name);
		void NotNullable(bool isNotNullable = true);
		void Unique(bool isUnique = true);
	}
}
