/*
 * Defines the store initialization states, from not started through pending to success or failure,
 * and a store view contract with entries and a recovery-button flag.
 */
using System.Collections.ObjectModel;


namespace DominoRun.Gui.Store
{
	public enum StoreInitializationState
	{
		NotYetStarted,
		StartedAndPending,
		Succeeded,
		Failed
	}

	public interface IStoreViewModel
	{
		ObservableCollection<StoreItemContainer> StoreEntries
		{
			get;
		}
		bool IsRecoverTransactionsButtonVisible
		{
			get;
		}
	}
}
