/*
 * Noesis enumeration of vertical positions Top, Center and Bottom, numbered 0 to 2.
 */
namespace Noesis
{
	public enum AlignmentY
	{
		Top,
		Center,
		Bottom
	}
}
