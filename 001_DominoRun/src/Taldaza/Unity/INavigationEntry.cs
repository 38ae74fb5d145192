/*
 * Contract for a navigation target: a key, hooks before and after navigating to or from it, a bool
 * check on whether it can be navigated to, and a per-frame update.
 */
namespace Taldaza.Unity
{
	public interface INavigationEntry
	{
		string Key
		{
			get;
		}

		void OnNavigatingTo(NavigationContext navigationContext);
		void OnNavigatedTo(NavigationContext navigationContext);
		void OnNavigatingFrom(NavigationContext navigationContext);
		void OnNavigatedFrom(NavigationContext navigationContext);
		bool OnCanNavigateTo(NavigationContext navigationContext);
		void OnUpdate(float deltaTime);
	}
}
