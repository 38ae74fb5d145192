/*
 * Noesis property access kinds, ReadWrite (0) and ReadOnly (1).
 */
namespace Noesis
{
	public enum PropertyAccess
	{
		ReadWrite,
		ReadOnly
	}
}
