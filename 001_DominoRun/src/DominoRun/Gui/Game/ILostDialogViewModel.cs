/*
 * Holds whether a level solution is available for the lost dialog.
 */
namespace DominoRun.Gui.Game
{
	public interface ILostDialogViewModel
	{
		bool IsLevelSolutionAvailable
		{
			get; set;
		}
	}
}
