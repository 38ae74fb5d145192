/*
 * Noesis routed event strategies Bubbling, Tunneling and Direct, numbered 0 to 2.
 */
namespace Noesis
{
	public enum RoutingStrategy
	{
		Bubbling,
		Tunneling,
		Direct
	}
}
