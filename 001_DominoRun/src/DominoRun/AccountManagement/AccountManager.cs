/*
 * Keeps one shared AccountData and relays fetch-user-details and auto-login requests to the
 * subscribers of the matching events. When nothing is subscribed, a request does nothing.
 */
using System;
using DominoRun.Storages;
using Taldaza.Unity;
using Taldaza.Unity.Storage;

namespace DominoRun.AccountManagement
{
	public class AccountManager : DispatcherBehaviour<AccountManager>
	{
		private AccountData _accountData = new AccountData();
		public AccountData AccountData { get { return _accountData; } }

		public event Action PerformFetchUserdetailsRequested;

		public void PerformFetchUserdetails()
		{
			if (PerformFetchUserdetailsRequested != null)
			{
				PerformFetchUserdetailsRequested();
			}
		}

		public event Action<string, string> AutoLoginRequested;

		public void RequestAutoLogin(string username, string password)
		{
			if (AutoLoginRequested != null)
			{
				AutoLoginRequested(username, password);
			}
		}

		public void Awake()
		{
			// Seeds the session string from the one last saved in the stored GameData.
			_accountData.SessionString = UnityStorageSingleton<GameData>.Instance.LastSessionString;
		}
	}
}
