/*
 * Noesis line end caps Flat, Square, Round and Triangle, numbered 0 to 3.
 */
namespace Noesis
{
	public enum PenLineCap
	{
		Flat,
		Square,
		Round,
		Triangle
	}
}
