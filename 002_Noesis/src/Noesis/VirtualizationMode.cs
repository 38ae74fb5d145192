/*
 * Noesis virtualization modes, Standard (0) and Recycling (1).
 */
namespace Noesis
{
	public enum VirtualizationMode
	{
		Standard,
		Recycling
	}
}
