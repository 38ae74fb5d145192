/*
 * Exposes server levels as an observable ServerLevelContainer collection for selection.
 */
using System.Collections.ObjectModel;


namespace DominoRun.Gui.MainMenu
{
	public interface IServerLevelSelectionViewModel
	{
		ObservableCollection<ServerLevelContainer> Levels
		{
			get;
		}
	}
}
