/*
 * Noesis ways to combine two geometries: Union, Intersect, Xor, Exclude, numbered 0 to 3.
 */
namespace Noesis
{
	public enum GeometryCombineMode
	{
		Union,
		Intersect,
		Xor,
		Exclude
	}
}
