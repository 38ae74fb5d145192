/*
 * Noesis scroll bar visibility Disabled, Auto, Hidden and Visible, numbered 0 to 3.
 */
namespace Noesis
{
	public enum ScrollBarVisibility
	{
		Disabled,
		Auto,
		Hidden,
		Visible
	}
}
