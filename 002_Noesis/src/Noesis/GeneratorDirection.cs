/*
 * Noesis item generation directions, Forward (0) and Backward (1).
 */
namespace Noesis
{
	public enum GeneratorDirection
	{
		Forward,
		Backward
	}
}
