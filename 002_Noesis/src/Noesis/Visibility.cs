/*
 * Noesis visibility states Collapsed, Hidden and Visible, numbered 0 to 2.
 */
namespace Noesis
{
	public enum Visibility
	{
		Collapsed,
		Hidden,
		Visible
	}
}
