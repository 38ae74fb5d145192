/*
 * Shows a rate-app popup with its button texts, or closes the current popup.
 */
namespace Taldaza.Unity.GamePlatformAdapter
{
	public interface IPopups
	{
		void ShowRateAppPopup(string title, string message, string url, string rateApp, string remindMeLater, string declined);
		void CloseCurrentPopup();
	}
}
