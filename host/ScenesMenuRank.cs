// Scene Menu, Race tab, ranked mode: RACE_RANKING's pages (hub, PvP team, fever stages, ranking list, rewards)
// and the ranked card pick (Deck_pvp), with the children their scripts bind by name.
using UnityEngine;

public static partial class Host
{
	static partial void BuildMenuRank()
	{
		string r = MenuUI + "MENU_RACE/", k = r + "RACE_RANKING/";
		void L(string b, params string[] names) { foreach (var n in names) Add<UILabel>(b + n); }
		var rank = Engine.Place(k.TrimEnd('/')).GetComponent<MenuRace_rank>();
		// a list page: List (scroll and panel) with grid/win0 as the item template, given the cell type T
		T List<T>(string page) where T : Component
		{
			var drag = Add<UIDraggablePanel2>(page + "List"); Add<Scroll>(page + "List");
			drag.Grid = Add<UIGrid>(page + "List/grid");
			var cell = Add<T>(page + "List/grid/win0"); drag.TemplatePrefab = cell.gameObject;
			Engine.Place(page + "Scroll Bar");
			return cell;
		}

		// hub: team cards, labels, sub menu (PvP or fever by the event), ranking list, rewards, schedule
		string m = k + "Main/";
		var main = Add<MenuRace_rank_main>(m.TrimEnd('/'));
		main._rankManager = rank; rank._mainUI = main.gameObject;
		for (int i = 0; i < 4; i++) Add<UITexture>(m + "Window_Deck/Texture_Card" + i);
		main._pvpDeckWindow = Engine.Place(m + "Window_Deck");
		L(m, "Label_Team", "Label_PlayerPoint", "Label_PlayerRanking", "Label_SubMenu", "Label_ConstPoint", "Label_ConstRanking");
		foreach (var n in new[] { "Label_EventInformation1", "Label_EventInformation2" }) { Add<UILabel>(m + n); Add<TweenPosition>(m + n); }
		Add<UIButton>(m + "Button_SubMenu"); Add<UIButtonScale>(m + "Button_SubMenu"); Add<UISprite>(m + "Button_SubMenu/Sprite_BG");
		Button(m + "Button_SubMenu", main.gameObject, "ButtonSubMenu");
		Button(m + "Button_RankingList", main.gameObject, "ButtonRankingList");
		Button(m + "Button_Reward", main.gameObject, "ButtonReward");
		Button(m + "Button_Schedule", main.gameObject, "ButtonEventSchedule");
		// the schedule popup (a prefab the hub clones): the downloaded image and a close button
		const string sp = "prefab/RankingSchedule";
		var sc = ((GameObject)Resources.Load(sp)).GetComponent<MenuRace_rank_eventschedule>();
		sc._textureSchedule = InPrefab<UITexture>(sp, "Texture_Schedule");
		var close = InPrefab<UIButtonMessage>(sp, "btn_close"); close.target = sc.gameObject; close.functionName = "ButtonClose";

		// PvP team: a team editor (Order) as the race's, its team cells in Team (not "Common": MenuRace binds that name)
		string p = k + "Race_Pvp/";
		var pvp = Add<MenuRace_rank_pvp>(p.TrimEnd('/')); Add<Order>(p.TrimEnd('/'));
		pvp._rankManager = rank; rank._pvpRaceUI = pvp.gameObject;
		Add<UserDrag>(p + "UserDrag"); Add<CardList>(p + "UserDrag/CardList");
		string cp = p + "UserDrag/CardList/CardPage/";
		Add<CardPage>(cp.TrimEnd('/')); Strict(cp + "DropRoot", typeof(TestDropRoot)); Strict(cp + "_drop", typeof(BoxCollider), typeof(TestDrop));
		Strict(cp + "_card", typeof(TestDrag), typeof(UITexture), typeof(UIButtonMessage)); Strict(cp + "_card/Card_info", typeof(CardInfo));
		Strict(cp + "_card/Card_info/num_lv", typeof(NumberFont)); Strict(cp + "_card/Card_info/num_other", typeof(NumberFont)); Strict(cp + "_card/Card_info/race_mark", typeof(UISprite));
		Add<Cell_userdrag>(p + "UserDrag/win0");
		foreach (var n in new[] { "page_yaji_l", "page_yaji_r", "num_page", "num_page_deno", "num_page_nume", "mons_base" }) Engine.Place(p + "UserDrag/win0/" + n);
		string c = p + "Team/win0/";
		Add<CellRace_order>(c.TrimEnd('/'));
		for (int i = 0; i < 5; i++) { Strict(c + "DropRoot" + i, typeof(TestDropRoot)); Strict(c + $"DropRoot{i}/_drop", typeof(BoxCollider), typeof(TestDrop)); }
		foreach (var n in new[] { "yaji_l", "yaji_r", "team", "num_cost", "num_cost/num_cost_nume", "num_cost/num_cost_deno" }) Engine.Place(c + n);
		pvp._common = Engine.Place(p + "Team");
		Button(p + "Button_Start", pvp.gameObject, "ButtonPvpRaceStart");

		// fever stages: the keys held and a stage list (a cell is its own button)
		string f = k + "Race_Fever/";
		var fever = Add<MenuRace_rank_fever>(f.TrimEnd('/')); rank._feverRaceUI = fever.gameObject;
		Add<UILabel>(f + "Window_FeverKey/Label_FeverKey");
		string fc = Engine.Path(List<CellRace_rank_fever>(f).gameObject) + "/";
		L(fc, "Label_StageName", "Label_SpeedDesc", "Label_TimeDesc", "Label_ConstSpeed", "Label_ConstTime", "Window_Key/Label_KeyCount");
		Button(fc.TrimEnd('/'), fever.gameObject, "ButtonFeverList");

		// ranking list: the player's row and the list's rows
		string g = k + "RankingList/";
		var ranking = Add<MenuRace_rank_ranking>(g.TrimEnd('/')); ranking._rankManager = rank; rank._rankListUI = ranking.gameObject;
		foreach (var row in new[] { g + "Window_PlayerInfo/", Engine.Path(List<CellRace_rank_ranking>(g).gameObject) + "/" })
		{
			Add<CellRace_rank_ranking>(row.TrimEnd('/'));
			foreach (var n in new[] { "Sprite_Number_1", "Sprite_Number_2", "Sprite_Number_3" }) Add<UISprite>(row + "Ranking_Num/" + n);
			L(row, "Ranking_Num/Number_Etc/Lable_Ranking_number", "Label_Const_Load", "Label_UserName", "Label_Value_DayPoint", "Label_Value_WeekPoint", "Label_Const_DayPoint", "Label_Const_WeekPoint");
			Add<UITexture>(row + "Texture_Leader_Monster"); Add<UISprite>(row + "Sprite_arrow"); Add<UISprite>(row + "Sprite_arrow1"); Engine.Place(row + "Sprite_Window");
		}

		// rewards: the two tabs and a list of reward rows, each with its claim button
		string w = k + "Reward/";
		var reward = Add<MenuRace_rank_reward>(w.TrimEnd('/')); rank._rewardUI = reward.gameObject;
		foreach (var n in new[] { "btn_Ranking", "btn_Point" }) { Add<UIImageButton>(w + n); Add<BoxCollider>(w + n); Button(w + n, reward.gameObject, "ButtonChangeTab"); }
		string rc = Engine.Path(List<CellRace_rank_reward>(w).gameObject) + "/";
		Button(rc + "Button_Reward", reward.gameObject, "ButtonRewardRanking"); Add<BoxCollider>(rc + "Button_Reward");
		Add<UISprite>(rc + "Button_Reward/Button_Reward_BG"); L(rc, "Button_Reward/Label_Reward", "Label_RewardName");
		Add<UISprite>(rc + "Sprite_Cleared");
		for (int i = 0; i < 5; i++) { Add<UISprite>(rc + $"Reward_Box{i}/Sprite_ItemIcon"); Add<UILabel>(rc + $"Reward_Box{i}/Label_ItemCount"); }

		// the PvP result (page 7): what was gained
		foreach (var n in new[] { "num_time", "num_gold", "num_exp", "num_pvp_point" }) Digits(r + "RESULT_pvp/" + n, 5);
		Add<UILabel>(r + "RESULT_pvp/label_enemy_name");
		foreach (var n in new[] { "btn_next", "result_win", "result_lose" }) Engine.Place(r + "RESULT_pvp/" + n);

		// ranked card pick (page 11): as the operator page Deck, with the enemy's name, rank and points
		string d = r + "Deck_pvp/";
		var deck = Engine.Place(d.TrimEnd('/'));
		for (int i = 0; i < 5; i++)
		{
			string ch = d + $"CommonP/Card/Change_{i:D2}/";
			Button(ch.TrimEnd('/'), deck, "EventSelectCard");
			foreach (var n in new[] { "CardTexture", "ChangeMon", "DeckChangeG", "DeckTextChange", "Label_DeckTextChange" }) Engine.Place(ch + n);
			Engine.Place(d + "CommonE/winEnemyDeck/Card/_card" + i);
		}
		foreach (var n in new[] { "BADParent", "EVENParent", "GoodParent", "GREATParent", "WORSTParent" }) Engine.Place(d + "Deck_EVENT/" + n);
		foreach (var n in new[] { "TextSignU/SignU/textSkip/textSkip", "TextSignU/SignU/textSlect/text", "ENEMY/Detail/textDetail", "ENEMY/Serif/textSerif" }) Engine.Place(d + n);
		Button(d + "TextSignU/btnCommon", deck, "EventStartBtn"); Button(d + "SkipCollider", deck, "EventSkip"); Button(d + "AllSkip", deck, "EventAllSkip");
	}
}
