// Stand-in for the Facebook SDK for Unity (Facebook.Unity). Init and login succeed with a local user; feed shares,
// app requests and Graph API posts are kept in memory. Every call answers success on the next frame, with a
// result whose raw JSON is made from what was sent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	/// <summary>
	/// This stub has only POST, while the SDK's HttpMethod also has GET and DELETE.
	/// </summary>
	public enum HttpMethod { POST }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface IShareResult : IResult { }
	public interface IGraphResult : IResult { }

	class Result : ILoginResult, IAppRequestResult, IShareResult, IGraphResult
	{
		public string Error { get { return null; } }
		public string RawResult { get; set; }
	}

	public static class FB
	{
		const string UserId = "local";
		public static readonly List<string> Shares = new List<string>(), Requests = new List<string>(), Posts = new List<string>();
		static FB() { Engine.OnReset += () => { IsLoggedIn = false; Shares.Clear(); Requests.Clear(); Posts.Clear(); }; }

		// No app is configured here.
		public static string AppId { get { return string.Empty; } }
		public static bool IsLoggedIn { get; private set; }

		/// <summary>
		/// This stub ignores onHideUnity and authResponse, while the SDK calls onHideUnity when its
		/// own UI is shown over the game or hidden again.
		/// </summary>
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			if (onInitComplete != null) Engine.NextFrame(() => onInitComplete());
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Engine.NextFrame(() => IsLoggedIn = true);
			Answer(callback, "{\"user_id\":\"" + UserId + "\",\"granted_permissions\":\"" + string.Join(",", permissions ?? new string[0]) + "\"}");
		}

		public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			Shares.Add(link + " " + linkName);
			Answer(callback, "{\"id\":\"" + UserId + "_" + Shares.Count + "\"}");
		}

		public static void AppRequest(string message, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			Requests.Add(message);
			Answer(callback, "{\"request\":\"" + Requests.Count + "\",\"to\":[]}");
		}

		/// <summary>
		/// This stub ignores formData, while the SDK sends it with the Graph API request.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, WWWForm formData = null)
		{
			Posts.Add(method + " " + query);
			Answer(callback, "{\"id\":\"" + Posts.Count + "\"}");
		}

		static void Answer<T>(FacebookDelegate<T> callback, string raw) where T : IResult
		{
			if (callback != null) Engine.NextFrame(() => callback((T)(IResult)new Result { RawResult = raw }));
		}
	}
}
