/*
 * Holds a settable header and tutorial text for a tutorial dialog.
 */
namespace DominoRun.Gui.Game
{
	public interface ITutorialDialogViewModel
	{
		string Header
		{
			get; set;
		}
		string TutorialText
		{
			get; set;
		}
	}
}
