// Scene Menu: the tab bar and header, and each tab's root and pages.
using UnityEngine;

public static partial class Host
{
	/// The Menu scene's UI anchor: MENU_TAB, each tab's root (MENU_HOME, MENU_RACE, ...) and the Dialog layer sit under it.
	const string MenuUI = "UI Root (2D)/Camera/Anchor/";

	static partial void BuildMenu()
	{
		Engine.Absent("TUTORIAL_MENU");	// cloned by the tutorial while it runs
		Add<Camera>("Camera");
		Add<Camera>("UI Root (2D)/Camera");
		Add<UISprite>(MenuUI + "Dialog/FadeOut"); Add<BoxCollider>(MenuUI + "Dialog/FadeOut"); Add<FadeOut>(MenuUI + "Dialog/FadeOut");
		Add<MenuTab>(MenuUI + "MENU_TAB");
		PlatformMenu();
		// header: CellTab_header binds these children by name (num_rp_rest and num_exp_rest come from prefabs)
		string h = MenuUI + "MENU_TAB/Header/";
		foreach (var n in new[] { "num_cry", "num_gold", "num_rank", "num_vs", "num_rp/num_rp_nume", "num_rp/num_rp_deno" }) Digits(h + n, 7);
		Add<AlignmentObject>(h + "num_rp");
		Add<UILabel>(h + "UserName");
		Add<UISprite>(h + "exp_bar");
		Add<UISprite>(h + "rp_bar");
		Add<TimeManager>(h.TrimEnd('/'));
		// the shared dialogs MenuTab clones
		foreach (var d in new[] { Common.PATH_dialog, Common.PATH_dialog_friend, Common.PATH_dialog_monster, Common.PATH_dialog_over, Common.PATH_dialog_scroll,
			Common.PATH_dialog_gacha, Common.PATH_dialog_help, Common.PATH_dialog_helpscr, Common.PATH_dialog_helpPic, Common.PATH_dialog_clearbonus,
			Common.PATH_dialog_rankup, Common.PATH_dialog_rankup_special, Common.PATH_dialog_rankup_reward, Common.PATH_dialog_Induce }) DialogPrefab(d);
		InPrefab<UIPanel>(Common.PATH_dialog_helpscr, "panel"); InPrefab<UIDraggablePanel>(Common.PATH_dialog_helpscr, "panel");
		TutorialMenuPrefab();
		BuildMenuHome(); BuildMenuRace(); BuildMenuRank(); BuildMenuMonster(); BuildMenuGacha(); BuildMenuFriend();
	}
	/// A NumberFont with N digit sprites (one character each).
	static void Digits(string path, int n)
	{
		Add<NumberFont>(path);
		for (int i = 0; i < n; i++) Add<UISprite>(path + "/" + i);
	}
	/// The object at PATH inside the prefab PREFAB (Resources), given a component: the prefab's own content.
	static T InPrefab<T>(string prefab, string path) where T : Component
	{
		var t = ((GameObject)Resources.Load(prefab)).transform;
		foreach (var part in path.Split('/'))
		{
			Transform k = null;
			foreach (Transform c in t) if (c.name == part) k = c;
			if (k == null) { k = new GameObject(part).transform; k.SetParent(t, false); }
			t = k;
		}
		return t.GetComponent<T>() ?? t.gameObject.AddComponent<T>();
	}
	/// A dialog prefab with the widgets BaseDialog binds by name.
	static void DialogPrefab(string prefab)
	{
		InPrefab<UISlicedSprite>(prefab, "base"); InPrefab<UILabel>(prefab, "text_title"); InPrefab<UILabel>(prefab, "text");
		foreach (var s in new[] { "left", "right" })
		{
			InPrefab<UISprite>(prefab, "btn_" + s); InPrefab<UIButtonMessage>(prefab, "btn_" + s);
			InPrefab<UISprite>(prefab, "btn_" + s + "_text"); InPrefab<UILabel>(prefab, "btn_" + s + "_text_Label");
		}
	}
	static partial void BuildMenuHome();
	static partial void BuildMenuRace();
	static partial void BuildMenuRank();
	static partial void BuildMenuMonster();
	static partial void BuildMenuGacha();
	static partial void BuildMenuFriend();
}
