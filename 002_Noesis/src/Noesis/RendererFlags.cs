/*
 * Noesis [Flags] renderer options, one bit each from Wireframe 0x1 to ClearColor 0x20.
 */
namespace Noesis
{
	[System.Flags]
	public enum RendererFlags
	{
		None = 0,
		Wireframe = 0x1,
		ColorBatches = 0x2,
		ShowOverdraw = 0x4,
		FlipY = 0x8,
		DisableStencil = 0x10,
		ClearColor = 0x20
	}
}
