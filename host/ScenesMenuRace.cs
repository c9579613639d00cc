// Scene Menu, Race tab: MENU_RACE with its pages (map, race list, team, helper, confirm, results, pvp, rank, operator talk)
// and the children their scripts bind by name.
using UnityEngine;

public static partial class Host
{
	static partial void BuildMenuRace()
	{
		string r = MenuUI + "MENU_RACE/";
		// each name under BASE, placed (a placeholder: the scripts' GetComponent gives it its widget)
		void P(string b, params string[] names) { foreach (var n in names) Engine.Place(b + n); }
		// numbered names: FORMAT with 0..N-1
		string[] N(string f, int n) { var a = new string[n]; for (int i = 0; i < n; i++) a[i] = string.Format(f, i); return a; }

		// map page: the mode switch, arrows and the maps with their areas (button "NN" under "AREANN"; map00 holds events and versus)
		string m = r + "MAP/";
		Add<MenuRace_map>(m.TrimEnd('/')); Add<CellRace_root>(m.TrimEnd('/'));
		P(m, "mode_easy", "ModeChange/sprite", "map_base");
		Button(m + "ModeChange", null, "imageButton"); Button(m + "map_yaji_l", null, "leftButton"); Button(m + "map_yaji_r", null, "rightButton");
		int[] areas = { 9, 2, 1 };
		for (int map = 0; map < 3; map++)
		{
			Add<CellRace_map>(m + $"map{map:D2}");
			for (int a = 1; a <= areas[map]; a++) { Button(m + $"map{map:D2}/AREA{a:D2}/{a:D2}", null, "area"); P(m + $"map{map:D2}/AREA{a:D2}/", "iconClear", "iconNEW", "icon_easy", $"{a:D2}_name2"); }
		}
		Button(m + "map00/vs", null, "area");
		Button(m + "map00/AREA_EVENT4/10", null, "area"); P(m + "map00/AREA_EVENT4/", "iconClear", "iconNEW", "10_name2");	// an event slot past 9

		// race list: the scroll's item template win0 (a CellRace_race cell)
		string rc = r + "RACE/";
		Add<MenuRace_race>(rc.TrimEnd('/'));
		var drag = Add<UIDraggablePanel2>(rc + "race"); Add<Scroll>(rc + "race");
		drag.Grid = Add<UIGrid>(rc + "race/grid");
		drag.TemplatePrefab = RaceCell(rc + "race/grid/win0");
		Button(rc + "race/grid/win0", null, "cell");
		Engine.Place(rc + "Scroll Bar");

		// the pvp page's "ORDER" (a plain group) comes before the team page "ORDER", which MenuRace binds by the same name
		new GameObject("ORDER").transform.SetParent(Engine.Place(r + "MENU_PVP").transform, false);
		// team page: the card lists (UserDrag) and the team cells (Common/win0)
		string o = r + "ORDER/";
		Add<MenuRace_order>(o.TrimEnd('/')); Add<Order>(o.TrimEnd('/'));
		Button(o + "btn_supp", null, "friendButton");
		Add<UserDrag>(o + "UserDrag");
		Add<CardList>(o + "UserDrag/CardList");
		// the card and its drop places are plain objects: the team code looks for TestDrag on every object under them
		string cp = o + "UserDrag/CardList/CardPage/";
		Add<CardPage>(cp.TrimEnd('/')); Strict(cp + "DropRoot", typeof(TestDropRoot)); Strict(cp + "_drop", typeof(BoxCollider), typeof(TestDrop));
		Strict(cp + "_card", typeof(TestDrag), typeof(UITexture), typeof(UIButtonMessage)); Strict(cp + "_card/Card_info", typeof(CardInfo));
		Strict(cp + "_card/Card_info/num_lv", typeof(NumberFont)); Strict(cp + "_card/Card_info/num_other", typeof(NumberFont)); Strict(cp + "_card/Card_info/race_mark", typeof(UISprite));
		Add<Cell_userdrag>(o + "UserDrag/win0");
		P(o + "UserDrag/win0/", "page_yaji_l", "page_yaji_r", "num_page", "num_page_deno", "num_page_nume", "mons_base");
		string c = r + "Common/win0/";
		Add<CellRace_order>(c.TrimEnd('/'));
		for (int i = 0; i < 5; i++) { Strict(c + "DropRoot" + i, typeof(TestDropRoot)); Strict(c + $"DropRoot{i}/_drop", typeof(BoxCollider), typeof(TestDrop)); }
		P(c, "yaji_l", "yaji_r", "team", "num_cost", "num_cost/num_cost_nume", "num_cost/num_cost_deno");

		// helper list and confirm
		string f = r + "FRIEND/";
		Add<MenuRace_friend>(f.TrimEnd('/')); Add<Scroll>(f + "friend"); Add<UIGrid>(f + "friend/grid");
		Add<CellRace_friend>(f + "friend/grid/win0"); Add<UIButtonMessage>(f + "friend/grid/win0");
		P(f + "friend/grid/win0/", "_card0", "num_rp", "num_speed", "Chal_p", "Friend_p", "Chal_p/num_point_chal", "Friend_p/num_point_friend", "friend_name");
		Engine.Place(f + "Scroll Bar");
		Add<MenuRace_confirm>(r + "CONFIRM"); Button(r + "CONFIRM/btn_ok", null, "okButton");
		RaceCell(r + "CONFIRM/win0");

		// results (easy and normal: CellRace_result binds these), pvp result, pvp pre-race, ranking
		foreach (var n in new[] { "RESULT_easy", "RESULT_normal" })
		{
			string s = r + n + "/";
			Add<MenuRace_result>(s.TrimEnd('/')); Add<CellRace_result>(s.TrimEnd('/'));
			P(s, "race_title", "num_time_now", "num_time_s1", "num_time_s2", "num_time_s3", "Clear_s1", "Clear_s2", "Clear_s3", "Star_s1", "Star_s2", "Star_s3",
				"Star1", "Star2", "Star3", "num_gold", "num_exp", "num_ticket", "group_get_stone", "bigstar1", "bigstar2", "bigstar3");
			P(s, N("_cap{0}", 10)); P(s, N("_card{0:D2}", 10)); P(s, N("eff_card_open/_{0:D2}", 10));
			foreach (var b in N("_box{0:D2}", 10)) Button(s + b, null, "tap").gameObject.AddComponent<BoxCollider>();
			Button(s + "btn_open", null, "openButton");
		}
		Add<MenuRace_result_pvp>(r + "RESULT_pvp");
		var pvp = Add<MenuRace_pvp>(r + "MENU_PVP").gameObject; string pw = r + "MENU_PVP/Common_player/win0/", pr = r + "MENU_PVP/Common_rival/";
		P(pw, "team", "num_win", "num_lose", "player_title"); P(pr, "rival_name", "num_win", "num_lose", "rival_title"); Engine.Place(r + "MENU_PVP/Range");
		foreach (var n in N("DropRoot{0}", 4)) { Button(pw + n, pvp, "MyMonsterClick"); Button(pr + "Card/" + n, pvp, "RivalMonsterClick"); }
		Button(pw + "yaji_l", pvp, "changeDeck"); Button(pw + "yaji_r", pvp, "changeDeck"); Button(r + "MENU_PVP/btn_start", pvp, "RaceStart");
		Add<MenuRace_rank>(r + "RACE_RANKING");

		// operator talk and card pick (Deck), the ranked one (Deck_pvp)
		string d = r + "Deck/";
		var deck = Add<MenuRace_start>(d.TrimEnd('/')).gameObject;
		foreach (var n in N("Change_{0:D2}", 5)) { Button(d + "CommonP/Card/" + n, deck, "EventSelectCard"); P(d + "CommonP/Card/" + n + "/", "CardTexture", "ChangeMon", "DeckChangeG", "DeckTextChange"); }
		P(d + "CommonE/winEnemyDeck/Card/", N("_card{0}", 5));
		P(d + "Deck_EVENT/", "BADParent", "EVENParent", "GoodParent", "GREATParent", "WORSTParent");
		P(d, "TextSignU/SignU/textSkip/textSkip", "TextSignU/SignU/textSlect/text", "ENEMY/Detail/textDetail", "ENEMY/Serif/textSerif");
		Button(d + "TextSignU/btnCommon", deck, "EventStartBtn"); Button(d + "SkipCollider", deck, "EventSkip"); Button(d + "AllSkip", deck, "EventAllSkip");
		Add<MenuRace_rank_pvpstart>(r + "Deck_pvp");

		// buttons, title and the home list
		P(r, "btn_back/btn_back_bg", "btn_back/btn_back_Label", "btn_sort/_btn_sort", "btn_sort/_btn_sort_Label", "btn_sort/_sort_Label", "btn_quickPvp", "Title/title_name", "Title/title_name_Label");
		string h = r + "HOME/";
		Banners(h.TrimEnd('/')); Add<MenuRace_Home>(h.TrimEnd('/'));
		foreach (var n in new[] { "Fever", "Story", "Event" }) Button(h + "Button_" + n, Engine.Place(h.TrimEnd('/')), "Button" + n);
		P(h, "Button_Fever/btn_m/_title_fever_label", "Button_Story/btn_m/_title_story_label", "Button_Event/btn_m/_title_event_label");
		// the result's dialogs (prefabs MenuTab clones): clear bonus rows and stars, rank-up numbers, rewards, stamps, induce
		string cb = Common.PATH_dialog_clearbonus, ru = Common.PATH_dialog_rankup, rw = Common.PATH_dialog_rankup_reward, id = Common.PATH_dialog_Induce;
		foreach (var n in N("{0:D2}", 3)) InPrefab<CellClearBonus_prize>(cb, n);
		foreach (var n in N("star{0}", 3)) InPrefab<UISprite>(cb, n);
		foreach (var n in new[] { "cost", "fri", "rp", "rank" }) { InPrefab<NumberFont>(ru, $"num_{n}0"); InPrefab<NumberFont>(ru, $"num_{n}1"); }
		var rwd = ((GameObject)Resources.Load(rw)).GetComponent<DialogRankUpReward>();
		rwd._menuCurrentReward = InPrefab<Transform>(rw, "menu_current").gameObject; rwd._menuNextReward = InPrefab<Transform>(rw, "menu_next").gameObject;
		foreach (var n in N("stempList/stemp{0}", 6)) InPrefab<UISprite>(Common.PATH_dialog_rankup_special, n);
		InPrefab<TweenScale>(id, "menu_induce"); InPrefab<UISprite>(id, "FadeOutInduce"); InPrefab<BoxCollider>(id, "FadeOutInduce"); InPrefab<FadeOut>(id, "FadeOutInduce");
		Add<BlackFade>(r.TrimEnd('/')).blackFade = Add<UISprite>(r + "BlackFade"); Add<MenuRace>(r.TrimEnd('/'));
	}

	/// A plain object (not a placeholder: GetComponent stays strict) at PATH with the given components.
	static GameObject Strict(string path, params System.Type[] types)
	{
		int k = path.LastIndexOf('/');
		var g = new GameObject(path.Substring(k + 1));
		g.transform.SetParent(Engine.Place(path.Substring(0, k)).transform, false);
		foreach (var t in types) g.AddComponent(t);
		return g;
	}

	/// A race board cell (CellRace_race) at PATH with the children it binds.
	static GameObject RaceCell(string path)
	{
		Add<CellRace_race>(path);
		foreach (var n in new[] { "_card0", "_card1", "_card2", "_card3", "_card4", "_chara", "num_reach", "num_rp", "race_title", "Mission", "star1", "star2", "star3",
			"num_time", "iconClear", "iconNEW", "raceReach_Label", "raceRp_Label", "race_time_Label" }) Engine.Place(path + "/" + n);
		return Engine.Place(path);
	}
}
