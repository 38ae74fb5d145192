/*
 * Noesis grid length units Auto, Pixel and Star, numbered 0 to 2.
 */
namespace Noesis
{
	public enum GridUnitType
	{
		Auto,
		Pixel,
		Star
	}
}
