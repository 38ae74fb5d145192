/*
 * Declares no members, so any class can implement it as is.
 */
namespace DominoRun.Gui.Game
{
	public interface IWinDialogViewModel
	{
	}
}
