/*
 * Exposes the level designer's levels as an observable UserLevelContainer collection.
 */
using System.Collections.ObjectModel;


namespace DominoRun.Gui.LevelDesigner
{
	public interface ILevelDesignerLevelListViewModel
	{
		ObservableCollection<UserLevelContainer> Levels
		{
			get;
		}
	}
}
