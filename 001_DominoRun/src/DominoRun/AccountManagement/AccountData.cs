/*
 * Holds the player's session string, identity fields, account state and last login message as
 * plain settable values.
 */
using DominoRun.Data;

namespace DominoRun.AccountManagement
{
	public class AccountData
	{
		public string SessionString { get; set; }
		public string Username { get; set; }
		public string AuthorName { get; set; }
		public string Email { get; set; }
		public AccountState UserState {get; set;}
		public string LoginMessage { get; set; }
	}
}
