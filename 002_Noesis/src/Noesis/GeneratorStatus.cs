/*
 * Noesis item container generator states, NotStarted 0 through Error 3.
 */
namespace Noesis
{
	public enum GeneratorStatus
	{
		NotStarted,
		GeneratingContainers,
		ContainersGenerated,
		Error
	}
}
