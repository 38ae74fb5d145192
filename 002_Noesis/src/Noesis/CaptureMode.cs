/*
 * Noesis capture modes None, Element and SubTree, numbered 0 to 2.
 */
namespace Noesis
{
	public enum CaptureMode
	{
		None,
		Element,
		SubTree
	}
}
