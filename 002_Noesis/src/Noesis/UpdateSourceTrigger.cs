/*
 * Noesis binding source update triggers, Default 0 through Explicit 3.
 */
namespace Noesis
{
	public enum UpdateSourceTrigger
	{
		Default,
		PropertyChanged,
		LostFocus,
		Explicit
	}
}
