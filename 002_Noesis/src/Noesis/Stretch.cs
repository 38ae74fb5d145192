/*
 * Noesis content stretch modes None, Fill, Uniform and UniformToFill, numbered 0 to 3.
 */
namespace Noesis
{
	public enum Stretch
	{
		None,
		Fill,
		Uniform,
		UniformToFill
	}
}
