/*
 * Exposes worlds as an observable WorldContainer collection for selection.
 */
using System.Collections.ObjectModel;


namespace DominoRun.Gui.MainMenu
{
	public interface IWorldSelectionViewModel
	{
		ObservableCollection<WorldContainer> Worlds
		{
			get;
		}
	}
}
