/*
 * Stands in for the game's web service, the server that ServerDataProvider talks to. A plain
 * HttpListener on 127.0.0.1 (port from the command line) answers every route the client calls
 * with the JSON shapes it reads. Users, sessions and levels are kept in memory; the mails the
 * service would send (activation key, recovered password or user name) are printed to the console.
 * Numbers it answers with are the game's enum values: AccountState, LoginResult, UserCreationResult
 * and WorldType (DominoRun.Data).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class User
	{
		public long ID;
		public string Username, Name, Email, Password, ActivationKey;
		public int State;
		public DateTime Registered;
	}

	public static class Program
	{
		// AccountState
		const int Active = 1, WaitingForActivation = 2;
		// LoginResult
		const int Successful = 0, SuccessfulActivationRequired = 1, FailedInvalidState = 2, FailedWrongCredentials = 3;
		// UserCreationResult
		const int NotCreated = 0, Created = 1, UsernameInUse = 2, EmailInUse = 3, NameInUse = 5;
		// The one server world that holds the users' levels (WorldType.DownloadedUserContent).
		const long UserLevelWorldID = 1;

		static readonly List<User> Users = new List<User>();
		static readonly Dictionary<string, User> Sessions = new Dictionary<string, User>();
		static readonly SortedDictionary<long, JsonObject> Levels = new SortedDictionary<long, JsonObject>();
		static long _nextUserID = 1, _nextLevelID = 1;

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + port);

			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string answer;
				try
				{
					JsonObject body = null;
					if (context.Request.HttpMethod == "POST")
					{
						using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
						{
							body = JsonNode.Parse(reader.ReadToEnd()) as JsonObject;
						}
					}
					answer = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString, body ?? new JsonObject());
					context.Response.StatusCode = answer == null ? 404 : 200;
				}
				catch (Exception e)
				{
					Console.WriteLine("Bad request " + context.Request.Url + ": " + e.Message);
					context.Response.StatusCode = 400;
					answer = null;
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
				context.Response.ContentType = "application/json; charset=utf-8";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		static string Answer(string path, System.Collections.Specialized.NameValueCollection query, JsonObject body)
		{
			User user = SessionUser(query["sessionString"] ?? Text(body, "sessionString"));
			switch (path)
			{
				case "/AllWorlds":
					return new JsonArray(new JsonObject { ["ID"] = UserLevelWorldID, ["ThemeID"] = 1, ["Name"] = "User levels", ["WorldType"] = 999, ["OrderID"] = 1 }).ToJsonString();
				case "/AllLevel":
					long worldID = long.Parse(query["worldID"]);
					return new JsonArray(Levels.Values.Where(l => (long)l["WorldID"] == worldID).Select(Summary).ToArray()).ToJsonString();
				case "/AllUserLevel":
					return new JsonArray(Levels.Values.Where(l => (long)l["WorldID"] == UserLevelWorldID).Select(Summary).ToArray()).ToJsonString();
				case "/CompleteLevel":
					JsonObject level;
					return Levels.TryGetValue(long.Parse(query["id"]), out level) ? level.ToJsonString() : "null";
				case "/AddOrUpdateCompleteLevel":
					level = AddOrUpdateLevel(user, body["level"] as JsonObject);
					return new JsonObject { ["Result"] = level != null, ["Entity"] = level == null ? null : level.DeepClone() }.ToJsonString();
				case "/DeleteCompleteLevel":
					long id = (long)body["level"]["ID"];
					return Bool(user != null && Levels.ContainsKey(id) && (long)Levels[id]["AuthorUserID"] == user.ID && Levels.Remove(id));
				case "/Login":
					return Login(Text(body, "username"), Text(body, "password"));
				case "/Logout":
					return Bool(user != null && Sessions.Remove(Text(body, "sessionString")));
				case "/IsSessionValid":
					return Bool(user != null);
				case "/CreateUser":
					return CreateUser(Text(body, "username"), Text(body, "name"), Text(body, "password"), Text(body, "email")).ToString();
				case "/Activate":
					if (user == null || user.State != WaitingForActivation || user.ActivationKey != (Text(body, "appToken") ?? "").Trim())
						return Bool(false);
					user.State = Active;
					user.ActivationKey = null;
					return Bool(true);
				case "/ResendActivationKeyEmail":
					if (user == null || user.State != WaitingForActivation)
						return Bool(false);
					SendActivationKey(user);
					return Bool(true);
				case "/RecoverLostPassword":
					user = Users.FirstOrDefault(u => Same(u.Username, Text(body, "username")));
					if (user == null)
						return Bool(false);
					user.Password = "Pw" + Key(3).ToLowerInvariant() + "7";
					Mail(user, "your new password is " + user.Password);
					return Bool(true);
				case "/RecoverLostUsername":
					user = Users.FirstOrDefault(u => Same(u.Email, Text(body, "email")));
					if (user == null)
						return Bool(false);
					Mail(user, "your user name is " + user.Username);
					return Bool(true);
				case "/FetchUserdetails":
					if (user == null)
						return "null";
					return new JsonObject { ["Username"] = user.Username, ["Name"] = user.Name, ["Email"] = user.Email, ["State"] = user.State,
						["RegistrationTimestamp"] = user.Registered.ToString("s"), ["PublishedLevels"] = Levels.Values.Count(l => (long)l["AuthorUserID"] == user.ID) }.ToJsonString();
				case "/UpdateUserdetails":
					if (user == null || user.Password != Text(body, "currentPassword"))
						return Bool(false);
					return Bool(Update(user, Text(body, "authorName"), Text(body, "email"), Text(body, "newPassword")));
				case "/UpdateEmail":
					return Bool(user != null && Update(user, null, Text(body, "email"), null));
				case "/UpdatePassword":
					return Bool(user != null && user.Password == Text(body, "oldPassword") && Update(user, null, null, Text(body, "newPassword")));
			}
			return null;
		}

		static string Login(string username, string password)
		{
			User user = Users.FirstOrDefault(u => Same(u.Username, username));
			int code = user == null || user.Password != password ? FailedWrongCredentials
				: user.State == Active ? Successful : user.State == WaitingForActivation ? SuccessfulActivationRequired : FailedInvalidState;
			string session = null;
			if (code == Successful || code == SuccessfulActivationRequired)
			{
				session = Key(16);
				Sessions[session] = user;
			}
			return new JsonObject { ["SessionString"] = session, ["LoginResultCode"] = code }.ToJsonString();
		}

		static int CreateUser(string username, string name, string password, string email)
		{
			if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(email))
				return NotCreated;
			if (Users.Any(u => Same(u.Username, username)))
				return UsernameInUse;
			if (Users.Any(u => Same(u.Email, email)))
				return EmailInUse;
			if (Users.Any(u => Same(u.Name, name)))
				return NameInUse;
			var user = new User { ID = _nextUserID++, Username = username, Name = name, Password = password, Email = email, State = WaitingForActivation, Registered = DateTime.Now };
			Users.Add(user);
			SendActivationKey(user);
			return Created;
		}

		// Changes what is given (null or empty leaves a value as it is); a name or e-mail another user has is refused.
		static bool Update(User user, string name, string email, string password)
		{
			if ((!string.IsNullOrEmpty(name) && Users.Any(u => u != user && Same(u.Name, name))) || (!string.IsNullOrEmpty(email) && Users.Any(u => u != user && Same(u.Email, email))))
				return false;
			if (!string.IsNullOrEmpty(name))
			{
				user.Name = name;
				foreach (var level in Levels.Values.Where(l => (long)l["AuthorUserID"] == user.ID))
					level["Author"] = name;
			}
			if (!string.IsNullOrEmpty(email))
				user.Email = email;
			if (!string.IsNullOrEmpty(password))
				user.Password = password;
			return true;
		}

		// A level without an ID (or one the server does not hold) is added under a new ID; the author's own level is replaced.
		static JsonObject AddOrUpdateLevel(User user, JsonObject level)
		{
			if (user == null || level == null)
				return null;
			long id = (long)level["ID"];
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			if (Levels.ContainsKey(id))
			{
				if ((long)Levels[id]["AuthorUserID"] != user.ID)
					return null;
				level["CreatedTimestamp"] = (long)Levels[id]["CreatedTimestamp"];
			}
			else
			{
				id = _nextLevelID++;
				level["CreatedTimestamp"] = now;
			}
			level["ID"] = id;
			level["WorldID"] = UserLevelWorldID;
			level["Author"] = user.Name;
			level["AuthorUserID"] = user.ID;
			level["LastUpdateTimestamp"] = now;
			Levels[id] = level;
			return level;
		}

		static JsonObject Summary(JsonObject level)
		{
			var summary = (JsonObject)level.DeepClone();
			summary.Remove("Blocks");
			summary.Remove("Platforms");
			summary.Remove("SpecialObjects");
			return summary;
		}

		static void SendActivationKey(User user)
		{
			user.ActivationKey = Key(4);
			Mail(user, "your activation key is " + user.ActivationKey);
		}

		static void Mail(User user, string text)
		{
			Console.WriteLine("MAIL to " + user.Email + " (" + user.Username + "): " + text);
		}

		static User SessionUser(string session)
		{
			User user;
			return session != null && Sessions.TryGetValue(session, out user) ? user : null;
		}

		static string Text(JsonObject body, string name)
		{
			return body[name] == null ? null : (string)body[name];
		}

		static bool Same(string a, string b)
		{
			return a != null && b != null && string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
		}

		static string Bool(bool value)
		{
			return value ? "true" : "false";
		}

		static string Key(int bytes)
		{
			return Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes));
		}
	}
}
