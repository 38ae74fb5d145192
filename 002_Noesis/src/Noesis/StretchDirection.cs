/*
 * Noesis stretch directions UpOnly, DownOnly and Both, numbered 0 to 2.
 */
namespace Noesis
{
	public enum StretchDirection
	{
		UpOnly,
		DownOnly,
		Both
	}
}
