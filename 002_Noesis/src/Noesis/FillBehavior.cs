/*
 * Noesis animation end behavior: HoldEnd (0) or Stop (1).
 */
namespace Noesis
{
	public enum FillBehavior
	{
		HoldEnd,
		Stop
	}
}
