/*
 * Noesis binding directions; Default is 0, then TwoWay 1 through OneWayToSource 4.
 */
namespace Noesis
{
	public enum BindingMode
	{
		Default = 0,
		TwoWay,
		OneWay,
		OneTime,
		OneWayToSource
	}
}
