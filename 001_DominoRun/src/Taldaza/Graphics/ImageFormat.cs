/*
 * Names two image formats, Png and Jpg.
 */
namespace Taldaza.Graphics
{
	public enum ImageFormat
	{
		Png,
		Jpg
	}
}
