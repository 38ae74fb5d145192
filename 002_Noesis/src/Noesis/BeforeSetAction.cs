/*
 * Noesis enumeration where Delete and Default both equal 0 and Maintain equals 1.
 */
namespace Noesis
{
	public enum BeforeSetAction
	{
		Delete,
		Default = 0,
		Maintain
	}
}
