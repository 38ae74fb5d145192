/*
 * Noesis gradient spread methods Pad, Reflect and Repeat, numbered 0 to 2.
 */
namespace Noesis
{
	public enum GradientSpreadMethod
	{
		Pad,
		Reflect,
		Repeat
	}
}
