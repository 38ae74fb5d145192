/*
 * Noesis tessellation quality levels Low, Medium and High, numbered 0 to 2.
 */
namespace Noesis
{
	public enum TessellationQuality
	{
		Low,
		Medium,
		High
	}
}
