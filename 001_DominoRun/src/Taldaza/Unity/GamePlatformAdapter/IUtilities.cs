/*
 * Platform utility contract that opens an app rating page at a URL.
 */
namespace Taldaza.Unity.GamePlatformAdapter
{
	public interface IUtilities
	{
		void OpenAppRatingPage(string url);
	}
}
