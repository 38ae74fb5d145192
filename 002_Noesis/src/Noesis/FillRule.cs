/*
 * Noesis geometry fill rules, EvenOdd (0) and Nonzero (1).
 */
namespace Noesis
{
	public enum FillRule
	{
		EvenOdd,
		Nonzero
	}
}
