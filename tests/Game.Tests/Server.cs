// Test helper: the game server stand-in started in-process on a free port, with WWW_HOSTS pointing the
// code's hosts at it.
using System;
using System.Linq;
using GameServer;
using Microsoft.AspNetCore.Builder;

namespace Game.Tests
{
	public sealed class Server : IDisposable
	{
		static readonly string[] Hosts = { "203.0.113.10", "leaderboard.example", "games.example", "rewards.example", "cdn.publisher.example" };
		readonly WebApplication m_App;

		public Server(params string[] settings)
		{
			m_App = GameServerApp.Create(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" }.Concat(settings).ToArray());
			m_App.StartAsync().Wait();
			string authority = new Uri(m_App.Urls.First()).Authority;
			Environment.SetEnvironmentVariable("WWW_HOSTS", string.Join(",", Hosts.Select(h => h + "=" + authority)));
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("WWW_HOSTS", null);
			m_App.StopAsync().Wait();
		}
	}
}
