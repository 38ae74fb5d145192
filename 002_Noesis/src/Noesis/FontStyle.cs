/*
 * Noesis font styles Normal, Italic and Oblique, numbered 0 to 2.
 */
namespace Noesis
{
	public enum FontStyle
	{
		Normal,
		Italic,
		Oblique
	}
}
