/*
 * Exposes a gallery's levels as an observable UserLevelContainer collection.
 */
using System.Collections.ObjectModel;


namespace DominoRun.Gui.DownloadedLevelGallery
{
	public interface IDownloadedLevelGalleryViewModel
	{
		ObservableCollection<UserLevelContainer> Levels
		{
			get;
		}
	}
}
