// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient, and file:// reads. WWW_HOSTS
// ("host=127.0.0.1:5080,other=...") sends a host the code names to this machine; a host with no entry
// fails as with no network, so no run ever reaches an address the code names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { AddField(fieldName, Convert.ToBase64String(contents)); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string>(); } }
		public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", m_Fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); } }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task m_Task;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		volatile bool m_Done;
		Texture2D m_Texture;
		public string url { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			m_Task = Task.Run(() => Fetch(url, form));
			lock (s_InFlight) s_InFlight.Add(this);
		}
		public WWW(string url, byte[] postData) : this(url, (WWWForm)null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, (WWWForm)null) { }

		public static Dictionary<string, string> HostMap()
		{
			var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (var entry in (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = entry.IndexOf('=');
				if (eq > 0) map[entry.Substring(0, eq).Trim()] = entry.Substring(eq + 1).Trim();
			}
			return map;
		}

		async Task Fetch(string address, WWWForm form)
		{
			try
			{
				if (address.StartsWith("file://"))
				{
					// As Unity reads it, "file:////data/x" (file:/// before an absolute path) is the file /data/x.
					m_Bytes = File.ReadAllBytes(new Uri("file:///" + address.Substring(7).TrimStart('/')).LocalPath);
					return;
				}
				Uri uri;
				if (!Uri.TryCreate(address, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https")) { m_Error = "Malformed URL"; return; }
				string target;
				if (!HostMap().TryGetValue(uri.Host, out target)) { m_Error = "Could not resolve host: " + uri.Host; return; }
				var local = new UriBuilder(uri) { Scheme = "http", Host = target.Split(':')[0], Port = target.Contains(":") ? int.Parse(target.Split(':')[1]) : 80 }.Uri;
				var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, local);
				request.Headers.Host = uri.Host;
				if (form != null) request.Content = new FormUrlEncodedContent(form.m_Fields);
				var response = await s_Client.SendAsync(request);
				m_Bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { m_Error = e.InnerException?.Message ?? e.Message; }
		}

		// A request finishes on the frame after its answer came, so nothing answers inside the call.
		public bool isDone { get { return m_Done; } }
		public override bool keepWaiting { get { return !m_Done; } }
		public float progress { get { return m_Done ? 1f : 0.5f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return m_Done ? System.Text.Encoding.UTF8.GetString(m_Bytes) : ""; } }
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null) { m_Texture = new Texture2D(8, 8) { name = url }; m_Texture.LoadImage(bytes); }
				return m_Texture;
			}
		}
		public AssetBundle assetBundle { get { return m_Done && m_Error == null ? new AssetBundle { m_Bytes = m_Bytes } : null; } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public void Dispose() { }
		// The player loop waits, in real time, for the answers to the requests made so far, so that each
		// request finishes on the next frame whatever the machine's speed, and runs repeat.
		static readonly List<WWW> s_InFlight = new List<WWW>();
		internal static void Settle()
		{
			WWW[] pending;
			lock (s_InFlight) { pending = s_InFlight.ToArray(); s_InFlight.Clear(); }
			foreach (var w in pending) { w.m_Task.Wait(TimeSpan.FromSeconds(25)); w.m_Done = true; }
		}
	}

	public class AssetBundle : Object
	{
		internal byte[] m_Bytes;
		public void Unload(bool unloadAllLoadedObjects) { }
		public Object LoadAsset(string name) { return null; }
		// The stand-in pack is a list of the scenes it holds, one a line.
		public string[] GetAllScenePaths() { return System.Text.Encoding.UTF8.GetString(m_Bytes).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries); }
	}

	public static class Caching
	{
		public static bool CleanCache() { return true; }
		public static bool ready { get { return true; } }
	}
}
