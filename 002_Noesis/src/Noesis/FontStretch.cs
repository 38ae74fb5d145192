/*
 * Noesis font widths from UltraCondensed (0) to UltraExpanded (8) in ascending order.
 */
namespace Noesis
{
	public enum FontStretch
	{
		UltraCondensed,
		ExtraCondensed,
		Condensed,
		SemiCondensed,
		Medium,
		SemiExpanded,
		Expanded,
		ExtraExpanded,
		UltraExpanded
	}
}
