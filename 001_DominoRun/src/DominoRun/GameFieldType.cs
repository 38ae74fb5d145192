/*
 * Names three game field kinds: main menu, game and level editor.
 */
namespace DominoRun
{
	public enum GameFieldType
	{
		MainMenu,
		Game,
		LevelEditor
	}
}
