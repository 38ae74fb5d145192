/*
 * Noesis animation handoff modes, SnapshotAndReplace (0) and Compose (1).
 */
namespace Noesis
{
	public enum HandoffBehavior
	{
		SnapshotAndReplace,
		Compose
	}
}
