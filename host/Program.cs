// The start: plays Unity's part. Holds the scene table, loads scene 0 and runs typed commands, one a line.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Host
{
	static TextWriter output = Console.Out;

	// Build order; each builder makes the objects whose scripts that scene starts and that nothing else creates.
	static readonly (string name, Action build)[] scenes = {
		("Init", () => Add<InitLevelManager>("InitLevelManager").splash = new Texture2D(2, 2)),
		("Top", () => BuildTop()),
		("Opening", () => BuildOpening()),
		("Loading", () => BuildLoading()),
		("Menu", () => BuildMenu()),
		("MainGame", () => BuildMainGame()),
		("FeverGame", () => BuildFeverGame()),
		("SerifTest", () => BuildSerifTest()),
		("MainGameSerifTest", () => BuildMainGameSerifTest()),
		("ClippingTest", () => BuildClippingTest()),
	};
	// Each scene's objects, in a file of its own (Scenes*.cs).
	static partial void BuildTop();
	static partial void BuildOpening();
	static partial void BuildLoading();
	static partial void BuildMenu();
	static partial void BuildMainGame();
	static partial void BuildFeverGame();
	static partial void BuildSerifTest();
	static partial void BuildMainGameSerifTest();
	static partial void BuildClippingTest();

	/// Places the object at PATH and gives it a component, by type or by type name (none when the type does not exist yet).
	static T Add<T>(string path) where T : Component => Engine.Place(path).AddComponent<T>();
	/// A button: UIButtonMessage sending METHOD to TARGET (itself when null).
	static UIButtonMessage Button(string path, GameObject target, string method)
	{
		var b = Add<UIButtonMessage>(path); b.target = target; b.functionName = method; return b;
	}
	/// An events block (EventsHeld) at PATH: its banner template, which the banners are cloned from, is a button opening the event.
	static void Banners(string path) => Button(path + "/DraggablePanel/Grid/EventButton_01", Add<EventsHeld>(path).gameObject, "EventOpenWindow");
	/// A dialog (Dialog, DialogHelp, ...) at PATH with the widgets BaseDialog binds by name; hidden by its Awake.
	static T AddDialog<T>(string path) where T : BaseDialog
	{
		Add<UISlicedSprite>(path + "/base"); Add<UILabel>(path + "/text_title"); Add<UILabel>(path + "/text");
		foreach (var s in new[] { "left", "right" })
		{
			Add<UISprite>(path + "/btn_" + s); Add<UIButtonMessage>(path + "/btn_" + s);
			Add<UISprite>(path + "/btn_" + s + "_text"); Add<UILabel>(path + "/btn_" + s + "_text_Label");
		}
		return Add<T>(path);
	}
	static Component Add(string path, string type)
	{
		var g = Engine.Place(path); var t = Engine.TypeByName(type);
		return t == null ? null : g.GetComponent(t) ?? g.AddComponent(t);
	}

	public static void Main() => Run(Console.In, Console.Out);

	/// Starts the game (scene 0) and runs the commands read from INPUT until quit or end of input.
	public static void Run(TextReader input, TextWriter output)
	{
		Start(output);
		string line;
		while ((line = input.ReadLine()) != null && Execute(line)) { }
		Engine.Broadcast("OnApplicationQuit", null);
		output.Flush();
	}

	/// Fresh engine, scene table, scene 0 loaded and a few frames run (Init hands on to the next scene).
	public static void Start(TextWriter output)
	{
		Host.output = output;
		Engine.Reset();
		Engine.Out = output;
		foreach (var (name, build) in scenes) Engine.AddScene(name, build);
		Application.LoadLevel(0);
		Engine.Frames(3);
	}

	static GameObject Find(string path)
	{
		var g = Engine.Lookup(path);
		if (g == null) output.WriteLine("[host] not found: " + path);
		else if (!g.activeInHierarchy) { output.WriteLine("[host] inactive: " + path); return null; }
		return g;
	}

	/// Runs one command; false when the run should end.
	public static bool Execute(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return true;
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		try { return Run(cmd, rest, line); }
		catch (Exception e) { output.WriteLine($"[host] {line}: {e.Message}"); return true; }
		finally { output.Flush(); }
	}

	static bool Run(string cmd, string rest, string line)
	{
		GameObject g;
		switch (cmd)
		{
			case "load":
				if (int.TryParse(rest, out int i)) Application.LoadLevel(i); else Application.LoadLevel(rest);
				Engine.Frames(2); break;
			case "frames": Engine.Frames(int.Parse(rest)); break;
			case "wait": Engine.Frames((int)Math.Ceiling(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture) / Time.Step)); break;
			case "tap":
			{
				if ((g = Find(rest)) == null) break;
				// the game locks input by switching colliders off: NGUI's raycast then misses the object
				if (g.GetComponents<Collider>().Any(c => !c.enabled)) { output.WriteLine("[host] collider off: " + rest); break; }
				// pressed on PATH; where `point` names another object, the finger moves there while held (a drag)
				var to = Engine.Pointed; bool drag = to != null && to != g;
				Vector3 from = Engine.Finger = OnScreen(g);
				g.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				for (int n = 1; drag && n <= 3; n++)
				{
					var f = Engine.Finger; Engine.Finger = Vector3.Lerp(from, OnScreen(to), n / 3f) + (n < 3 ? Vector3.up : Vector3.zero);
					g.SendMessage("OnDrag", (Vector2)(Engine.Finger - f), SendMessageOptions.DontRequireReceiver); Engine.Frame();
				}
				g.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				if (!drag) g.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				else Engine.Pointed = null;	// the finger lifts off
				Engine.Frame(); break;
			}
			case "send":
			{
				var p = SplitPaths(rest);
				if (p == null || (g = Find(p.Value.path)) == null) break;
				if (p.Value.arg == null) g.SendMessage(p.Value.method, SendMessageOptions.DontRequireReceiver);
				else { var a = Find(p.Value.arg); if (a == null) break; g.SendMessage(p.Value.method, a, SendMessageOptions.DontRequireReceiver); }
				Engine.Frame(); break;
			}
			case "type":
			{
				var (path, text) = SplitText(rest);
				if ((g = Find(path)) == null) break;
				var t = Engine.TypeByName("UIInput"); var c = t == null ? null : g.GetComponent(t);
				if (c == null) { output.WriteLine("[host] no UIInput: " + path); break; }
				Set(c, "text", text);
				Engine.Frame(); break;
			}
			case "key":
				if (!Enum.TryParse(rest, true, out KeyCode k)) { output.WriteLine("[host] no key: " + rest); break; }
				Input.Press(k); Engine.Frames(2); break;
			case "point": if ((Engine.Pointed = rest.Length == 0 ? null : Find(rest)) != null) Engine.Finger = OnScreen(Engine.Pointed); break;
			case "hit":
			{
				var two = Split2(rest);
				var (path, other) = two.Length == 2 ? (two[0], two[1]) : (rest, "");
				GameObject o;
				if ((g = Find(path)) == null || (o = Find(other)) == null) break;
				Collider gc = g.GetComponent<Collider>(), oc = o.GetComponent<Collider>();
				if (gc == null || oc == null) { output.WriteLine("[host] no collider"); break; }
				if (gc.isTrigger || oc.isTrigger) { g.SendMessage("OnTriggerEnter", oc, SendMessageOptions.DontRequireReceiver); o.SendMessage("OnTriggerEnter", gc, SendMessageOptions.DontRequireReceiver); }
				else { g.SendMessage("OnCollisionEnter", new Collision(oc), SendMessageOptions.DontRequireReceiver); o.SendMessage("OnCollisionEnter", new Collision(gc), SendMessageOptions.DontRequireReceiver); }
				Engine.Frame(); break;
			}
			case "gui": GUI.Click(rest); Engine.Frame(); break;
			case "show": foreach (var r in Roots(rest)) Show(r); break;
			case "tree": foreach (var r in Roots(rest)) Tree(r, 0); break;
			case "scene": output.WriteLine($"[scene] {Engine.SceneName(Engine.LastScene)} ({Engine.LastScene})"); break;
			case "quit": return false;
			default: output.WriteLine("[host] unknown command: " + line); break;
		}
		return !Engine.QuitRequested;
	}

	// "PATH METHOD [ARGPATH]": METHOD is the first word after a path that names an existing object.
	static (string path, string method, string arg)? SplitPaths(string s)
	{
		var w = s.Split(' ');
		for (int n = w.Length - 1; n >= 1; n--)
		{
			var path = string.Join(" ", w.Take(n));
			if (Engine.Lookup(path) == null) continue;
			var arg = n + 1 < w.Length ? string.Join(" ", w.Skip(n + 1)) : null;
			return (path, w[n], arg);
		}
		output.WriteLine("[host] not found: " + s); return null;
	}
	// "PATH TEXT": the longest leading words that name an existing object.
	static (string, string) SplitText(string s)
	{
		var w = s.Split(' ');
		for (int n = w.Length; n >= 1; n--) { var p = string.Join(" ", w.Take(n)); if (Engine.Lookup(p) != null) return (p, string.Join(" ", w.Skip(n))); }
		return (s, "");
	}
	// "PATH OTHERPATH" (paths may hold spaces): split where both halves name objects.
	static string[] Split2(string s)
	{
		var w = s.Split(' ');
		for (int n = 1; n < w.Length; n++)
		{
			string a = string.Join(" ", w.Take(n)), b = string.Join(" ", w.Skip(n));
			if (Engine.Lookup(a) != null && Engine.Lookup(b) != null) return new[] { a, b };
		}
		return new[] { s };
	}

	/// Where G shows on the screen: through the camera above it (else the first camera).
	static Vector3 OnScreen(GameObject g)
	{
		Camera c = null;
		for (var t = g.transform; t != null && c == null; t = t.parent) c = t.gameObject.GetComponents<Camera>().FirstOrDefault();
		c ??= Camera.allCameras.FirstOrDefault();
		var p = c != null ? c.WorldToScreenPoint(g.transform.position) : g.transform.position;
		return new Vector3(p.x, p.y, 0);
	}
	static GameObject[] Roots(string path)
	{
		if (path.Length > 0) { var g = Find(path); return g == null ? new GameObject[0] : new[] { g }; }
		return Engine.Roots();
	}
	static object Get(object o, string name)
	{
		var t = o.GetType();
		return t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(o) ?? t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(o);
	}
	static void Set(object o, string name, object v)
	{
		var t = o.GetType(); var p = t.GetProperty(name);
		if (p != null) p.SetValue(o, v); else t.GetField(name)?.SetValue(o, v);
	}
	static bool Is(object o, string type) { for (var t = o.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true; return false; }
	static void Show(GameObject g)
	{
		if (!g.activeInHierarchy) return;
		foreach (var c in g.GetComponents<Component>())
		{
			if ((c as Behaviour)?.enabled == false) continue;	// a disabled widget is not drawn
			if (Is(c, "NumberFont")) output.WriteLine($"number {Engine.Path(g)}: {Get(c, "Value")}");
			else if (Is(c, "UILabel")) output.WriteLine($"label {Engine.Path(g)}: {Get(c, "text")?.ToString().Replace("\n", "\\n")}");
			else if (Is(c, "UISprite")) output.WriteLine($"sprite {Engine.Path(g)}: {Get(c, "spriteName")}");
		}
		foreach (Transform k in g.transform) Show(k.gameObject);
	}
	static void Tree(GameObject g, int depth)
	{
		var comps = string.Join(", ", g.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name + (c is Collider { isTrigger: true } ? " (trigger)" : "")));
		output.WriteLine($"{new string(' ', depth * 2)}{g.name}{(g.activeSelf ? "" : " (off)")}{(comps.Length > 0 ? " [" + comps + "]" : "")}");
		foreach (Transform k in g.transform) Tree(k.gameObject, depth + 1);
	}
}
