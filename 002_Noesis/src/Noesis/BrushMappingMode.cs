/*
 * Noesis enumeration: Absolute (0) or RelativeToBoundingBox (1) brush coordinate mapping.
 */
namespace Noesis
{
	public enum BrushMappingMode
	{
		Absolute,
		RelativeToBoundingBox
	}
}
