// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: a plain local platform. Sign-in succeeds with a
// local user on a later frame; achievements and best scores are kept in memory and their callbacks answer success.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

// The SDK stand-ins (stubs/Plugins) clear their static state on Engine.OnReset, as this file does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Plugins")]

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; protected set; }
		public string userName { get { return "Local User"; } }
		public void Authenticate(Action<bool> callback)
		{
			Engine.NextFrame(() => { authenticated = true; if (callback != null) callback(true); });
		}
	}

	public class Local : ISocialPlatform
	{
		public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public ILocalUser localUser { get; private set; }

		public Local() : this(new LocalUser()) { }
		protected Local(LocalUser user) { localUser = user; }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			double was;
			if (localUser.authenticated && (!Achievements.TryGetValue(achievementID, out was) || was < progress))
				Achievements[achievementID] = progress;
			Answer(callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (localUser.authenticated && (!Scores.TryGetValue(board, out best) || best < score))
				Scores[board] = score;
			Answer(callback);
		}

		public void ShowAchievementsUI() { ShowUI("achievements"); }
		public void ShowLeaderboardUI() { ShowUI("leaderboards"); }

		void ShowUI(string what)
		{
			Debug.Log(localUser.authenticated ? "Social: " + what + " UI shown" : "Social: " + what + " UI needs a signed-in user");
		}

		// Answers on the next frame, as a service would; a report from a signed-out user fails.
		protected void Answer(Action<bool> callback)
		{
			bool ok = localUser.authenticated;
			if (callback != null) Engine.NextFrame(() => callback(ok));
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static Social() { Engine.OnReset += () => Active = new Local(); }

		public static ISocialPlatform Active { get; set; } = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}
