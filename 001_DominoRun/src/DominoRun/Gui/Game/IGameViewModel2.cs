/*
 * Declares no members, so implementing it adds no obligations.
 */
namespace DominoRun.Gui.Game
{
	public interface IGameViewModel2
	{
	}
}
