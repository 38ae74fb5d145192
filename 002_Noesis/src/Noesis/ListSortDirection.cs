/*
 * Noesis sort directions, Ascending (0) and Descending (1).
 */
namespace Noesis
{
	public enum ListSortDirection
	{
		Ascending,
		Descending
	}
}
