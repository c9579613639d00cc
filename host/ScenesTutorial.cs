// The tutorial prefabs (Resources): TUTORIAL_MENU (DialogTutorial, Menu) and TUTORIAL_MAIN / TUTORIAL_MAINpanel (TutorialState, MainGame):
// the panels "menu_stepN/stepN_i" with their next button, the touch barriers, the guide character and the skip menu.
using UnityEngine;

public static partial class Host
{
	/// Each chapter's panel count: DialogTutorial's steps 0, 1, 3, 5, 7, 8; TutorialState's steps 2, 4, 6.
	static readonly (int step, int count)[] menuSteps = { (0, 6), (1, 12), (3, 7), (5, 6), (7, 6), (8, 1) }, mainSteps = { (2, 17), (4, 8), (6, 12) };

	/// <summary>
	/// Binds TUTORIAL_MENU's panels: for each (step, count) pair in menuSteps, panels step{s}_0
	/// through step{s}_{count-1} get a next button, its collider and sprite, and a text label; step
	/// 1 with 12 panels gives menu_step1/step1_0 through step1_11.
	/// </summary>
	static void TutorialMenuPrefab()
	{
		const string p = "prefab/TUTORIAL_MENU";
		var root = (GameObject)Resources.Load(p);
		root.GetComponent<DialogTutorial>();
		foreach (var (s, n) in menuSteps)
			for (int i = 0; i < n; i++)
			{
				string w = $"menu_step{s}/step{s}_{i}/";
				// Every next button messages the prefab's root object, with the handler named by
				// the step, so a panel of step 3 calls ButtonEventStep3.
				var b = InPrefab<UIButtonMessage>(p, w + "button_next"); b.target = root; b.functionName = "ButtonEventStep" + s;
				InPrefab<BoxCollider>(p, w + "button_next"); InPrefab<UISprite>(p, w + "button_next/sprite_button"); InPrefab<UILabel>(p, w + "window_text/text_00");
			}
		// Besides the panels: the barriers' background, three extra barrier colliders, the five
		// edge barriers, and the guide character's eye, mouth and effect.
		InPrefab<UISprite>(p, "ColliderBarrier/Background");
		foreach (var n in new[] { "04", "05", "race" }) InPrefab<BoxCollider>(p, "ColliderBarrier_" + n);
		foreach (var n in new[] { "top", "bottom", "left", "right", "center" }) { InPrefab<UISprite>(p, $"ColliderBarrier_edge/{n}_Background"); InPrefab<BoxCollider>(p, $"ColliderBarrier_edge/{n}_Background"); }
		InPrefab<Animation>(p, "chara/eye"); InPrefab<Animation>(p, "chara/mouth"); InPrefab<Transform>(p, "chara/eff_chara");
	}

	/// <summary>
	/// Binds TUTORIAL_MAIN the same way from mainSteps, but each panel gets only its next button
	/// (ButtonEventNextStep plus the step) and its text label.
	/// </summary>
	static void TutorialMainPrefabs()
	{
		const string p = "prefab/TUTORIAL_MAIN";
		var root = (GameObject)Resources.Load(p);
		var ts = root.GetComponent<TutorialState>();
		foreach (var (s, n) in mainSteps)
			for (int i = 0; i < n; i++)
			{
				string w = $"menu_step{s}/step{s}_{i}/";
				var b = InPrefab<UIButtonMessage>(p, w + "button_next"); b.target = root; b.functionName = "ButtonEventNextStep" + s;
				InPrefab<UILabel>(p, w + "window_text/text_00");
			}
		// The skip menu is text_00's grandparent: text_00 sits under window_text, which sits under
		// menu_skip.
		ts._skipMenu = InPrefab<UILabel>(p, "menu_skip/window_text/text_00").transform.parent.parent.gameObject;
		InPrefab<UILabel>(p, "menu_skip/window_text/text_01");
		// The skip menu's OK and Cancel, and the standing skip button, all message the prefab's
		// root.
		foreach (var (b, f) in new[] { ("menu_skip/btn_ok", "ButtoneEventSkipOk"), ("menu_skip/btn_cancel", "ButtoneEventSkipCancel"), ("button_skip", "TutorialRaceSkip") })
		{
			var m = InPrefab<UIButtonMessage>(p, b); m.target = root; m.functionName = f;
		}
		InPrefab<UISprite>(p, "bk_black");
		ts._monsterChange = InPrefab<Transform>(p, "monster_change").gameObject;
		for (int i = 0; i < 5; i++) InPrefab<UISprite>(p, "monster_change/monster_" + i);
		Resources.Load("prefab/TUTORIAL_MAINpanel");
	}
}
