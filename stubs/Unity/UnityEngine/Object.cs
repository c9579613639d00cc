// Stand-in for the Unity engine: Object, GameObject, Component, Transform and the script base classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string nm = "";
		static int nextId = 1;
		[NonSerialized] int id = nextId++;
		public virtual string name { get => nm; set => nm = value ?? ""; }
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
		public static void DontDestroyOnLoad(Object o)
		{
			var g = o as GameObject ?? (o as Component)?.gameObject;
			// In this stub, a child object or component marks its root as kept, whereas Unity only
			// honours DontDestroyOnLoad for root objects and warns otherwise.
			if (g != null) g.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object o, Vector3 pos, Quaternion rot)
		{
			var c = Engine.Clone(o);
			var t = (c as GameObject)?.transform ?? (c as Component)?.transform;
			if (t != null) { t.position = pos; t.rotation = rot; }
			return c;
		}
		public static T Instantiate<T>(T o) where T : Object => (T)Engine.Clone(o);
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

		public Component AddComponent(Type t) => Engine.Add(this, t);
		public T AddComponent<T>() where T : Component => (T)Engine.Add(this, typeof(T));

		internal Component Find(Type t) { foreach (var c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c; return null; }
		/// <summary>
		/// A GameObject flagged as placeholder gets a new component of the asked type instead of
		/// null in this stub. Unity's GetComponent never adds components. GetComponentInChildren
		/// below falls back the same way.
		/// </summary>
		public Component GetComponent(Type t) => Find(t) ?? (placeholder ? Engine.AddFor(this, t) : null);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) { var t = Engine.TypeByName(type); return t == null ? null : GetComponent(t); }
		public T[] GetComponents<T>() => comps.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
		public Component GetComponentInChildren(Type t)
		{
			foreach (var g in Engine.Walk(this, false)) { var c = g.Find(t); if (c != null) return c; }
			return placeholder ? Engine.AddFor(this, t) : null;
		}
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Engine.Walk(this, includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

		public void SendMessage(string m) => Engine.Send(this, m, null, false, false);
		public void SendMessage(string m, object a) => Engine.Send(this, m, a, true, false);
		public void SendMessage(string m, SendMessageOptions o) => Engine.Send(this, m, null, false, o == SendMessageOptions.RequireReceiver);
		public void SendMessage(string m, object a, SendMessageOptions o) => Engine.Send(this, m, a, true, o == SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string m) => BroadcastMessage(m, null, SendMessageOptions.DontRequireReceiver);
		/// <summary>
		/// In this stub, the options argument is ignored and every object reached by the walk is
		/// sent the message without requiring a receiver, whereas Unity honours RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string m, object a, SendMessageOptions o) { foreach (var g in Engine.Walk(this, false)) Engine.Send(g, m, a, a != null, false); }

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public Camera camera => GetComponent<Camera>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		public static GameObject Find(string name) => Engine.FindGlobal(name);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go?.name; set { if (go != null) go.name = value; } }
		public string tag { get => go.tag; set => go.tag = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
		public void SendMessage(string m) => go.SendMessage(m);
		public void SendMessage(string m, object a) => go.SendMessage(m, a);
		public Renderer renderer => go.renderer;
		public Collider collider => go.collider;
		public Rigidbody rigidbody => go.rigidbody;
		public Animation animation => go.animation;
		public Camera camera => go.camera;
		public ParticleSystem particleSystem => go.particleSystem;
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
		public Coroutine StartCoroutine(IEnumerator e) => Engine.StartCo(this, e, null);
		public Coroutine StartCoroutine(string m) => StartCoroutine(m, null);
		public Coroutine StartCoroutine(string m, object arg)
		{
			var r = Engine.Call(this, m, arg, arg != null, false, false);
			return r is IEnumerator e ? Engine.StartCo(this, e, m) : null;
		}
		public void Invoke(string m, float t) => Engine.invokes.Add(new Engine.Inv { owner = this, method = m, at = Time.time + t, rate = -1 });
		public bool IsInvoking(string m) => Engine.invokes.Exists(i => i.owner == this && i.method == m);
		public static void print(object o) => Debug.Log(o);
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

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string m) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type a) { m_Type0 = a; }
	}
}
