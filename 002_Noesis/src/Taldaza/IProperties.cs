/*
 * Contract to parse property text into an object and write it back as text.
 */
namespace Taldaza
{
	public interface IProperties
	{
		void Parse(string text);
		string ToPropertiesString();
	}
}
