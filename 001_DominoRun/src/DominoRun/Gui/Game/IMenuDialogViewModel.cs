/*
 * Declares no members; an implementing class needs to provide nothing.
 */
namespace DominoRun.Gui.Game
{
	public interface IMenuDialogViewModel
	{
	}
}
