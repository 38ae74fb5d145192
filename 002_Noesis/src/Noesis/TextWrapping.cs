/*
 * Noesis text wrapping modes NoWrap, Wrap and WrapWithOverflow, numbered 0 to 2.
 */
namespace Noesis
{
	public enum TextWrapping
	{
		NoWrap,
		Wrap,
		WrapWithOverflow
	}
}
