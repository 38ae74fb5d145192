/*
 * Noesis gradient color interpolation in scRGB (0) or sRGB (1) space.
 */
namespace Noesis
{
	public enum ColorInterpolationMode
	{
		ScRgbLinearInterpolation,
		SRgbLinearInterpolation
	}
}
