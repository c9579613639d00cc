// Stand-in for the Unity engine's WWW, WWWForm and AssetBundle. WWW does real HTTP, but only to the
// address in setting GAME_SERVER (host:port; path and query kept); unset, every request fails as offline.
// A bundle's Load gives blank assets: AudioClips for a bundle whose file name holds "sound", else Texture2Ds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<(string name, string value)> fields = new List<(string, string)>();
		internal readonly List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();
		public void AddField(string name, string value) => fields.Add((name, value ?? ""));
		public void AddField(string name, int value) => fields.Add((name, value.ToString()));
		public void AddBinaryData(string name, byte[] data, string file) => AddBinaryData(name, data, file, "application/octet-stream");
		public void AddBinaryData(string name, byte[] data, string file, string mime) => files.Add((name, data, file, mime));
		public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.name) + "=" + WWW.EscapeURL(f.value))));
		internal HttpContent Content()
		{
			if (files.Count == 0) return new ByteArrayContent(data) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } };
			var m = new MultipartFormDataContent();
			foreach (var f in fields) m.Add(new StringContent(f.value), f.name);
			foreach (var f in files) { var c = new ByteArrayContent(f.data); c.Headers.TryAddWithoutValidation("Content-Type", f.mime); m.Add(c, f.name, f.file); }
			return m;
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static readonly List<(WWW w, Task t)> pending = new List<(WWW, Task)>();
		bool done;	// set by the frame loop only: an answer never shows within the frame that asked
		byte[] body = new byte[0];
		string err;
		AssetBundle bundle;
		Texture2D tex;
		public string url { get; }
		public bool isDone => done;
		/// <summary>
		/// In this stub, progress jumps from 0 to 1 once the frame loop marks the request done,
		/// whereas Unity reports partial progress while the download runs.
		/// </summary>
		public float progress => done ? 1 : 0;
		public string error => done ? err : null;
		public byte[] bytes => done ? body : new byte[0];
		public string text => done ? Encoding.UTF8.GetString(body) : "";
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
		/// <summary>
		/// In this stub, texture always gives a blank 2x2 texture named after the address, even
		/// before the request is done, whereas Unity decodes the downloaded image bytes.
		/// </summary>
		public Texture2D texture { get { if (tex == null) { tex = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(url) }; } return tex; } }
		public AssetBundle assetBundle => done && err == null ? bundle ??= new AssetBundle { url = url, name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath) } : null;

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, form?.Content()) { }
		public WWW(string url, byte[] post) : this(url, post == null ? null : new ByteArrayContent(post)) { }
		WWW(string url, HttpContent content)
		{
			this.url = url;
			var server = Environment.GetEnvironmentVariable("GAME_SERVER");
			Uri u;
			if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out u)) { err = "Could not resolve host: offline"; lock (pending) pending.Add((this, Task.CompletedTask)); return; }
			var target = "http://" + server + u.PathAndQuery;
			var req = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, target) { Content = content };
			lock (pending) pending.Add((this, Send(req)));
		}
		async Task Send(HttpRequestMessage req)
		{
			try
			{
				using var r = await http.SendAsync(req);
				body = await r.Content.ReadAsByteArrayAsync();
				foreach (var h in r.Headers.Concat(r.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
				responseHeaders["STATUS"] = "HTTP/1.1 " + (int)r.StatusCode + " " + r.ReasonPhrase;
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e) { err = e.Message; }
		}
		/// Waits until every request sent so far is answered and marks them done (the frame loop calls it, so an answer takes a frame).
		public static void WaitPending()
		{
			(WWW w, Task t)[] l; lock (pending) { l = pending.ToArray(); pending.Clear(); }
			try { Task.WaitAll(l.Select(x => x.t).ToArray(), TimeSpan.FromSeconds(60)); } catch { }
			foreach (var x in l) if (x.t.IsCompleted) x.w.done = true; else lock (pending) pending.Add(x);
		}
		/// <summary>
		/// In this stub, the version is ignored and nothing is cached, so each call makes a fresh
		/// request. Unity keeps bundles in a cache keyed by version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s ?? "");
		public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s ?? "");
		/// <summary>
		/// This Dispose does nothing, so a request that is still pending stays in the list until it
		/// completes, whereas Unity's Dispose aborts the download.
		/// </summary>
		public void Dispose() { }
	}

	public class AssetBundle : Object
	{
		internal string url = "";
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		Type Kind => url.IndexOf("sound", StringComparison.OrdinalIgnoreCase) >= 0 ? typeof(AudioClip) : typeof(Texture2D);
		public Object Load(string n) => Load(n, Kind);
		public Object Load(string n, Type t)
		{
			if (t == null || t == typeof(Object)) t = Kind;
			if (loaded.TryGetValue(n + "|" + t.Name, out var o)) return o;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) o = Resources.Blank(url + "/" + n, t);
			else { o = (Object)Activator.CreateInstance(t == typeof(Texture) ? typeof(Texture2D) : t, t == typeof(Texture2D) || t == typeof(Texture) ? new object[] { 2, 2 } : new object[0]); o.name = n; }
			return loaded[n + "|" + t.Name] = o;
		}
		public void Unload(bool all) { loaded.Clear(); destroyed = true; }
	}
}
