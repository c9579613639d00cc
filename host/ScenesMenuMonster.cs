// Scene Menu, Monster tab: MENU_MONSTER with its pages (top, upgrade, evolution, sell, box, dex, team order),
// the card grids and drop slots the pages bind by name, the buttons the scene wires, and the power-up and evolution
// shows' prefabs MONSTER_COMPOSITION and MONSTER_EVOLUTION.
using UnityEngine;

public static partial class Host
{
	static partial void BuildMenuMonster()
	{
		string m = MenuUI + "MENU_MONSTER/";
		GameObject root = Engine.Place(m.TrimEnd('/'));
		foreach (var n in new[] { "btn00_kyouka", "btn01_sinka", "btn02_sell", "btn03_box", "btn04_zukan", "btn05_order" }) Engine.Place(m + "TOP/" + n);
		Add<MenuMonster_top>(m + "TOP");

		// power-up: owned cards, the upgrade window and its stone arrows (press = one more/less)
		CardGrid(m + "UPGRADE/main_menu/window_monster");
		string tab = m + "UPGRADE/upgrade_menu/window_upgrade_info/tab_upgrade_stone/arrow_upgrade_stone";
		string[] stone = { "bronze", "silver", "gold" };
		for (int i = 0; i < 3; i++)
			foreach (var s in new[] { "_right", "_left" })
				Button(tab + (i + 1) + "/button_" + stone[i] + s, Engine.Place(m + "UPGRADE"), "ButtonMaterialPress").trigger = UIButtonMessage.Trigger.OnPress;
		Add<MenuMonster_upgrade>(m + "UPGRADE");

		// evolution: owned cards, the before/after windows and the evolve button
		CardGrid(m + "EVOLUTION/main_menu/window_monster");
		GameObject evo = Engine.Place(m + "EVOLUTION");
		Button(m + "EVOLUTION/evolution_menu/button_evolution", evo, "ButtonEvolution");
		Button(m + "EVOLUTION/evolution_menu/window_before_info/texture_monster", evo, "ButtonTargetMonsterCard");
		Button(m + "EVOLUTION/evolution_menu/window_after_info/texture_monster", evo, "ButtonEvolutionMonsterCard");
		Add<MenuMonster_evolution>(m + "EVOLUTION");

		// sell: owned cards to drag, five sell slots a page (DropRoot5 holds the other pages' cards)
		UserDragList(m + "SELL/UserDrag");
		for (int i = 0; i <= 5; i++) Slot(m + "SELL/Card_sell", "DropRoot" + i);
		Add<UIImageButton>(m + "SELL/btn_sell");
		Engine.Place(m + "SELL/page_yaji_l"); Engine.Place(m + "SELL/page_yaji_r");
		Digits(m + "SELL/num_page_sell/num_page_nume", 2); Digits(m + "SELL/num_page_sell/num_page_deno", 2);
		Digits(m + "SELL/num_gold_sell", 7);
		Add<MenuMonster_sell>(m + "SELL");

		CardGrid(m + "BOX/window_monster");
		Add<MenuMonster_box>(m + "BOX");
		CardGrid(m + "ZUKAN/window_monster");
		Add<MenuMonster_zukan>(m + "ZUKAN");

		// team order: one team cell (cloned for the five teams) with four slots and a disabled fifth
		string w = m + "ORDER/Common/win0/";
		for (int i = 0; i <= 4; i++) Slot(w.TrimEnd('/'), "DropRoot" + i);
		Engine.Place(w + "yaji_l"); Engine.Place(w + "yaji_r");
		Digits(w + "num_cost/num_cost_nume", 2); Digits(w + "num_cost/num_cost_deno", 2);
		Add<CellRace_order>(w.TrimEnd('/'));
		Engine.Place(m + "ORDER/btn_supp");
		UserDragList(m + "ORDER/UserDrag");
		Add<MenuMonster_order>(m + "ORDER");

		Engine.Place(m + "btn_back");
		Engine.Place(m + "btn_sort/_btn_sort");
		Engine.Place(m + "Title/title_name");
		root.AddComponent<MenuMonster>();

		// the power-up show: Controller, the target card 00 and ten material cards, the rank labels, the level gained,
		// and the fade a tap ends the show on
		const string K = "prefab/MONSTER_COMPOSITION";
		ShowCards(K, "composition/card/", 10, "ball00", "ball01");
		for (int i = 0; i < 3; i++) InPrefab<Transform>(K, "UIAnchor/rank/rank0" + i);
		InPrefab<NumberFont>(K, "UIAnchor/num_level"); InPrefab<UISprite>(K, "UIAnchor/num_level/0"); InPrefab<UISprite>(K, "UIAnchor/num_level/1");
		ShowFade(K, "UIAnchor/KyoukaFadeOut", InPrefab<MenuMonster_kyouka_move>(K, "Controller").gameObject);
		// the evolution show: Controller, the card 00 and five material places, the fade
		const string E = "prefab/MONSTER_EVOLUTION";
		ShowCards(E, "evolution/card/", 5);
		ShowFade(E, "UIAnchor/SinkaFadeOut", InPrefab<MenuMonster_sinka_move>(E, "Controller").gameObject);
	}

	/// A show's cards at AT in PREFAB: 00 (animated, its card texture) and N material cards (card, glow, EXTRA).
	static void ShowCards(string prefab, string at, int n, params string[] extra)
	{
		InPrefab<Animation>(prefab, at + "00"); InPrefab<UITexture>(prefab, at + "00/card");
		for (int i = 1; i <= n; i++)
		{
			string c = at + i.ToString("00") + "/";
			InPrefab<UITexture>(prefab, c + "card"); InPrefab<Transform>(prefab, c + "eff_card_glow");
			foreach (var x in extra) InPrefab<Transform>(prefab, c + x);
		}
	}

	/// A show's fade at PATH in PREFAB: tapped once the show allows it, it sends StartFadeOut to CONTROLLER.
	static void ShowFade(string prefab, string path, GameObject controller)
	{
		InPrefab<UISprite>(prefab, path); InPrefab<BoxCollider>(prefab, path); InPrefab<FadeOut>(prefab, path);
		var b = InPrefab<UIButtonMessage>(prefab, path); b.target = controller; b.functionName = "StartFadeOut";
	}

	/// A Zukan card grid: CardList with its template page (card, drop, slot) and the page arrows and counter.
	static void CardGrid(string path)
	{
		CardTemplate(path + "/CardList/CardPage");
		Engine.Place(path + "/page_yaji_l"); Engine.Place(path + "/page_yaji_r");
		Digits(path + "/num_page/num_page_nume", 3); Digits(path + "/num_page/num_page_deno", 3);
	}

	/// UserDrag's list: win0 (arrows, counter) and the CardList template.
	static void UserDragList(string path)
	{
		Engine.Place(path + "/win0/page_yaji_l"); Engine.Place(path + "/win0/page_yaji_r"); Engine.Place(path + "/win0/mons_base");
		Digits(path + "/win0/num_page/num_page_nume", 2); Digits(path + "/win0/num_page/num_page_deno", 2);
		CardTemplate(path + "/CardList/CardPage");
	}

	static void CardTemplate(string page)
	{
		Slot(page, "DropRoot", false);
		Slot(page, "_drop", false).AddComponent<BoxCollider>().gameObject.AddComponent<TestDrop>();
		foreach (var n in new[] { "num_lv", "num_other" }) Digits(page + "/_card/Card_info/" + n, 3);
		Engine.Place(page + "/_card/Card_info/race_mark");
	}

	/// A drop slot (or, withDrop false, a bare DropRoot/_drop of a card page) made as the scene's own object (not a placeholder): TestDropRoot with its TestDrop under it,
	/// so a slot holds only the cards put into it.
	static GameObject Slot(string parent, string name, bool withDrop = true)
	{
		var g = new GameObject(name);
		g.transform.SetParent(Engine.Place(parent).transform, false);
		if (name != "_drop") g.AddComponent<TestDropRoot>();
		if (!withDrop) return g;
		var d = new GameObject("_drop");
		d.transform.SetParent(g.transform, false);
		d.AddComponent<BoxCollider>();
		d.AddComponent<TestDrop>();
		return g;
	}
}
