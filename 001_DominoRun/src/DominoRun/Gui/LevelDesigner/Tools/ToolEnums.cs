/*
 * Enumerations for level designer tool categories and tool types, starting with None.
 */
namespace DominoRun.Gui.LevelDesigner.Tools
{
	public enum ToolCategory
	{
		Standard,
		Block,
		SpecialObject
	}

	public enum ToolType
	{
		None,
		Hand,
		Demolish,
		PlacePlatform,
		PlaceBlock,
		PlaceSpecialObject
	}
}
