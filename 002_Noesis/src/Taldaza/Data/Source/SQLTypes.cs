/*
 * An empty class with no members, visible only inside its assembly.
 */
namespace Taldaza.Data.Source
{
	class SQLTypes
	{
	}
}
