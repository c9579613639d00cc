// Stand-in for the Unity engine: rendering, animation, audio, camera and physics components (state only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum LightType { Spot, Directional, Point, Area }

	public class Texture : Object
	{
		public int width { get; set; } = 2;
		public int height { get; set; } = 2;
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
	}
	public class Texture2D : Texture
	{
		Color[] px;
		public TextureFormat format { get; }
		public Texture2D(int w, int h) : this(w, h, TextureFormat.ARGB32, false) { }
		public Texture2D(int w, int h, TextureFormat f, bool mip) { width = w; height = h; format = f; px = new Color[w * h]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) px[y * width + x] = c; }
		public Color GetPixel(int x, int y) => x >= 0 && y >= 0 && x < width && y < height ? px[y * width + x] : Color.clear;
		public void SetPixels(Color[] c) { if (c.Length == px.Length) px = (Color[])c.Clone(); }
		public void SetPixels(int x, int y, int w, int h, Color[] c) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, c[j * w + i]); }
		public Color[] GetPixels() => (Color[])px.Clone();
		public void Apply() { }
		public void Apply(bool mip) { }
		public bool Resize(int w, int h) { width = w; height = h; px = new Color[w * h]; return true; }
		public bool LoadImage(byte[] data) => data != null && data.Length > 0;
		public byte[] EncodeToPNG() => new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
		public void ReadPixels(Rect r, int x, int y) { }
	}
	public class RenderTexture : Texture { public RenderTexture(int w, int h, int d) { width = w; height = h; } }

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Material(Shader s) { shader = s; name = s?.name ?? ""; }
		public Material(Material m) { shader = m.shader; name = m.name; props = new Dictionary<string, object>(m.props); }
		public Material(string contents) { }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public int renderQueue { get; set; }
		public void SetColor(string n, Color c) => props[n] = c;
		public Color GetColor(string n) => props.TryGetValue(n, out var v) ? (Color)v : Color.white;
		public void SetFloat(string n, float f) => props[n] = f;
		public float GetFloat(string n) => props.TryGetValue(n, out var v) ? (float)v : 0;
		public void SetTexture(string n, Texture t) => props[n] = t;
		public Texture GetTexture(string n) => props.TryGetValue(n, out var v) ? (Texture)v : null;
		public bool HasProperty(string n) => true;
		public void SetTextureOffset(string n, Vector2 v) => mainTextureOffset = v;
		public void SetTextureScale(string n, Vector2 v) => mainTextureScale = v;
	}

	public class Renderer : Component
	{
		Material[] shared = { new Material((Shader)null) };
		[NonSerialized] bool own;
		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
		public int sortingOrder { get; set; }
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
		public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set { shared = new[] { value }; own = false; } }
		public Material[] sharedMaterials { get => shared; set { shared = value; own = false; } }
		public Material material { get { Own(); return sharedMaterial; } set => sharedMaterial = value; }
		public Material[] materials { get { Own(); return shared; } set => sharedMaterials = value; }
		void Own()
		{
			if (own) return; own = true;
			shared = shared.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer
	{
		public bool useWorldSpace { get; set; } = true;
		public void SetVertexCount(int n) { }
		public void SetPosition(int i, Vector3 p) { }
		public void SetWidth(float a, float b) { }
		public void SetColors(Color a, Color b) { }
	}
	public class TrailRenderer : Renderer { public float time, startWidth, endWidth; }
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
	}
	public class MeshFilter : Component
	{
		Mesh m = new Mesh();
		public Mesh mesh { get => m; set => m = value; }
		public Mesh sharedMesh { get => m; set => m = value; }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1;
		public WrapMode wrapMode { get; set; }
		public float frameRate { get; set; } = 30;
		public void SetCurve(string path, Type type, string property, AnimationCurve curve) { if (curve != null && curve.length > 0) length = Math.Max(length, curve.keys[curve.length - 1].time); }
		public void ClearCurves() { }
	}
	public class AnimationState
	{
		internal float start;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float speed { get; set; } = 1;
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length => clip?.length ?? 1;
		public float time { get; set; }
		public float normalizedTime { get => time / length; set => time = value * length; }
		public int layer { get; set; }
		public AnimationBlendMode blendMode { get; set; }
	}
	/// Legacy animation: holds clip states; a played clip counts as playing for its length (looped clips until stopped).
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] string current;
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public bool animatePhysics;
		AnimationState State(string n)
		{
			if (n == null) return null;
			if (!states.TryGetValue(n, out var s)) states[n] = s = new AnimationState { name = n, clip = clip != null && clip.name == n ? clip : new AnimationClip { name = n }, wrapMode = wrapMode };
			return s;
		}
		public AnimationState this[string n] => State(n);
		public int GetClipCount() => states.Count;
		public AnimationClip GetClip(string n) => states.TryGetValue(n, out var s) ? s.clip : null;
		public void AddClip(AnimationClip c, string n) => states[n] = new AnimationState { name = n, clip = c, wrapMode = c?.wrapMode ?? WrapMode.Default };
		public void RemoveClip(string n) => states.Remove(n);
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
		public bool Play(PlayMode m) => Play();
		public bool Play(string n) { var s = State(n); if (s == null) return false; foreach (var o in states.Values) o.enabled = false; s.enabled = true; s.start = Time.time; s.time = 0; current = n; return true; }
		public bool Play(string n, PlayMode m) => Play(n);
		public void CrossFade(string n) => Play(n);
		public void CrossFade(string n, float t) => Play(n);
		public void CrossFade(string n, float t, PlayMode m) => Play(n);
		public AnimationState PlayQueued(string n) { Play(n); return State(n); }
		public AnimationState PlayQueued(string n, QueueMode q) => PlayQueued(n);
		public AnimationState CrossFadeQueued(string n) => PlayQueued(n);
		public void Blend(string n) { }
		public void Blend(string n, float w) { }
		public void Stop() { foreach (var s in states.Values) s.enabled = false; }
		public void Stop(string n) { if (states.TryGetValue(n, out var s)) s.enabled = false; }
		public void Rewind() { foreach (var s in states.Values) s.start = Time.time; }
		public void Rewind(string n) { if (states.TryGetValue(n, out var s)) s.start = Time.time; }
		public void Sample() { }
		public IEnumerator GetEnumerator() => states.Values.ToList().GetEnumerator();
	}
	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1;
		public void Play(string n) { }
		public void SetTrigger(string n) { }
		public void SetBool(string n, bool v) { }
		public void SetFloat(string n, float v) { }
		public void SetInteger(string n, int v) { }
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1;
		public int samples => 44100;
		public int frequency => 44100;
		public int channels => 2;
	}
	/// Audio: a clip plays for its length (looped until stopped).
	public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }
	public class AudioSource : Behaviour
	{
		public float panLevel = 1, pan, dopplerLevel = 1, spread, minDistance = 1, maxDistance = 500;
		public bool ignoreListenerVolume, ignoreListenerPause;
		public AudioVelocityUpdateMode velocityUpdateMode;
		[NonSerialized] float started = -1;
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		public int priority = 128;
		public bool isPlaying => started >= 0 && (loop || Time.time - started < (clip?.length ?? 0));
		public float time { get => started < 0 ? 0 : Time.time - started; set { } }
		public void Play() { if (clip != null) started = Time.time; }
		public void Play(ulong delay) => Play();
		public void PlayDelayed(float delay) { if (clip != null) started = Time.time + delay; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float v) { }
		public void Stop() => started = -1;
		public void Pause() => started = -1;
	}
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
		public static bool pause { get; set; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 1, fieldOfView = 60, depth, aspect = Screen.width / (float)Screen.height, nearClipPlane = 0.3f, farClipPlane = 1000;
		public bool orthographic;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public float pixelWidth => pixelRect.width;
		public float pixelHeight => pixelRect.height;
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
		public static Camera current => main;
		public static Camera[] allCameras => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
		public static int allCamerasCount => allCameras.Length;
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, p.z) * (orthographicSize * 2f / Screen.height);
		public Vector3 WorldToScreenPoint(Vector3 p) { var v = (p - transform.position) * (Screen.height / (orthographicSize * 2f)); return new Vector3(v.x + Screen.width / 2f, v.y + Screen.height / 2f, v.z); }
		public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
		public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), transform.forward);
		public Ray ViewportPointToRay(Vector3 p) => ScreenPointToRay(ViewportToScreenPoint(p));
		public void Render() { }
	}
	public class Light : Behaviour
	{
		public LightType type = LightType.Directional;
		public Color color = Color.white;
		public float intensity = 1, range = 10, spotAngle = 30;
	}
	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
		public Material material;
		public Vector2 pixelOffset;
	}
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
		public Rect pixelInset;
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;
		public bool playOnAwake = true, loop = true, enableEmission = true;
		public float duration = 5, startSpeed = 5, startSize = 1, startLifetime = 5, emissionRate = 10, playbackSpeed = 1, time;
		public Color startColor = Color.white;
		public int particleCount => 0;
		public bool isPlaying => playing;
		public bool isStopped => !playing;
		public bool isPaused => false;
		public void Play() => playing = true;
		public void Play(bool children) => playing = true;
		public void Stop() => playing = false;
		public void Stop(bool children) => playing = false;
		public void Pause() => playing = false;
		public void Clear() { }
		public void Emit(int n) { }
		public void Simulate(float t) { }
		public bool IsAlive() => playing;
	}
	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
		public float minSize, maxSize, minEnergy, maxEnergy, minEmission, maxEmission;
		public void Emit() { }
		public void Emit(int n) { }
		public void ClearParticles() { }
	}
}
