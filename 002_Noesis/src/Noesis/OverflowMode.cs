/*
 * Noesis overflow modes AsNeeded, Always and Never, numbered 0 to 2.
 */
namespace Noesis
{
	public enum OverflowMode
	{
		AsNeeded,
		Always,
		Never
	}
}
