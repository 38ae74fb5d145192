/*
 * Store item codes (100 for all worlds, otherwise 100 + world number) and theme detail kinds.
 */
namespace DominoRun.Data
{
	public enum StoreItemType
	{
		SolutionAllWorlds = 100,
		SolutionWorld1 = 101,
		SolutionWorld2 = 102,
		SolutionWorld3 = 103,
		SolutionWorld4 = 104
	}

	public enum ThemeDetailType
	{
		None,
		Theme,
		Parallax,
		ParallaxLayer,
		Platform,
		Block,
		Music,
		Particles
	}
}
