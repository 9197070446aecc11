// Stand-in for Google Play Games' Unity plug-in: a social platform on the engine's local one. Sign-in succeeds with
// a local user on a later frame; achievements (progress and increments) and best scores are kept in memory and
// their callbacks answer success. No email scope is asked for, so the email is null.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.Quests;

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : LocalUser
	{
		public string Email { get { return null; } }
		internal void SignOut() { authenticated = false; }
	}

	public class PlayGamesPlatform : Local
	{
		static PlayGamesPlatform s_Instance;
		static PlayGamesPlatform() { Engine.OnReset += () => s_Instance = null; }
		public static PlayGamesPlatform Instance { get { return s_Instance ?? (s_Instance = new PlayGamesPlatform()); } }

		public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

		public readonly Dictionary<string, int> Steps = new Dictionary<string, int>();
		public readonly QuestsClient Quests = new QuestsClient();

		PlayGamesPlatform() : base(new PlayGamesLocalUser()) { }

		public void SignOut() { ((PlayGamesLocalUser)localUser).SignOut(); }
		public string GetUserId() { return localUser.authenticated ? "local" : null; }
		public string GetUserEmail() { return ((PlayGamesLocalUser)localUser).Email; }

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			int had;
			if (localUser.authenticated) Steps[achievementID] = (Steps.TryGetValue(achievementID, out had) ? had : 0) + steps;
			Answer(callback);
		}
	}
}
