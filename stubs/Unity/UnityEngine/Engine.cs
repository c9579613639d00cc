// Stand-in for the Unity engine's player loop: object registry, lookups, cloning, messages,
// coroutines, invokes, the scene table and the frame loop. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter Out = Console.Out;
		public static bool QuitRequested;
		public static GameObject Pointed;	// what the finger is over
		public static Vector3 Finger;	// where it is on the screen (Input.mousePosition)
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<(Object o, float at)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal class Inv { public MonoBehaviour owner; public string method; public float at, rate; }
		internal static readonly List<Inv> invokes = new List<Inv>();
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static int defer;

		public static void Print(string s) { Out.WriteLine(s?.Replace("\r", "").Replace("\n", "\\n")); Out.Flush(); }

		// ---- scene table ----
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly List<(int index, bool additive, AsyncOperation op)> loads = new List<(int, bool, AsyncOperation)>();
		internal static int loadedLevel = -1;
		public static int LastScene = -1;	// the scene loaded last, additive or not
		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		// names the loaded scenes do not hold: a lookup gives null for them, not a placeholder, unless the object exists
		static readonly HashSet<string> absent = new HashSet<string>();
		/// Called by a scene builder: NAMES are not in this scene (the code tests their presence).
		public static void Absent(params string[] names) => absent.UnionWith(names);
		public static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
		public static string SceneName(int i) => i >= 0 && i < scenes.Count ? scenes[i].name : "";
		internal static AsyncOperation RequestLoad(int i, bool additive)
		{
			if (i < 0 || i >= scenes.Count) { Print("[Error] scene not in table: " + i); return new AsyncOperation { done = true }; }
			var op = new AsyncOperation(); loads.Add((i, additive, op)); return op;
		}
		static void DoLoads()
		{
			while (loads.Count > 0)
			{
				var (i, additive, op) = loads[0]; loads.RemoveAt(0);
				if (!additive)
				{
					foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
					absent.Clear();
				}
				bool first = loadedLevel < 0;
				if (!additive || first) loadedLevel = i;
				LastScene = i;
				Print($"[scene] {scenes[i].name} ({i})");
				Build(scenes[i].build);
				if (!first) foreach (var b in behaviours.ToArray()) if (!b.destroyed && b.go.activeInHierarchy) Call(b, "OnLevelWasLoaded", i, true, false, false);
				op.done = true;
			}
		}
		/// Runs a builder with Awake/OnEnable held back until all its objects exist (as a scene file loads).
		public static void Build(Action build)
		{
			defer++;
			try { build?.Invoke(); }
			catch (Exception e) { LogException(e); }
			finally { if (--defer == 0) Flush(); }
		}
		static void Flush()
		{
			var l = deferred.ToArray(); deferred.Clear();
			foreach (var b in l) if (!b.destroyed && b.go.activeInHierarchy) Activate(b);
		}
		/// Finds or makes the scene object at a path (made objects count as scene objects; roots kept from earlier scenes are not used).
		public static GameObject Place(string path)
		{
			Transform t = null;
			foreach (var part in path.Split('/'))
			{
				var next = t == null ? objects.FirstOrDefault(g => !g.destroyed && !g.asset && !g.keep && g.transform.parent == null && g.name == part)?.transform : Child(t, part);
				if (next == null) { var g = new GameObject(part) { placeholder = true }; if (t != null) g.transform.SetParent(t, false); next = g.transform; }
				t = next;
			}
			return t.gameObject;
		}
		public static GameObject[] Roots() => objects.Where(g => !g.destroyed && g.transform.parent == null).ToArray();
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); loads.Clear(); scenes.Clear(); absent.Clear();
			Resources.cache.Clear(); loadedLevel = LastScene = -1; Pointed = null; Finger = Vector3.zero; Time.Reset(); Input.Clear(); GUI.clicked.Clear(); PlayerPrefs.Reload(); QuitRequested = false;
			global::SdkPump._queue.Clear();	// SDK answers of an earlier start
		}

		// ---- lookups ----
		static Transform Child(Transform t, string name) => t.kids.FirstOrDefault(k => !k.destroyed && k.go.name == name);
		internal static IEnumerable<GameObject> Walk(GameObject g, bool inactive)
		{
			if (!inactive && !g.selfChain) yield break;
			yield return g;
			foreach (var k in g.transform.kids.ToArray())
				if (inactive || k.go.activeSelf) foreach (var x in Walk(k.go, inactive)) yield return x;
		}
		internal static Transform FindPath(Transform from, string path, bool make)
		{
			var t = from;
			var parts = path.Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				var n = Child(t, parts[i]);
				if (n == null)
				{
					if (!make || parts.Any(p => p.StartsWith("__")) || parts.Skip(i).Any(absent.Contains)) return null;
					for (; i < parts.Length; i++) { var g = new GameObject(parts[i]) { placeholder = true }; g.transform.SetParent(t, false); t = g.transform; }
					return t;
				}
				t = n;
			}
			return t;
		}
		static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
		public static string Path(GameObject g) => g == null ? "" : PathOf(g);
		static bool EndsWith(GameObject g, string[] parts, bool rooted)
		{
			var t = g.transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent) if (t == null || t.gameObject.name != parts[i]) return false;
			return !rooted || t == null;
		}
		/// GameObject.Find without making a placeholder.
		public static GameObject Lookup(string name)
		{
			bool rooted = name.StartsWith("/");
			var parts = name.Trim('/').Split('/');
			var all = objects.Where(g => !g.destroyed && !g.inAsset && EndsWith(g, parts, rooted)).ToList();
			// Unity's GameObject.Find gives only active objects; this falls back to the first
			// inactive match when no active one exists.
			return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
		}
		/// <summary>
		/// Where Unity's GameObject.Find gives null, this makes placeholder objects for a missing
		/// path. It does not do so when a part starts with "__" or a missing part was named by
		/// Absent.
		/// </summary>
		internal static GameObject FindGlobal(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			var g = Lookup(name);
			if (g != null || name.Split('/').Any(p => p.StartsWith("__"))) return g;
			var parts = name.Trim('/').Split('/');
			var top = Lookup(parts[0]);
			if (top == null && absent.Contains(parts[0])) return null;
			top ??= Place(parts[0]);
			return parts.Length == 1 ? top : FindPath(top.transform, string.Join("/", parts.Skip(1)), true)?.gameObject;
		}
		public static Type TypeByName(string name)
		{
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				var t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		// ---- components and lifecycle ----
		static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type> {
			{ typeof(Collider), typeof(BoxCollider) }, { typeof(Renderer), typeof(MeshRenderer) } };
		internal static Component AddFor(GameObject g, Type t)
		{
			if (concrete.TryGetValue(t, out var c)) t = c;
			if (t.IsAbstract || t.IsInterface || !typeof(Component).IsAssignableFrom(t) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
			return Add(g, t);
		}
		internal static Component Add(GameObject g, Type t)
		{
			if (t == null || g.destroyed) return null;
			if (t == typeof(Transform)) return g.transform;
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 }) if (rt != null && g.Find(rt) == null) AddFor(g, rt);
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = g; g.comps.Add(c);
			if (c is MonoBehaviour b) { behaviours.Add(b); if (g.activeInHierarchy) Activate(b); }
			return c;
		}
		internal static void Activate(MonoBehaviour b)
		{
			if (defer > 0) { if (!deferred.Contains(b)) deferred.Add(b); return; }
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false, false, false); }
			if (b.on && !b.destroyed && b.go.activeInHierarchy) Enable(b);
		}
		internal static void Enable(MonoBehaviour b) { if (!b.enabledCalled) { b.enabledCalled = true; Call(b, "OnEnable", null, false, false, false); } }
		internal static void Disable(MonoBehaviour b) { if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable", null, false, false, false); } }
		internal static void Propagate(GameObject g, bool on)
		{
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour b && !b.destroyed)
				{
					if (on) Activate(b);
					else { Disable(b); StopCo(b, x => true); }
				}
			foreach (var k in g.transform.kids.ToArray()) if (k.go.self) Propagate(k.go, on);
		}
		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject g)
			{
				foreach (var k in g.transform.kids.ToArray()) DestroyNow(k.go);
				foreach (var c in g.comps.ToArray()) if (!(c is Transform)) DestroyNow(c);
				g.transform.par?.kids.Remove(g.transform);
				g.transform.par = null;
				objects.Remove(g); g.destroyed = true; g.transform.destroyed = true;
			}
			else if (o is Transform t) DestroyNow(t.go);
			else if (o is Component c)
			{
				if (c is MonoBehaviour b)
				{
					if (b.go.activeInHierarchy) Disable(b);
					StopCo(b, x => true); invokes.RemoveAll(i => i.owner == (object)b);
					if (b.awoken) Call(b, "OnDestroy", null, false, false, false);
					behaviours.Remove(b);
				}
				c.go.comps.Remove(c); c.destroyed = true;
			}
			else o.destroyed = true;
		}

		// ---- cloning (Instantiate) ----
		internal static Object Clone(Object o)
		{
			if (o == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (o is Component c) { var cg = (GameObject)Clone(c.go); return cg.comps[c.go.comps.IndexOf(c)]; }
			if (!(o is GameObject src))
			{
				if (o is Material mat) return new Material(mat) { name = o.name + "(Clone)" };
				var m = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, null);
				m.name = o.name + "(Clone)"; return m;
			}
			var map = new Dictionary<Object, Object>();
			defer++;
			try
			{
				var g = CloneTree(src, null, map);
				g.name = src.name + "(Clone)";
				g.transform.localPosition = src.transform.position; g.transform.localRotation = src.transform.rotation;
				foreach (var kv in map) if (kv.Key is Component oc) CopyFields(oc, (Component)kv.Value, map);
				return g;
			}
			finally { if (--defer == 0) Flush(); }
		}
		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { self = s.self, placeholder = s.placeholder, tag = s.tag, layer = s.layer };
			map[s] = g; map[s.transform] = g.transform;
			var t = g.transform; t.localPosition = s.transform.localPosition; t.localRotation = s.transform.localRotation; t.localScale = s.transform.localScale;
			if (parent != null) { t.par = parent; parent.kids.Add(t); }
			foreach (var c in s.comps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g; g.comps.Add(n); map[c] = n;
				if (c is Behaviour b) ((Behaviour)n).on = b.on;
			}
			foreach (var k in s.transform.kids) CloneTree(k.go, t, map);
			foreach (var c in g.comps) if (c is MonoBehaviour b) { behaviours.Add(b); if (g.activeInHierarchy) Activate(b); }
			return g;
		}
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] Serialized(Type t)
		{
			if (fieldCache.TryGetValue(t, out var r)) return r;
			var l = new List<FieldInfo>();
			for (var x = t; x != null && x != typeof(Object); x = x.BaseType)
				foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.IsInterface && !f.FieldType.IsArray) continue;
					var ft = f.FieldType; bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
					if (ft.IsGenericType && !list) continue;
					if (x.Namespace == "UnityEngine") { l.Add(f); continue; }
					// Unity's rule: public or [SerializeField] fields of serializable types; the rest keep their initial values
					if (!ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !ft.IsArray && !list) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField))) l.Add(f);
				}
			return fieldCache[t] = l.ToArray();
		}
		static object Map(object v, Dictionary<Object, Object> map) => v is Object o && map.TryGetValue(o, out var m) ? m : v;
		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			if (s is Transform) return;
			foreach (var f in Serialized(s.GetType()))
			{
				var v = f.GetValue(s);
				if (v is Array a)
				{
					var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) n.SetValue(Map(a.GetValue(i), map), i);
					v = n;
				}
				else if (v is IList l && v.GetType().IsGenericType)
				{
					var n = (IList)Activator.CreateInstance(v.GetType());
					foreach (var e in l) n.Add(Map(e, map));
					v = n;
				}
				else v = Map(v, map);
				f.SetValue(d, v);
			}
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Methods(Type t, string name)
		{
			if (methodCache.TryGetValue((t, name), out var r)) return r;
			var l = new List<MethodInfo>();
			for (var x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
				foreach (var m in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod && !l.Any(e => e.GetBaseDefinition() == m.GetBaseDefinition())) l.Add(m);
			return methodCache[(t, name)] = l.ToArray();
		}
		/// Calls a message method by name; returns its result (started as a coroutine when asked). Missing: NoReceiver.
		internal static readonly object NoReceiver = new object();
		internal static object Call(MonoBehaviour b, string name, object arg, bool hasArg, bool asCoroutine, bool throwErrors)
		{
			var ms = Methods(b.GetType(), name);
			if (ms.Length == 0) return NoReceiver;
			MethodInfo m = null;
			if (hasArg) m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)));
			m ??= ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 1);
			if (m == null) return NoReceiver;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { hasArg && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg)) ? arg : Default(ps[0].ParameterType) };
			try
			{
				var r = m.Invoke(b, args);
				if (asCoroutine && r is IEnumerator e) StartCo(b, e, name);
				return r;
			}
			catch (TargetInvocationException e) { if (throwErrors) throw e.InnerException; LogException(e.InnerException); return null; }
		}
		static object Default(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;
		internal static void Send(GameObject g, string name, object arg, bool hasArg, bool require)
		{
			if (g == null) return;
			bool any = false;
			foreach (var c in g.comps.ToArray())
				if (c is MonoBehaviour b && !b.destroyed && Call(b, name, arg, hasArg, true, false) != NoReceiver) any = true;
			if (!any && require) Print($"[Error] SendMessage {name} has no receiver on {Path(g)}");
		}
		public static void LogException(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim() ?? "";
			Print($"[Exception] {e.GetType().Name}: {e.Message} {at}");
		}

		// ---- coroutines and invokes ----
		internal static Coroutine StartCo(MonoBehaviour b, IEnumerator e, string method)
		{
			var c = new Coroutine { owner = b, method = method, root = e };
			if (e == null) { c.done = true; return c; }
			c.stack.Push(e); coroutines.Add(c);
			Step(c);
			return c;
		}
		internal static void StopCo(MonoBehaviour b, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.ToArray()) if (c.owner == (object)b && which(c)) { c.done = true; coroutines.Remove(c); }
		}
		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				var e = c.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception x) { LogException(x); more = false; c.stack.Clear(); }
				if (!more) { if (c.stack.Count > 0) c.stack.Pop(); if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); } continue; }
				var y = e.Current;
				if (y is IEnumerator n) { c.stack.Push(n); continue; }
				c.wait = y; c.frame = Time.frameCount;
				if (y is WaitForSeconds w) c.until = Time.time + w.s;
				return;
			}
		}
		static bool Ready(Coroutine c, bool endOfFrame)
		{
			var w = c.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is Coroutine o) return o.done;
			if (w is AsyncOperation a) return a.isDone;
			if (w is WWW r) return r.isDone;
			if (c.frame >= Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= c.until - 1e-5f;
			return true;
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (Ready(c, endOfFrame)) Step(c);
			}
		}
		static void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.time < i.at - 1e-5f) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				Call(i.owner, i.method, null, false, true, false);
			}
		}

		// ---- the frame ----
		static void Each(string m)
		{
			foreach (var b in behaviours.ToArray())
				if (!b.destroyed && b.started && b.isActiveAndEnabled) Call(b, m, null, false, false, false);
		}
		public static void Frame()
		{
			Time.Advance();
			for (bool again = true; again;)
			{
				again = false;
				foreach (var b in behaviours.ToArray())
					if (!b.started && !b.destroyed && b.awoken && b.isActiveAndEnabled) { b.started = true; again = true; Call(b, "Start", null, false, true, false); }
			}
			// Runs once per frame here; Unity calls FixedUpdate on its fixed timestep, so it can
			// run zero or several times in one frame.
			Each("FixedUpdate");
			Each("Update");
			RunInvokes();
			RunCoroutines(false);
			Each("LateUpdate");
			foreach (var c in Camera.allCameras) Send(c.gameObject, "OnPreRender", null, false, false);	// each camera renders
			Each("OnGUI");
			GUI.clicked.Clear();
			RunCoroutines(true);
			// Objects come out here after LateUpdate, OnGUI and end-of-frame coroutines, so a
			// behaviour destroyed during Update still gets those calls this frame. Unity removes
			// such objects before rendering.
			foreach (var d in destroyQueue.ToArray())
				if (Time.time >= d.at - 1e-5f) { destroyQueue.Remove(d); DestroyNow(d.o); }
			WWW.WaitPending();
			DoLoads();
		}
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void Broadcast(string m, object arg)
		{
			foreach (var b in behaviours.ToArray()) if (!b.destroyed && b.go.activeInHierarchy) Call(b, m, arg, arg != null, false, false);
		}
	}
}
