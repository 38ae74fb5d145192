/*
 * Noesis tessellation modes Once, Always and Threshold, numbered 0 to 2.
 */
namespace Noesis
{
	public enum TessellationMode
	{
		Once,
		Always,
		Threshold
	}
}
