/*
 * Noesis click modes Hover, Press and Release, numbered 0 to 2.
 */
namespace Noesis
{
	public enum ClickMode
	{
		Hover,
		Press,
		Release
	}
}
