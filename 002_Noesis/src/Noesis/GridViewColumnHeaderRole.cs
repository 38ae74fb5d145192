/*
 * Noesis grid view header roles Normal, Floating and Padding, numbered 0 to 2.
 */
namespace Noesis
{
	public enum GridViewColumnHeaderRole
	{
		Normal,
		Floating,
		Padding
	}
}
