/*
 * Noesis text casing options Normal, Lower and Upper, numbered 0 to 2.
 */
namespace Noesis
{
	public enum CharacterCasing
	{
		Normal,
		Lower,
		Upper
	}
}
