/*
 * Noesis keyboard navigation modes, Continue 0 through Local 5 in declared order.
 */
namespace Noesis
{
	public enum KeyboardNavigationMode
	{
		Continue,
		Once,
		Cycle,
		None,
		Contained,
		Local
	}
}
