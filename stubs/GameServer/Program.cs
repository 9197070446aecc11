// Stands in for the game's HTTP servers: the common board (login, register, profile, points, currency, leaderboards,
// contest, cross-promotion, games list, rewards list, sync), the score and rank board, the version-control file and
// the files it points to. Data is kept in memory; every answer is computed from what was sent.
// Hosts the game code names (WWW_HOSTS maps each to this server; routes go by path only, no two hosts share a path):
//   203.0.113.10          common board /GSCommonBoardDev/* (over https: the calls built on its main URL and the
//                         level score upload), /feedback/submit.php, /service/service.php
//   leaderboard.example   score and rank board /board/*
//   games.example         /ArcherTheWarrior/versionControl.json (over https), its images and the area-2 level pack
//   rewards.example       /PlatformerRewards.json (asked for over https)
//   cdn.publisher.example /games/icons/GCicon.png
// The version file is set at start by config keys VersionFile:* (e.g. --VersionFile:ForceUpdateVersion=2);
// Contest:On, Terms:Text and Messenger:Text likewise.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace GameServer
{
	static class Program
	{
		static void Main(string[] args)
		{
			GameServerApp.Create(args).Run();
		}
	}

	public static class GameServerApp
	{
		const string Board = "http://203.0.113.10/GSCommonBoardDev/";
		const string Files = "http://games.example/ArcherTheWarrior/";
		static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
		static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		// The games list and the board's rewards are catalogue data, not answers.
		static readonly string[][] Games =
		{
			new[] { "Partner App", "https://play.google.com/store/apps/details?id=com.example.partnerapp" },
			new[] { "Partner Racer", "https://play.google.com/store/apps/details?id=com.example.partnerracer" },
			new[] { "Partner Puzzle", "https://play.google.com/store/apps/details?id=com.example.partnerpuzzle" }
		};
		static readonly string[][] Rewards = { new[] { "Bow Pouch", "500" }, new[] { "Arrow Pot", "1500" } };

		class User
		{
			public string Uid, Email, Pass, Name, FbId;
			public long Points, Currency, Spent;
			public DateTime PaidUntil;
			public Dictionary<string, string> Data = new Dictionary<string, string>();
		}

		class Store
		{
			public Dictionary<string, User> Users = new Dictionary<string, User>();
			public Dictionary<string, long> Scores = new Dictionary<string, long>();	// "period|uid" -> total
			public int NextUid = 1;
		}

		public static WebApplication Create(string[] args)
		{
			var app = WebApplication.CreateBuilder(args).Build();
			var cfg = app.Configuration;
			var s = new Store();

			void On(string path, Func<Dictionary<string, string>, object> f)
			{
				app.Map(path, async (HttpContext c) =>
				{
					var q = await Fields(c);
					object r;
					lock (s) r = f(q);
					return r as IResult ?? Json(r);
				});
			}
			User Find(string uid) => uid != null && s.Users.TryGetValue(uid, out var u) ? u : null;
			User Add(string email, string pass, string name, string fbId)
			{
				var u = new User { Uid = (s.NextUid++).ToString(), Email = email, Pass = pass, Name = name, FbId = fbId };
				return s.Users[u.Uid] = u;
			}
			bool Paid(User u) => u != null && u.PaidUntil > DateTime.UtcNow;
			Dictionary<string, object> Details(User u) => new Dictionary<string, object>
			{
				["authOK"] = true, ["IS_USER_PAYMENT_TIME_LEFT"] = Paid(u), ["UID"] = u.Uid, ["GS_POINTS"] = u.Points.ToString(),
				["GS_LOGIN"] = u.Email, ["NAME"] = u.Name, ["AVATAR"] = Board + "images/avatar_" + u.Uid + ".png"
			};
			object Fail(string msg) => new Dictionary<string, object> { ["authOK"] = false, ["IS_USER_PAYMENT_TIME_LEFT"] = false, ["AUTHENTICATION"] = msg };
			IResult NoUser() => Results.NotFound("unknown uid");

			// Scores: all-time always; the daily, weekly and monthly boards hold the current UTC day, ISO week and month.
			string Period(string kind) => kind == "daily" ? "d" + DateTime.UtcNow.ToString("yyyy-MM-dd") : kind == "monthly" ? "m" + DateTime.UtcNow.ToString("yyyy-MM")
				: kind == "weekly" ? "w" + ISOWeek.GetYear(DateTime.UtcNow) + "-" + ISOWeek.GetWeekOfYear(DateTime.UtcNow) : "all";
			List<KeyValuePair<string, long>> Ranking(string kind)
			{
				string p = Period(kind) + "|";
				return s.Scores.Where(k => k.Key.StartsWith(p, StringComparison.Ordinal))
					.Select(k => new KeyValuePair<string, long>(k.Key.Substring(p.Length), k.Value))
					.OrderByDescending(k => k.Value).ThenBy(k => k.Key, StringComparer.Ordinal).ToList();
			}
			object Row(KeyValuePair<string, long> k) => new Dictionary<string, object>
			{
				["gs_login"] = Find(k.Key)?.Name ?? k.Key, ["score"] = k.Value.ToString(), ["avatar"] = Board + "images/avatar_" + k.Key + ".png"
			};
			object Rank(List<KeyValuePair<string, long>> list, string uid, int from, int to)
			{
				int i = list.FindIndex(k => k.Key == uid);
				return i < from || i >= to ? new Dictionary<string, object> { ["RANK"] = "-1", ["SCORE"] = "0" }
					: new Dictionary<string, object> { ["RANK"] = (i + 1).ToString(), ["SCORE"] = list[i].Value.ToString() };
			}
			string BoardKind(Dictionary<string, string> q) => G(q, "daily") == "true" ? "daily" : G(q, "monthly") == "true" ? "monthly" : "all";

			// Common board
			On("/GSCommonBoardDev/servercheck.php", q => new { status = "OK" });
			On("/GSCommonBoardDev/userManager.php", q =>
			{
				string email = G(q, "email"), pass = G(q, "pass"), name = G(q, "name"), fbid = G(q, "fbid");
				switch (G(q, "action"))
				{
				case "register":
					if (email == "" || pass == "" || name == "")
						return Fail("Email, password and name are needed");
					if (s.Users.Values.Any(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)))
						return Fail("This email is already registered");
					return Details(Add(email, pass, name, ""));
				case "authenticate":
					if (fbid != "")
						return G(q, "auth") == "" ? Fail("Facebook token missing") : Details(s.Users.Values.FirstOrDefault(u => u.FbId == fbid) ?? Add(fbid, "", fbid, fbid));
					var found = s.Users.Values.FirstOrDefault(u => pass != "" && u.Pass == pass && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
					return found != null ? Details(found) : Fail("Check the credentials and try again");
				}
				return Fail("Unknown action");
			});
			On("/GSCommonBoardDev/userforgotpwd.php", q =>
			{
				bool known = G(q, "email") != "" && s.Users.Values.Any(u => string.Equals(u.Email, G(q, "email"), StringComparison.OrdinalIgnoreCase));
				object r = known ? new { authOK = true } : new { authOK = false, authRequires = "No account has this email" };
				return Results.Text("\r\n" + JsonSerializer.Serialize(r, JsonOptions), "application/json");	// the caller drops two leading characters
			});
			On("/GSCommonBoardDev/gspoints.php", q =>
			{
				var u = Find(G(q, "uid"));
				if (u == null) return NoUser();
				u.Points += N(G(q, "value"));
				return new { status = "OK", gs_points = u.Points.ToString() };
			});
			On("/GSCommonBoardDev/userPaymentStore.php", q =>
			{
				var u = Find(G(q, "uid"));
				if (u == null) return NoUser();
				u.PaidUntil = (Paid(u) ? u.PaidUntil : DateTime.UtcNow).AddDays(N(G(q, "days")));
				return new { status = "OK", paid_until = u.PaidUntil.ToString("u") };
			});
			On("/GSCommonBoardDev/userpaymentcheck.php", q => new { returnValueTag = Paid(Find(G(q, "uid"))) ? "notexpired" : "expired" });
			On("/GSCommonBoardDev/contestcheck.php", q => new { isContestOn = cfg.GetValue("Contest:On", false) });
			On("/GSCommonBoardDev/syncData.php", q =>
			{
				var u = Find(G(q, "uid"));
				if (u == null) return NoUser();
				int n = (int)N(G(q, "noOfData"));
				if (G(q, "action") == "submit")
				{
					// each field is "<slot>_<value>"
					for (int i = 0; i < n; i++)
					{
						string d = G(q, "data" + i);
						int cut = d.IndexOf('_');
						if (cut > 0) u.Data[d.Substring(0, cut)] = d.Substring(cut + 1);
					}
					return new { status = "OK", saved = n.ToString() };
				}
				var r = new Dictionary<string, object> { ["nodata"] = "0" };
				for (int i = 0; i < n; i++)
					if (u.Data.TryGetValue(G(q, "data" + i), out var v)) r[G(q, "data" + i)] = v;
				return r.Count > 1 ? r : new Dictionary<string, object> { ["nodata"] = "1" };
			});
			On("/GSCommonBoardDev/cross_promotion_links.php", q => new Dictionary<string, object>
			{
				["enableCrossPromo"] = Games.Length > 0 ? "1" : "0", ["name"] = Games[0][0],
				["android_image"] = Board + "images/promo_" + G(q, "gametype") + ".png", ["android_link"] = Games[0][1]
			});
			On("/GSCommonBoardDev/gamesList.php", q => new
			{
				gameList = Games.Select((g, i) => new { name = g[0], storeLinkGoogle = g[1], icon = Board + "images/game_" + i + ".png" })
			});
			On("/GSCommonBoardDev/leaderboard.php", q =>
			{
				string days = G(q, "days");
				return new { high_scores = Ranking(days == "" || days == "0" ? "all" : days == "1" ? "daily" : days == "7" ? "weekly" : "monthly").Select(Row) };
			});
			On("/GSCommonBoardDev/contestleaderboard.php", q =>
			{
				Range(G(q, "rangeFids"), out int from, out int to);
				return new { high_scores = Ranking("all").Skip(from).Take(to - from).Select(Row) };
			});
			On("/GSCommonBoardDev/contestplayerRankRange.php", q =>
			{
				Range(G(q, "rangeFids"), out int from, out int to);
				return Rank(Ranking("all"), G(q, "uid"), from, to);
			});
			On("/GSCommonBoardDev/scoreManager.php", q =>
			{
				string uid = G(q, "uid");
				if (G(q, "action") != "update" || uid == "")
					return Results.BadRequest("action=update and uid are needed");
				long value = N(G(q, "value"));
				foreach (string kind in new[] { "all", "daily", "weekly", "monthly" })
					if (kind == "all" || G(q, kind) == "true")
					{
						string key = Period(kind) + "|" + uid;
						s.Scores[key] = s.Scores.GetValueOrDefault(key) + value;
					}
				return new { status = "OK", score = s.Scores["all|" + uid].ToString() };
			});
			On("/GSCommonBoardDev/kcdn_archer_messenger.php", q => Results.Text(cfg["Messenger:Text"] ?? "Welcome back, archer!"));
			On("/feedback/submit.php", q => new { status = "OK", name = G(q, "name"), email = G(q, "email") });
			On("/service/service.php", q => new Dictionary<string, object>(q.Select(k => new KeyValuePair<string, object>(k.Key, k.Value))) { ["status"] = "OK" });

			// Score and rank board
			On("/board/servercheck.php", q => new { status = "OK" });
			On("/board/leaderboard.php", q => new { high_scores = Ranking(BoardKind(q)).Take(q.ContainsKey("showMax") ? (int)N(G(q, "showMax")) : 30).Select(Row) });
			On("/board/playerRank.php", q => Rank(Ranking(BoardKind(q)), G(q, "uid"), 0, int.MaxValue));

			// Version-control file and the files it points to
			On("/ArcherTheWarrior/versionControl.json", q =>
			{
				var v = cfg.GetSection("VersionFile");
				var platform = new Dictionary<string, object>
				{
					["assestBundle"] = new[] { Files + "area2.unity3d" },
					["updateCheck"] = v.GetValue("UpdateCheck", 1),
					["curVersion"] = v.GetValue("CurVersion", 1.0),
					["forceUpdateVersion"] = v.GetValue("ForceUpdateVersion", 1.0),
					["updateMessage"] = v["UpdateMessage"] ?? "NEW VERSION IS AVAILABLE",
					["loadImage"] = v.GetValue("LoadImage", 0),
					["storeLink"] = v["StoreLink"] ?? "https://play.google.com/store/apps/details?id=com.example.archer",
					["comingSoonCheck"] = v.GetValue("ComingSoonCheck", 0),
					["comingSoonVersionNumber"] = v.GetValue("ComingSoonVersionNumber", 1),
					["comingSoonMessage"] = v["ComingSoonMessage"] ?? "New levels are coming soon",
					["loadComingSoonImage"] = v.GetValue("LoadComingSoonImage", 0),
					["comingSoonImageURL"] = Files + "comingSoon_Image.png"
				};
				return new
				{
					build = new { android = platform, ios = platform },
					filesVersion = new { RewardsData = new { version = v.GetValue("RewardsDataVersion", 1), url = "https://rewards.example/PlatformerRewards.json" } }
				};
			});
			// The level pack lists the scenes it holds, one a line.
			On("/ArcherTheWarrior/area2.unity3d", q => Results.Bytes(System.Text.Encoding.UTF8.GetBytes(
				string.Concat(Enumerable.Range(1, 5).Select(i => "Assets/Scenes/PalaceGrounds_Lvl0" + i + ".unity\n"))), "application/octet-stream"));
			On("/PlatformerRewards.json", q =>
			{
				using var r = new StreamReader(typeof(GameServerApp).Assembly.GetManifestResourceStream("RewardsData.json"));
				return Results.Text(r.ReadToEnd(), "application/json");
			});

			// Paths with a key and a user in them (the code joins them with doubled or empty segments), and images.
			var userPath = new Regex("^/GSCommonBoardDev/+games/+(?:[^/]*/+)?users/+([^/]+)/*(tally|add_currency|spend_currency)?/*$");
			var rewardsPath = new Regex("^/GSCommonBoardDev/+games/+(?:[^/]*/+)?rewards/*$");
			app.Map("{**path}", async (HttpContext c) =>
			{
				string path = c.Request.Path.Value ?? "";
				var q = await Fields(c);
				if (path.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
					return Results.Bytes(BlankPng, "image/png");
				if (Regex.IsMatch(path, "^/GSCommonBoardDev/+terms_of_service/*$"))
					return Json(new { terms_of_service = cfg["Terms:Text"] ?? "Play fair. Scores and accounts may be reset at any time." });
				if (rewardsPath.IsMatch(path))
					return Json(new { rewardList = Rewards.Select((r, i) => new { name = r[0], reward_points_required = r[1], gc_store_link = Board + "store.php?item=" + i, icon = Board + "images/reward_" + i + ".png" }) });
				var m = userPath.Match(path);
				if (!m.Success)
					return Results.NotFound();
				lock (s)
				{
					var u = Find(m.Groups[1].Value);
					if (u == null) return NoUser();
					switch (m.Groups[2].Value)
					{
					case "tally": u.Points += N(G(q, "tally[gc_score]")); return Json(new { gc_points = u.Points.ToString() });
					case "add_currency": u.Currency += N(G(q, "currency")); return Json(new { total = u.Currency.ToString() });
					case "spend_currency": u.Spent += N(G(q, "currency")); return Json(new { total = u.Spent.ToString() });
					}
					return Json(Details(u));
				}
			});
			return app;
		}

		// Query and form fields together; the form wins.
		static async Task<Dictionary<string, string>> Fields(HttpContext c)
		{
			var d = c.Request.Query.ToDictionary(k => k.Key, k => k.Value.ToString());
			if (c.Request.HasFormContentType)
				foreach (var k in await c.Request.ReadFormAsync())
					d[k.Key] = k.Value.ToString();
			return d;
		}

		static string G(Dictionary<string, string> q, string key) => q.TryGetValue(key, out var v) ? v : "";
		static long N(string v) => long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0;
		static void Range(string r, out int from, out int to)
		{
			var p = r.Split('-');
			from = (int)N(p[0]);
			to = p.Length > 1 ? (int)N(p[1]) : int.MaxValue;
		}
		static IResult Json(object o) => Results.Text(JsonSerializer.Serialize(o, JsonOptions), "application/json");
	}
}
