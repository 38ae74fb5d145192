/*
 * Exposes debug info entries as an observable collection for display.
 */
using System.Collections.ObjectModel;
using Taldaza.Unity.Services.DebugInfo;


namespace Taldaza.Unity.Gui.Noesis.Controls
{
	public interface IDebugInfoViewModel
	{
		ObservableCollection<DebugInfoEntry> DebugInfoEntries
		{
			get;
		}
	}
}
