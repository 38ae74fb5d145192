/*
 * Noesis line join styles Miter, Bevel and Round, numbered 0 to 2.
 */
namespace Noesis
{
	public enum PenLineJoin
	{
		Miter,
		Bevel,
		Round
	}
}
