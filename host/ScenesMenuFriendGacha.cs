// Scene Menu, Gacha and Friend tabs: MENU_GACHA (draw buttons, banners) and MENU_FRIEND (top, list, requests, ID search),
// the dialogs they use (gacha, box full, friend, monster) and the show's prefabs GACHA_PLAY (machine) and GACHA_OPEN (eggs).
using UnityEngine;

public static partial class Host
{
	static partial void BuildMenuGacha()
	{
		string m = MenuUI + "MENU_GACHA/";
		foreach (var n in new[] { "btn_friend", "btn_rare", "btn_event" }) Add<UIButtonMessage>(m + "TOP/" + n);
		Banners(m + "TOP/TopBanner");
		Add<MenuGacha_top>(m + "TOP");
		Add<MenuGacha>(m.TrimEnd('/'));

		// dialogs MenuTab clones (buttons with colliders: a draw turns the pressed one off): the common one, the gacha one
		// (left: N draws, centre: cancel, right: 1 draw) and the box-full one
		FgDialog("prefab/Dialog_base", "");
		foreach (var d in new[] { "prefab/Dialog_gacha", "prefab/Dialog_over" })
		{
			FgDialog(d, "");
			InPrefab<UISprite>(d, "btn_center"); InPrefab<UIButtonMessage>(d, "btn_center"); InPrefab<BoxCollider>(d, "btn_center");
			InPrefab<UISprite>(d, "btn_center_text"); InPrefab<UILabel>(d, "btn_center_text_Label");
		}
		InPrefab<UILabel>("prefab/Dialog_over", "text_over"); InPrefab<UILabel>("prefab/Dialog_over", "text_over2");
		FgMonsterDialog("prefab/Dialog_monster", "");

		// the machine: MenuGacha_Move on the root, its button, two machines (1 draw, several) with arms and a sensor
		const string P = "prefab/GACHA_PLAY";
		var play = (GameObject)Resources.Load(P);
		if (play.GetComponents<MenuGacha_Move>().Length == 0) play.AddComponent<MenuGacha_Move>();
		InPrefab<Transform>(P, "egg/GACHA_eggBase");
		InPrefab<UISprite>(P, "gacha_btn/Background"); InPrefab<UIImageButton>(P, "gacha_btn");
		var start = InPrefab<UIButtonMessage>(P, "gacha_btn"); start.target = play; start.functionName = "GachaStart";
		InPrefab<Animation>(P, "MainCamera1");
		InPrefab<MeshRenderer>(P, "GACHA/gacha_kabe");
		foreach (var n in new[] { "GACHA/egg", "GACHA/egg_special", "GACHA/eff_00", "GACHA/eff_01", "GACHA/eff_out" }) InPrefab<Transform>(P, n);
		foreach (var g in new[] { "GACHA/gacha/", "GACHA/gachas/" })
		{
			InPrefab<Animation>(P, g.TrimEnd('/'));
			foreach (var n in new[] { "egg", "egg_special", "ita" }) InPrefab<Transform>(P, g + n);
			foreach (var n in new[] { "arm_C", "arm_L", "arm_R", "catcher" }) InPrefab<MeshRenderer>(P, g + n);
			InPrefab<BoxCollider>(P, g + "arm_L");
			InPrefab<BoxCollider>(P, g + "sensor").isTrigger = true;
			InPrefab<Sensor>(P, g + "sensor").Controller = play;
		}

		// the eggs opening: GachaOpenControl, the egg slots 01..10 (card, or stone sprite and count), its dialogs and the tap to end
		const string O = "prefab/GACHA_OPEN", ui = "UIRoot(2D)/UICamera/UIAnchor/";
		var open = InPrefab<MenuGachaOpen_Move>(O, "GachaOpenControl");
		open.dialogObj = FgMonsterDialog(O, ui + "DialogPanel/Dialog_monster/");
		FgDialog(O, ui + "DialogPanel/Dialog_base/"); InPrefab<Dialog>(O, ui + "DialogPanel/Dialog_base");
		var end = InPrefab<UIButtonMessage>(O, ui + "FadeOut"); end.target = open.gameObject; end.functionName = "StartFadeOut";
		foreach (var e in new[] { "GACHA_open/egg_open/", "GACHA_open/egg_open2/" })
		{
			InPrefab<Animation>(O, e.TrimEnd('/'));
			for (int i = 0; i < 13; i++) InPrefab<MeshFilter>(O, e + "GACHA_eggBase/mesh" + i.ToString("00"));
			for (int i = 1; i <= 10; i++)
			{
				string s = e + i.ToString("00") + "/", k = i.ToString("00");
				InPrefab<MeshFilter>(O, s + "egg" + k);
				if (e.EndsWith("2/")) { InPrefab<MeshFilter>(O, s + "egg" + k + "/egg" + k + "_icon"); InPrefab<UISprite>(O, s + "card" + k); InPrefab<UILabel>(O, s + "count" + k); }
				else InPrefab<UITexture>(O, s + "card" + k);
			}
		}
	}

	static partial void BuildMenuFriend()
	{
		string m = MenuUI + "MENU_FRIEND/";
		foreach (var n in new[] { "btn_friendList", "btn_friendApproval", "btn_friendIDsearch" }) Add<UIButtonMessage>(m + "TOP/" + n);
		Add<AlignmentObject>(m + "TOP/NumLIMIT");
		Digits(m + "TOP/NumLIMIT/num_limit_nume", 3); Digits(m + "TOP/NumLIMIT/num_limit_deno", 3);
		Add<MenuFriend_top>(m + "TOP");
		FriendPage<MenuFriend_list>(m + "LIST", "btn_f01", "btn_kaijo");
		FriendPage<MenuFriend_approval>(m + "APPROVAL", "btn_a01", "btn_approval", "btn_refusal");
		// ID search: own id, the id typed (its label is what the page reads) and the search button
		Digits(m + "IDSEARCH/num_myID", 9);
		Add<UIInput>(m + "IDSEARCH/IDsearch/form_IDsearch").label = Add<UILabel>(m + "IDSEARCH/IDsearch/form_IDsearch/Label");
		Add<UIButtonMessage>(m + "IDSEARCH/btn_center");
		Add<CellFriend_idsearch>(m + "IDSEARCH");
		Add<MenuFriend_idsearch>(m + "IDSEARCH");
		Engine.Place(m + "btn_back/btn_back_bg"); Add<UIButtonMessage>(m + "btn_back");
		Add<UISprite>(m + "Title/title_name");
		Add<MenuFriend>(m.TrimEnd('/'));
		FgDialog("prefab/Dialog_friend", "");
		InPrefab<UITexture>("prefab/Dialog_friend", "_card"); InPrefab<UILabel>("prefab/Dialog_friend", "friend_name");
	}

	/// A friend page: its scroll list with the template cell (card, name, rank, last play, buttons).
	static void FriendPage<T>(string page, string cell, params string[] buttons) where T : Component
	{
		Add<Scroll>(page + "/list"); Add<UIGrid>(page + "/list/grid"); Add<UIScrollBar>(page + "/scr_friend");
		string c = page + "/list/grid/" + cell + "/";
		Add<UITexture>(c + "card/card01"); Add<UIButtonMessage>(c + "card/card01");
		foreach (var b in buttons) Add<UIButtonMessage>(c + b);
		Add<UILabel>(c + "telop_nickname"); Digits(c + "num_rank", 3); Digits(c + "num_time", 3); Add<UISprite>(c + "_num_am1");
		Add<CellFriend_btn>(c.TrimEnd('/'));
		Add<T>(page);
	}

	/// The widgets BaseDialog binds by name, at AT ("" or ending in '/') inside PREFAB.
	static void FgDialog(string prefab, string at)
	{
		InPrefab<UISlicedSprite>(prefab, at + "base"); InPrefab<UILabel>(prefab, at + "text_title"); InPrefab<UILabel>(prefab, at + "text");
		foreach (var s in new[] { "left", "right" })
		{
			InPrefab<UISprite>(prefab, at + "btn_" + s); InPrefab<UIButtonMessage>(prefab, at + "btn_" + s); InPrefab<BoxCollider>(prefab, at + "btn_" + s);
			InPrefab<UISprite>(prefab, at + "btn_" + s + "_text"); InPrefab<UILabel>(prefab, at + "btn_" + s + "_text_Label");
		}
	}

	/// A monster dialog at AT inside PREFAB: name, number, type, skill, numbers, rarity stars, attribute backs and marks.
	static GameObject FgMonsterDialog(string prefab, string at)
	{
		FgDialog(prefab, at);
		foreach (var n in new[] { "skill_name", "skill_text", "skillMedal_text", "monster_name", "monster_no", "monster_type" }) InPrefab<UILabel>(prefab, at + n);
		foreach (var n in new[] { "num_cost", "num_LIFE", "num_LV", "num_MAXLV", "num_SPEED" })
		{
			InPrefab<NumberFont>(prefab, at + n);
			for (int i = 0; i < 3; i++) InPrefab<UISprite>(prefab, at + n + "/" + i);
		}
		InPrefab<UITexture>(prefab, at + "monster");
		for (int i = 0; i < 7; i++) InPrefab<UISprite>(prefab, at + "rare/star" + i.ToString("00"));
		for (int i = 0; i < 6; i++) { InPrefab<UISprite>(prefab, at + "bk/_bk0" + i); InPrefab<UISprite>(prefab, at + "mark/_mark" + i); }
		if (at != "") return InPrefab<DialogMonster>(prefab, at.TrimEnd('/')).gameObject;
		var root = (GameObject)Resources.Load(prefab);
		if (root.GetComponents<DialogMonster>().Length == 0) root.AddComponent<DialogMonster>();
		return root;
	}
}
