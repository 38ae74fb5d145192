using UnityEngine;

namespace Taldaza.Unity
{
	/// <summary>
	/// Opens the game's pages on social networks.
	/// </summary>
	public class SocialHelperBehaviour : SingletonBehaviour<SocialHelperBehaviour>
	{
		public void OpenTwitter(string name)
		{
			Application.OpenURL("https://twitter.com/" + name);
		}

		public void OpenFacebook(string pageID, string name)
		{
			Application.OpenURL("https://www.facebook.com/" + pageID);
		}
	}
}
