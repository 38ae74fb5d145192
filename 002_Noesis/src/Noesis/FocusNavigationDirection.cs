/*
 * Noesis focus movement directions, Next 0 through Down 7 in declared order.
 */
namespace Noesis
{
	public enum FocusNavigationDirection
	{
		Next,
		Previous,
		First,
		Last,
		Left,
		Right,
		Up,
		Down
	}
}
