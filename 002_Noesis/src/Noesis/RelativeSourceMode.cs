/*
 * Noesis relative binding source modes, PreviousData 0 through FindAncestor 3.
 */
namespace Noesis
{
	public enum RelativeSourceMode
	{
		PreviousData,
		TemplatedParent,
		Self,
		FindAncestor
	}
}
