/*
 * Noesis list selection modes Single, Multiple and Extended, numbered 0 to 2.
 */
namespace Noesis
{
	public enum SelectionMode
	{
		Single,
		Multiple,
		Extended
	}
}
