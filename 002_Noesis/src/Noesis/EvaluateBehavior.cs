/*
 * Noesis enumeration with two values, Default (0) and Once (1).
 */
namespace Noesis
{
	public enum EvaluateBehavior
	{
		Default = 0,
		Once
	}
}
