// Stand-in for the Unity engine: Object, GameObject, Component, Transform and the script base classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string nm = "";
		static int nextId = 1;
		[NonSerialized] int id = nextId++;
		public HideFlags hideFlags;
		public virtual string name { get => nm; set => nm = value ?? ""; }
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().Name + ")";
		public override bool Equals(object o) => o is Object x ? this == x : o == null && destroyed;
		public override int GetHashCode() => id;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);

		public static void Destroy(Object o) => Destroy(o, 0);
		public static void Destroy(Object o, float t) { if (!Dead(o)) Engine.destroyQueue.Add((o, Time.time + t)); }
		public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
		public static void DestroyImmediate(Object o, bool allowAssets) => Engine.DestroyNow(o);
		public static void DontDestroyOnLoad(Object o)
		{
			var g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object o) => Engine.Clone(o);
		public static Object Instantiate(Object o, Vector3 pos, Quaternion rot)
		{
			var c = Engine.Clone(o);
			var t = (c as GameObject)?.transform ?? (c as Component)?.transform;
			if (t != null) { t.position = pos; t.rotation = rot; }
			return c;
		}
		public static T Instantiate<T>(T o) where T : Object => (T)Engine.Clone(o);
		public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type t)
		{
			var r = new List<Object>();
			foreach (var g in Engine.objects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (t.IsAssignableFrom(typeof(GameObject))) r.Add(g);
				foreach (var c in g.comps) if (t.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
			}
			var a = (Object[])Array.CreateInstance(t, r.Count); r.CopyTo(a); return a;	// typed as asked, as Unity's is
		}
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true, keep, placeholder, asset;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform(); transform.go = this; comps.Add(transform);
			Engine.objects.Add(this);
			foreach (var t in components) AddComponent(t);
		}
		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && !asset && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool selfChain => self && (transform.parent == null || transform.parent.gameObject.selfChain);
		internal bool inAsset => transform.root.gameObject.asset;
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool v)
		{
			if (self == v || destroyed) return;
			bool before = activeInHierarchy; self = v;
			if (activeInHierarchy != before) Engine.Propagate(this, !before);
		}
		public void SetActiveRecursively(bool v) { foreach (Transform c in transform) c.gameObject.SetActiveRecursively(v); SetActive(v); }
		public bool CompareTag(string t) => tag == t;

		public Component AddComponent(Type t) => Engine.Add(this, t);
		public T AddComponent<T>() where T : Component => (T)Engine.Add(this, typeof(T));
		public Component AddComponent(string type) => Engine.Add(this, Engine.TypeByName(type));

		internal Component Find(Type t) { foreach (var c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c; return null; }
		public Component GetComponent(Type t) => Find(t) ?? (placeholder ? Engine.AddFor(this, t) : null);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) { var t = Engine.TypeByName(type); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type t) => comps.Where(c => !c.destroyed && t.IsInstanceOfType(c)).ToArray();
		public T[] GetComponents<T>() => comps.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
		public Component GetComponentInChildren(Type t)
		{
			foreach (var g in Engine.Walk(this, false)) { var c = g.Find(t); if (c != null) return c; }
			return placeholder ? Engine.AddFor(this, t) : null;
		}
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
		public Component[] GetComponentsInChildren(Type t, bool includeInactive = false) => Engine.Walk(this, includeInactive).SelectMany(g => g.GetComponents(t)).ToArray();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Engine.Walk(this, includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		public Component[] GetComponentsInChildren(Type t) => GetComponentsInChildren(t, false);
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

		public void SendMessage(string m) => Engine.Send(this, m, null, false, false);
		public void SendMessage(string m, object a) => Engine.Send(this, m, a, true, false);
		public void SendMessage(string m, SendMessageOptions o) => Engine.Send(this, m, null, false, o == SendMessageOptions.RequireReceiver);
		public void SendMessage(string m, object a, SendMessageOptions o) => Engine.Send(this, m, a, true, o == SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string m) => BroadcastMessage(m, null, SendMessageOptions.DontRequireReceiver);
		public void BroadcastMessage(string m, object a) => BroadcastMessage(m, a, SendMessageOptions.DontRequireReceiver);
		public void BroadcastMessage(string m, SendMessageOptions o) => BroadcastMessage(m, null, o);
		public void BroadcastMessage(string m, object a, SendMessageOptions o) { foreach (var g in Engine.Walk(this, false)) Engine.Send(g, m, a, a != null, false); }
		public void SendMessageUpwards(string m, object a = null, SendMessageOptions o = SendMessageOptions.DontRequireReceiver) { for (var t = transform; t != null; t = t.parent) Engine.Send(t.gameObject, m, a, a != null, false); }

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public GUIText guiText => GetComponent<GUIText>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Light light => GetComponent<Light>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		public static GameObject Find(string name) => Engine.FindGlobal(name);
		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == tag).ToArray();
		public static GameObject CreatePrimitive(PrimitiveType t)
		{
			var g = new GameObject(t.ToString()); g.AddComponent<MeshFilter>(); g.AddComponent<MeshRenderer>();
			if (t == PrimitiveType.Sphere) g.AddComponent<SphereCollider>(); else if (t == PrimitiveType.Capsule) g.AddComponent<CapsuleCollider>(); else g.AddComponent<BoxCollider>();
			return g;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go?.name; set { if (go != null) go.name = value; } }
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string t) => go.tag == t;
		public Component GetComponent(Type t) => go.GetComponent(t);
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(string t) => go.GetComponent(t);
		public Component[] GetComponents(Type t) => go.GetComponents(t);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public Component GetComponentInChildren(Type t) => go.GetComponentInChildren(t);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public Component[] GetComponentsInChildren(Type t, bool inactive = false) => go.GetComponentsInChildren(t, inactive);
		public T[] GetComponentsInChildren<T>(bool inactive = false) => go.GetComponentsInChildren<T>(inactive);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
		public void SendMessage(string m) => go.SendMessage(m);
		public void SendMessage(string m, object a) => go.SendMessage(m, a);
		public void SendMessage(string m, SendMessageOptions o) => go.SendMessage(m, o);
		public void SendMessage(string m, object a, SendMessageOptions o) => go.SendMessage(m, a, o);
		public void BroadcastMessage(string m) => go.BroadcastMessage(m);
		public void BroadcastMessage(string m, object a) => go.BroadcastMessage(m, a);
		public void BroadcastMessage(string m, object a, SendMessageOptions o) => go.BroadcastMessage(m, a, o);
		public void SendMessageUpwards(string m, object a = null, SendMessageOptions o = SendMessageOptions.DontRequireReceiver) => go.SendMessageUpwards(m, a, o);
		public Renderer renderer => go.renderer;
		public Collider collider => go.collider;
		public Rigidbody rigidbody => go.rigidbody;
		public Animation animation => go.animation;
		public AudioSource audio => go.audio;
		public Camera camera => go.camera;
		public GUIText guiText => go.guiText;
		public ParticleSystem particleSystem => go.particleSystem;
		public Light light => go.light;
		public ParticleEmitter particleEmitter => go.particleEmitter;
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool on = true;
		public virtual bool enabled { get => on; set => on = value; }
		public bool isActiveAndEnabled => on && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, enabledCalled, started;
		public override bool enabled
		{
			get => on;
			set { if (on == value) return; on = value; if (awoken && go.activeInHierarchy) { if (value) Engine.Enable(this); else Engine.Disable(this); } }
		}
		public bool useGUILayout = true;
		public Coroutine StartCoroutine(IEnumerator e) => Engine.StartCo(this, e, null);
		public Coroutine StartCoroutine(string m) => StartCoroutine(m, null);
		public Coroutine StartCoroutine(string m, object arg)
		{
			var r = Engine.Call(this, m, arg, arg != null, false, false);
			return r is IEnumerator e ? Engine.StartCo(this, e, m) : null;
		}
		public Coroutine StartCoroutine_Auto(IEnumerator e) => StartCoroutine(e);
		public void StopCoroutine(string m) => Engine.StopCo(this, c => c.method == m);
		public void StopCoroutine(IEnumerator e) => Engine.StopCo(this, c => c.root == e);
		public void StopCoroutine(Coroutine co) => Engine.StopCo(this, c => c == co);
		public void StopAllCoroutines() => Engine.StopCo(this, c => true);
		public void Invoke(string m, float t) => Engine.invokes.Add(new Engine.Inv { owner = this, method = m, at = Time.time + t, rate = -1 });
		public void InvokeRepeating(string m, float t, float rate) => Engine.invokes.Add(new Engine.Inv { owner = this, method = m, at = Time.time + t, rate = rate });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == (object)this);
		public void CancelInvoke(string m) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == m);
		public bool IsInvoking() => Engine.invokes.Any(i => i.owner == (object)this);
		public bool IsInvoking(string m) => Engine.invokes.Any(i => i.owner == (object)this && i.method == m);
		public static void print(object o) => Debug.Log(o);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner; internal string method; internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done; internal object wait; internal int frame; internal float until;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type a) { m_Type0 = a; }
		public RequireComponent(Type a, Type b) { m_Type0 = a; m_Type1 = b; }
		public RequireComponent(Type a, Type b, Type c) { m_Type0 = a; m_Type1 = b; m_Type2 = c; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string m) { } }
}
