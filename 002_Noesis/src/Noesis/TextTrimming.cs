/*
 * Noesis text trimming None, CharacterEllipsis and WordEllipsis, numbered 0 to 2.
 */
namespace Noesis
{
	public enum TextTrimming
	{
		None,
		CharacterEllipsis,
		WordEllipsis
	}
}
