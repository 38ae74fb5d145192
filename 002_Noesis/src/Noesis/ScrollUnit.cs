/*
 * Noesis scroll units, Pixel (0) or Item (1).
 */
namespace Noesis
{
	public enum ScrollUnit
	{
		Pixel,
		Item
	}
}
