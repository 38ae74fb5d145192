/*
 * Exposes the selectable levels as an observable LevelContainer collection.
 */
using System.Collections.ObjectModel;


namespace DominoRun.Gui.MainMenu
{
	public interface ILevelSelectionViewModel
	{
		ObservableCollection<LevelContainer> Levels
		{
			get;
		}
	}
}
