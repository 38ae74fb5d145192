/*
 * Noesis [Flags] manipulation modes; Translate 0xC is TranslateX | TranslateY, All 0xF sets every
 * bit.
 */
namespace Noesis
{
	[System.Flags]
	public enum ManipulationModes
	{
		None = 0,
		Rotate = 0x1,
		Scale = 0x2,
		TranslateX = 0x4,
		TranslateY = 0x8,
		Translate = 0xC,
		All = 0xF
	}
}
