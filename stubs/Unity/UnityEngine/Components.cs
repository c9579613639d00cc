// Stand-in for the Unity engine: rendering, animation, audio, camera and physics components (state only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

	public class Texture : Object
	{
		public int width { get; set; } = 2;
		public int height { get; set; } = 2;
	}
	public class Texture2D : Texture
	{
		Color[] px;
		public TextureFormat format { get; }
		public Texture2D(int w, int h) : this(w, h, TextureFormat.ARGB32, false) { }
		public Texture2D(int w, int h, TextureFormat f, bool mip) { width = w; height = h; format = f; px = new Color[w * h]; }
		public void SetPixels(Color[] c) { if (c.Length == px.Length) px = (Color[])c.Clone(); }
		public void Apply() { }
		/// <summary>
		/// Gives a fixed 8-byte array whatever the texture's size or pixels; Unity encodes the
		/// texture's pixels.
		/// </summary>
		public byte[] EncodeToPNG() => new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
		/// <summary>
		/// Copies nothing here; Unity reads the given screen rectangle into the texture at x, y.
		/// </summary>
		public void ReadPixels(Rect r, int x, int y) { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here; Unity's Shader.Find gives null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader s) { shader = s; name = s?.name ?? ""; }
		public Material(Material m) { shader = m.shader; name = m.name; props = new Dictionary<string, object>(m.props); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public void SetColor(string n, Color c) => props[n] = c;
		public Color GetColor(string n) => props.TryGetValue(n, out var v) ? (Color)v : Color.white;
		public void SetFloat(string n, float f) => props[n] = f;
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material((Shader)null) };
		[NonSerialized] bool own;
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set { shared = new[] { value }; own = false; } }
		public Material material { get { Own(); return sharedMaterial; } set => sharedMaterial = value; }
		void Own()
		{
			if (own) return; own = true;
			shared = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
		}
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		public void SetVertexCount(int n) { }
		public void SetPosition(int i, Vector3 p) { }
		public void SetWidth(float a, float b) { }
	}
	public class Mesh : Object { }
	public class MeshFilter : Component
	{
		Mesh m = new Mesh();
		public Mesh mesh { get => m; set => m = value; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1;
		public WrapMode wrapMode { get; set; }
		public void SetCurve(string path, Type type, string property, AnimationCurve curve) { if (curve != null && curve.length > 0) length = Math.Max(length, curve.keys[curve.length - 1].time); }
	}
	public class AnimationState
	{
		internal float start;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float speed { get; set; } = 1;
		public WrapMode wrapMode { get; set; }
		public float length => clip?.length ?? 1;
		public float time { get; set; }
	}
	/// Legacy animation: holds clip states; a played clip counts as playing for its length (looped clips until stopped).
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] string current;
		public AnimationClip clip;
		public WrapMode wrapMode;
		AnimationState State(string n)
		{
			if (n == null) return null;
			if (!states.TryGetValue(n, out var s)) states[n] = s = new AnimationState { name = n, clip = clip != null && clip.name == n ? clip : new AnimationClip { name = n }, wrapMode = wrapMode };
			return s;
		}
		/// <summary>
		/// An unknown name makes a new state here; Unity's indexer gives null for a clip the
		/// Animation does not hold.
		/// </summary>
		public AnimationState this[string n] => State(n);
		public void AddClip(AnimationClip c, string n) => states[n] = new AnimationState { name = n, clip = c, wrapMode = c?.wrapMode ?? WrapMode.Default };
		bool Running(AnimationState s)
		{
			if (!s.enabled) return false;
			var w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
			if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
			return (Time.time - s.start) * Math.Abs(s.speed) < s.length;
		}
		public bool isPlaying => states.Values.Any(Running);
		public bool IsPlaying(string n) => states.TryGetValue(n, out var s) && Running(s);
		public bool Play() => Play(clip != null ? clip.name : current);
		public bool Play(string n) { var s = State(n); if (s == null) return false; foreach (var o in states.Values) o.enabled = false; s.enabled = true; s.start = Time.time; s.time = 0; current = n; return true; }
		/// <summary>
		/// Switches at once and ignores t; Unity blends from the playing clips over t seconds.
		/// </summary>
		public void CrossFade(string n, float t) => Play(n);
		public void Stop() { foreach (var s in states.Values) s.enabled = false; }
		public void Stop(string n) { if (states.TryGetValue(n, out var s)) s.enabled = false; }
		public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1;
	}
	/// Audio: a clip plays for its length (looped until stopped).
	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }
	public class AudioSource : Behaviour
	{
		public float panLevel = 1, pan, dopplerLevel = 1, spread;
		public bool ignoreListenerVolume;
		public AudioVelocityUpdateMode velocityUpdateMode;
		[NonSerialized] float started = -1;
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying => started >= 0 && (loop || Time.time - started < (clip?.length ?? 0));
		public float time { get => started < 0 ? 0 : Time.time - started; set { } }
		public void Play() { if (clip != null) started = Time.time; }
		public void PlayDelayed(float delay) { if (clip != null) started = Time.time + delay; }
		public void Stop() => started = -1;
		/// <summary>
		/// Pause acts like Stop here, so a later Play starts over; Unity resumes from the paused
		/// position.
		/// </summary>
		public void Pause() => started = -1;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public float pixelHeight => pixelRect.height;
		/// <summary>
		/// With no enabled camera tagged MainCamera, this makes one, object and component; Unity
		/// gives null.
		/// </summary>
		public static Camera main
		{
			get
			{
				var c = allCameras.FirstOrDefault(x => x.tag == "MainCamera");
				if (c != null) return c;
				var g = Engine.Lookup("Main Camera") ?? Engine.Place("Main Camera");
				g.tag = "MainCamera";
				return g.GetComponent<Camera>() ?? g.AddComponent<Camera>();
			}
		}
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z) * (orthographicSize * 2f / Screen.height);
		public Vector3 WorldToScreenPoint(Vector3 p) { var v = (p - transform.position) * (Screen.height / (orthographicSize * 2f)); return new Vector3(v.x + Screen.width / 2f, v.y + Screen.height / 2f, v.z); }
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), transform.forward);
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		public bool loop = true;
		public void Play() => playing = true;
		public void Pause() => playing = false;
		/// <summary>
		/// Follows only Play and Pause here; Unity's IsAlive is true while the system emits or has
		/// live particles.
		/// </summary>
		public bool IsAlive() => playing;
	}
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
	}
}
