/*
 * Noesis enumeration choosing between MSAA (0) and PPAA (1) antialiasing.
 */
namespace Noesis
{
	public enum AntialiasingMode
	{
		MSAA,
		PPAA
	}
}
