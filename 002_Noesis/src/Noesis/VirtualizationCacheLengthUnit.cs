/*
 * Noesis virtualization cache units Pixel, Item and Page, numbered 0 to 2.
 */
namespace Noesis
{
	public enum VirtualizationCacheLengthUnit
	{
		Pixel,
		Item,
		Page
	}
}
