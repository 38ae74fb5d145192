/*
 * Lists kinds of store properties; None, being first, is the default.
 */
namespace DominoRun.Data.Embedded
{
	public enum StorePropertiesType
	{
		None,
		LevelSolutionWorldOwnership
	}
}
