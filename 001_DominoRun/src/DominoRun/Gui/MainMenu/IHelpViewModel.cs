/*
 * Exposes three observable help collections: general entries, block entries and other entries,
 * where the last two share BaseObjectHelpContainer.
 */
using System.Collections.ObjectModel;


namespace DominoRun.Gui.MainMenu
{
	public interface IHelpViewModel
	{
		ObservableCollection<GeneralHelpContainer> GeneralHelpEntries
		{
			get;
		}
		ObservableCollection<BaseObjectHelpContainer> BlockHelpEntries
		{
			get;
		}
		ObservableCollection<BaseObjectHelpContainer> OtherHelpEntries
		{
			get;
		}
	}
}
