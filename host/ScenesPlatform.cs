// The phone's services as their scenes hold them: the ads / analytics object of the start and the record menu;
// the small UI and effect helpers and the developers' debug pieces of Menu and MainGame.
// The first two are made afresh (not found by path), as a scene makes its copy beside the one an earlier scene kept.
using System.Linq;
using UnityEngine;

public static partial class Host
{
	/// Top: the ad handler and the analytics on one object, kept across loads (NoahHandler's Awake).
	static void PlatformTop() { var g = new GameObject("SDK"); g.AddComponent<NoahHandler>(); g.AddComponent<ToastControl>(); }

	/// The record menu, one copy kept across loads (DontDestroyREC): its camera and a button for each recController method.
	static void PlatformRec()
	{
		var g = new GameObject("REC");
		GameObject Kid(string name) { var k = new GameObject(name); k.transform.parent = g.transform; return k; }
		g.AddComponent<DontDestroyREC>();
		var rec = g.AddComponent<recController>();
		rec.recNguiCamera = Kid("RecCamera").AddComponent<Camera>();	// a name of its own: the scenes' code finds its "Camera" by name
		rec.recNguiCamera.gameObject.AddComponent<CaptureFrame>();
		string[] names = { "RecordMenu", "Start", "AllView", "View", "Pause", "Resume", "Back", "Stop" };	// REC_INDEX_TYPE order
		rec.btnObj = names.Select(n =>
		{
			var b = Kid(n + "Button").AddComponent<UIButtonMessage>(); b.target = g; b.functionName = n + "Button";
			return b.gameObject.AddComponent<UIButton>();
		}).ToArray();
		rec.menuRec = rec.btnObj[0].gameObject;
		rec.menuRec.AddComponent<recDrag>();
	}

	/// Menu: the footer's base, stretched to the screen's width (FullSizeScript knows it by name).
	static void PlatformMenu() { Add<UISprite>(MenuUI + "MENU_TAB/Footer/Foot_base"); Add<FullSizeScript>(MenuUI + "MENU_TAB/Footer/Foot_base"); }

	/// MainGame: a glow plane facing the camera, switched on after 2.5 s and off 2 s later; the developers' screen capture
	/// and file upload beside DebugInfo; the physics tuner (its Rigidbody and collider are the scene's).
	static void PlatformMainGame()
	{
		var glow = Engine.Place("EFF_glow"); Engine.Place("EFF_glow/plane"); glow.SetActive(false);
		glow.AddComponent<GlowPlaneOrient>(); glow.AddComponent<DelayedDeactivation>();
		Add<TheGreatActivator>("EFF_activator").targets = new[] { glow };
		Add<RaldanoCapture>("DebugInfo"); Add<RaldanoFileUpload>("DebugInfo");
		Add<PhysicCheckScript>("PhysicCheck");
	}
}
