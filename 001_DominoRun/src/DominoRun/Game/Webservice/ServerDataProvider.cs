/*
 * Client for the game's REST service, covering worlds, levels, login, account creation and user
 * details. Every call follows one pattern. For a Post, the fields go into a JsonObject, which is
 * serialized to a string and sent to a path on the base RestWebserviceClient. For a Get, the
 * values go into the query string instead. The caller's action is passed on together with the type
 * the reply should be read as, and these methods return nothing themselves.
 */
using System;
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Webservice;
using DominoRun.DataProviders.Webservice;
using GameUserData = DominoRun.Data.Webservice.GameUserData;
using LevelData = DominoRun.Data.Webservice.LevelData;
using LoginResult = DominoRun.Data.LoginResult;
using Taldaza.Json;
using Taldaza.Unity.Data;
using Taldaza.Unity.Webservice;
using UnityEngine;

namespace DominoRun.Game.Webservice
{
	public class ServerDataProvider : RestWebserviceClient, IServerDataProvider {
		// The address given in DOMINORUN_SERVER_ADDRESS comes first.
		public ServerDataProvider () : base(Environment.GetEnvironmentVariable("DOMINORUN_SERVER_ADDRESS") ?? "https://api.example") {
			// Logs the address the base client was built with, taken from the environment variable
			// or the fallback.
			Debug.Log ("Address: " + Address);
		}
		public void GetAllWorld(Action<List<WorldData>> action)
		{
			Debug.Log ("GetAllWorld");
			this.Get ("/AllWorlds", action, typeof(List<WorldData>));
		}

		public void GetAllLevelByWorldID(Action<List<LevelData>> action, long worldID)
		{
			// worldID is appended as a query parameter, and the reply is read as a list of
			// LevelData.
			this.Get("/AllLevel?worldID=" + worldID, action, typeof(List<LevelData>));
		}

		public void GetAllUserLevel(Action<List<LevelData>> action)
		{
			this.Get("/AllUserLevel", action, typeof(List<LevelData>));
		}		

		public void GetAllLevelByUser(Action<List<LevelData>> action, string sessionString)
		{
		}

		/// <summary>
		/// The level is serialized on its own and added as a nested value, so the body carries both
		/// sessionString and the whole level. The reply is read as
		/// AddOrUpdateResult&lt;LevelData&gt;.
		/// </summary>
		public void AddOrUpdateCompleteLevel(Action<AddOrUpdateResult<LevelData>> action, string sessionString, LevelData level)
		{
			var jo = new JsonObject();
			jo.Add ("sessionString", sessionString);
			jo.Add ("level", JsonManager.Serialize(level));

			var json = JsonManager.SerializeToString(jo);
			this.Post("/AddOrUpdateCompleteLevel", json, action, typeof(AddOrUpdateResult<LevelData>));
		}

		public void GetCompleteLevelByID(Action<LevelData> action, long id)
		{
			this.Get("/CompleteLevel?id=" + id, action, typeof(LevelData));
		}

		/// <summary>
		/// Sends the whole serialized level along with the session string, not just the level's ID.
		/// The reply is read as a bool.
		/// </summary>
		public void DeleteCompleteLevel(Action<bool> action, string sessionString, LevelData level)
		{
			var jo = new JsonObject();
			jo.Add ("sessionString", sessionString);
			jo.Add ("level", JsonManager.Serialize(level));

			var json = JsonManager.SerializeToString(jo);
			this.Post("/DeleteCompleteLevel", json, action, typeof(bool));			
		}
			
		#region Account methods

		/// <summary>
		/// The username and password go in the POST body. The reply is read as the Webservice
		/// LoginResult, whose SessionString and LoginResultCode match the callback's two arguments.
		/// </summary>
		public void Login(Action<string, LoginResult> action, string username, string password)
		{
			var jo = new JsonObject();
			jo.Add("username", username);
			jo.Add("password", password);
			var json = JsonManager.SerializeToString(jo);
			this.Post("/Login", json, action, typeof(DominoRun.Data.Webservice.LoginResult));
		}

		public void Logout(Action<bool> action, string sessionString)
		{
			var jo = new JsonObject();
			jo.Add("sessionString", sessionString);
			var json = JsonManager.SerializeToString(jo);

			this.Post("/Logout", json, action, typeof(bool));
		}

		/// <summary>
		/// Posts the session string and passes the bool reply about its validity to action.
		/// </summary>
		public void IsSessionValid(Action<bool> action, string sessionString)
		{
			var jo = new JsonObject();
			jo.Add("sessionString", sessionString);
			var json = JsonManager.SerializeToString(jo);

			this.Post("/IsSessionValid", json, action, typeof(bool));
		}

		/// <summary>
		/// Sends the session string and an appToken in one body; the reply is a bool.
		/// </summary>
		public void Activate(Action<bool> action, string sessionString, string appToken)
		{
			var jo = new JsonObject();
			jo.Add("sessionString", sessionString);
			jo.Add("appToken", appToken);
			var json = JsonManager.SerializeToString(jo);

			this.Post("/Activate", json, action, typeof(bool));
		}

		/// <summary>
		/// All four account fields go in one body, and the reply is read as a UserCreationResult.
		/// </summary>
		public void CreateUser(Action<UserCreationResult> action, string username, string name, string password, string email)
		{
			var jo = new JsonObject();
			jo.Add("username", username);
			jo.Add("name", name);
			jo.Add("password", password);
			jo.Add("email", email);
			var json = JsonManager.SerializeToString(jo);

			this.Post("/CreateUser", json, action, typeof(UserCreationResult));
		}

		/// <summary>
		/// Recovery here starts from a username, and RecoverLostUsername starts from an email.
		/// Neither call sends a session string.
		/// </summary>
		public void RecoverLostPassword(Action<bool> action, string username)
		{
			var jo = new JsonObject();
			jo.Add("username", username);
			var json = JsonManager.SerializeToString(jo);

			this.Post("/RecoverLostPassword", json, action, typeof(bool));
		}

		public void RecoverLostUsername(Action<bool> action, string email)
		{
			var jo = new JsonObject();
			jo.Add("email", email);
			var json = JsonManager.SerializeToString(jo);

			this.Post("/RecoverLostUsername", json, action, typeof(bool));
		}

		public void ResendActivationKeyEmail(Action<bool> action, string sessionString)
		{
			var jo = new JsonObject();
			jo.Add("sessionString", sessionString);
			var json = JsonManager.SerializeToString(jo);

			this.Post("/ResendActivationKeyEmail", json, action, typeof(bool));
		}

		public void FetchUserdetails(Action<GameUserData> action, string sessionString)
		{
			var jo = new JsonObject();
			jo.Add("sessionString", sessionString);
			var json = JsonManager.SerializeToString(jo);
			// Unlike the other account calls this one is a GET, so sessionString is passed as a
			// query parameter.
			this.Get("/FetchUserdetails?sessionString=" + sessionString, action, typeof(GameUserData));
		}

		/// <summary>
		/// Sends the current and new passwords together with the author name and email in a single
		/// body. The bool reply is the only outcome the callback sees.
		/// </summary>
		public void UpdateUserdetails(Action<bool> action, string sessionString, string authorName, string email, string newPassword, string currentPassword)
		{
			var jo = new JsonObject();
			jo.Add("sessionString", sessionString);
			jo.Add("authorName", authorName);
			jo.Add("email", email);
			jo.Add("newPassword", newPassword);
			jo.Add("currentPassword", currentPassword);
			var json = JsonManager.SerializeToString(jo);

			this.Post("/UpdateUserdetails", json, action, typeof(bool));
		}

		#endregion
		#region Util functions

		public void UpdateEmail(Action<bool> action, string sessionString, string email)
		{
			var jo = new JsonObject();
			jo.Add("sessionString", sessionString);
			jo.Add("userID", 0L);
			jo.Add("email", email);
			var json = JsonManager.SerializeToString(jo);

			this.Post("/UpdateEmail", json, action, typeof(bool));
		}

		/// <summary>
		/// Sends both the old and the new password with the session string; the reply is a bool.
		/// </summary>
		public void UpdatePassword(Action<bool> action, string sessionString, string oldPassword, string newPassword)
		{		
			var jo = new JsonObject();
			jo.Add("sessionString", sessionString);
			jo.Add("oldPassword", oldPassword);
			jo.Add("newPassword", newPassword);
			var json = JsonManager.SerializeToString(jo);

			this.Post("/UpdatePassword", json, action, typeof(bool));
		}

		#endregion
	}
}
