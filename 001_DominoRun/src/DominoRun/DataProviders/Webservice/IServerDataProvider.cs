/*
 * Contract for server calls that deliver their results through callback actions instead of return
 * values: world and level listings, login, logout and session checks, user creation and details,
 * level upload, username and password recovery, and activation. Most account calls take a session
 * string, and the Login callback receives a string alongside its LoginResult.
 */
using System;
using System.Collections.Generic;
using DominoRun.Data;
using DominoRun.Data.Webservice;
using Taldaza.Unity.Data;
using LoginResult = DominoRun.Data.LoginResult;


namespace DominoRun.DataProviders.Webservice
{
    public interface IServerDataProvider
    {
		void GetAllWorld(Action<List<WorldData>> action);
        void GetAllLevelByWorldID(Action<List<LevelData>> action, long worldID);
        void GetAllUserLevel(Action<List<LevelData>> action);
		void GetCompleteLevelByID(Action<LevelData> action, long levelID);
		void Login(Action<string, LoginResult> action, string userName, string password);
		void Logout(Action<bool> action, string session);
		void IsSessionValid(Action<bool> action, string session);
		void CreateUser(Action<UserCreationResult> action, string userName, string name, string passwordHash, string email);
		void AddOrUpdateCompleteLevel(Action<AddOrUpdateResult<LevelData>> action, string sessionString, LevelData level);
		void RecoverLostPassword(Action<bool> action, string userName);
		void RecoverLostUsername(Action<bool> action, string email);
		void FetchUserdetails(Action<GameUserData> action, string sessionString);
		void UpdateUserdetails(Action<bool> action, string sessionString, string authorName, string email, string newPassword, string currentPassword);
		void Activate(Action<bool> action, string sessionString, string appToken);
		void ResendActivationKeyEmail(Action<bool> action, string sessionString);
    }
}
