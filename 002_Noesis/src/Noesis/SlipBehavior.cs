/*
 * Noesis clock slip behaviors, Grow (0) and Slip (1).
 */
namespace Noesis
{
	public enum SlipBehavior
	{
		Grow,
		Slip
	}
}
