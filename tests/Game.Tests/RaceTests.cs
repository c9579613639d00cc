using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	const string R = "UI Root (2D)/Camera/Anchor/MENU_RACE/", D = "UI Root (2D)/Camera/Anchor/Dialog/";

	/// Race tab, Story, map 1, area 1, the race list (the first race's cell).
	static string ToRaceList(Play p)
	{
		p.ToMenu();
		return p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_race", "wait 1", $"tap {R}HOME/Button_Story", "wait 1", $"tap {R}MAP/map01/1/01", "wait 1");
	}

	/// On to the operator page: team (TEAM: commands on the team page), the helper (Mira, a friend; Oskar is not), confirm.
	static string ToOperator(Play p, string helper = "Mira", params string[] team) => ToRaceList(p) + Confirm(p, helper, team);

	/// From the race list: the first race, team, helper, confirm.
	static string Confirm(Play p, string helper, params string[] team)
	{
		string log = p.Do($"tap {R}RACE/race/grid/cell_00000000", "wait 1", $"show {R}Title") + p.Do(team) + p.Do($"tap {R}ORDER/btn_supp", "wait 1", $"show {R}Title", $"show {R}FRIEND");
		string l = log.Split('\n').First(x => x.TrimEnd().EndsWith("friend_name: " + helper));
		return log + p.Do("tap " + l.Substring(6, l.IndexOf("/friend_name:") - 6), "wait 1", $"tap {R}CONFIRM/btn_ok", "wait 1");
	}

	[Fact]
	public void StoryRaceStartsAfterTheOperatorTalk()
	{
		using var p = new Play();
		// the first card of the list dragged into the team's second place
		const string card = R + "ORDER/UserDrag/CardList/cardPage0000/DropRoot0000/_card0000";
		string log = ToOperator(p, "Mira", $"point {R}Common/win0/DropRoot1/_drop", "tap " + card, "wait 1");
		Assert.Matches("title_name_Label: TEAM(.|\n)*title_name_Label: FRIEND", log);	// each page its own title
		Assert.NotEqual(p.User.Monsters[1].Serial, p.User.Teams[0][1]);	// the new user's team was their first four
		Assert.Contains(p.User.Teams[0][1], p.User.Monsters.Skip(4).Select(m => m.Serial));
		Assert.Equal(20 - 5, p.User.Rp);
		log = p.Do("wait 2", $"show {R}Deck/ENEMY");
		Assert.Contains("NameText: Tamon", log);
		Assert.Contains("textSerif: W", log);
		log = p.Do("wait 12", $"tap {R}Deck/CommonP/Card/Change_00", $"tap {R}Deck/TextSignU/btnCommon", "wait 5");
		Assert.Equal(0, Share.get().param.mainGame.selectIndexP);
		Assert.True(Share.get().param.mainGame.enemyDeck[0].id > 0);
		Assert.Contains("[scene] MainGame", log);
	}

	[Fact]
	public void TodaysWeekdayAreaInAnEventSlotPast9ShowsItsName()
	{
		int today = (int)System.DateTime.UtcNow.DayOfWeek;
		using var p = new Play(setup: s => s.Master["area_master"].AsArray().Add(new System.Text.Json.Nodes.JsonObject { ["map_id"] = 0, ["area_id"] = 509, ["race_group_id"] = 4,
			["race_group_icon"] = "RACE_map_day", ["area_name"] = "Weekday Cup", ["condition_type"] = -1, ["condition1"] = -1, ["condition2"] = -1, ["condition3"] = -1, ["type"] = 2, ["week"] = today == 0 ? 6 : today }));
		ToRaceList(p);
		Assert.Equal("Weekday Cup", Engine.Lookup(R + "MAP/map00/4/10_name2").GetComponent<UILabel>().text);
		Assert.Equal("RACE_map_day", Engine.Lookup(R + "MAP/map00/4/10").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ClearShowsGoldExpAndStars()
	{
		using var p = new Play();
		ToOperator(p, "Oskar");
		p.Do("wait 14", $"tap {R}Deck/CommonP/Card/Change_00", $"tap {R}Deck/TextSignU/btnCommon", "wait 5");
		int gold = p.User.Gold, fp = p.User.FriendPoint;
		p.User.Exp = 80;	// +40: level 2 needs 100
		Share.get().param.mainGame.clearTime = 100;
		p.Do("send ScriptObject GameClear", "wait 8", $"tap {R}Deck/SkipCollider", "wait 6");
		// the race's 200 gold and the helper's 5 points, with level 2's reward: 200 gold, 20 friend points
		Assert.Equal((gold + 400, fp + 25), (p.User.Gold, p.User.FriendPoint));
		Assert.Equal((gold + 400, fp + 25), (Share.get().param.user.gold, Share.get().param.user.friendPoint));
		string log = p.Do($"show {R}RESULT_normal", $"show {D}Dialog_clearbonus");
		Assert.Contains("race_title: First Lap", log);
		Assert.Contains("Star2: RACE_star_on", log);
		Assert.DoesNotContain("Star3: RACE_star_on", log);	// 100 s: within star_2 (120), not star_3 (90)
		Assert.Equal(2 + 3, Share.get().param.raceClearState[1]);
		// the clear bonus, then the level-up's reward dialog
		p.Do("wait 3", $"tap {D}Dialog_clearbonus/btn_left", "wait 3");
		Assert.Equal(2, p.User.Level);
		Assert.Equal(2, Share.get().param.user.rank);
		Assert.True(Utility.dialogRankUpReward().gameObject.activeSelf);
		// then the new limits; back on the page, the helper (not a friend) is offered a friend request
		log = p.Do($"tap {D}Dialog_rankup_reward", "wait 2", $"tap {D}Dialog_rankup/btn_left", "wait 2", $"tap {R}RESULT_normal/btn_open", "wait 1", $"show {D}Dialog_friend");
		Assert.Contains("friend_name: Oskar\\n(NOT YOUR FRIEND)", log);
		Assert.Equal(gold + 400, Engine.Lookup("MENU_TAB/Header/num_gold").GetComponent<NumberFont>().Value);
		log = p.Do($"tap {D}Dialog_friend/btn_left", "wait 2", $"show {D}Dialog_base");
		Assert.Contains("You have sent a Friend request", log);
		Assert.Equal(1, p.Server.Users[1004].Friends[p.User.Id]);
		p.Do($"tap {D}Dialog_base/btn_left", "wait 2");
		Assert.Equal(MenuRace.Page.race, Utility.race().pageMgr().getPage());
	}

	[Fact]
	public void DefeatEndsWithTheInduceDialog()
	{
		using var p = new Play();
		ToOperator(p);
		p.Do("wait 14", $"tap {R}Deck/CommonP/Card/Change_00", $"tap {R}Deck/TextSignU/btnCommon", "wait 5");
		int gold = p.User.Gold;
		p.Do("send ScriptObject GameOver", "wait 6", "wait 8", $"tap {R}Deck/SkipCollider", "wait 3", $"tap {R}RESULT_normal/btn_open", "wait 1");
		Assert.Equal(gold, p.User.Gold);
		Assert.Contains("Mira", p.Do($"show {D}Dialog_friend"));
		p.Do($"tap {D}Dialog_friend/btn_left", "wait 1");
		Assert.True(Utility.dialogIndeuce().gameObject.activeSelf);
	}

	[Fact]
	public void TooLittleRpOffersARefillForACrystal()
	{
		using var p = new Play();
		ToRaceList(p);
		p.User.Rp = 2;
		p.User.RpTime = GameServer.Server.Now;
		Share.get().param.user.racePointNow = 2;
		int crystal = p.User.Crystal;
		string log = p.Do($"tap {R}RACE/race/grid/cell_00000000", $"show {D}Dialog_base");
		Assert.Contains("Not enough Race Points", log);
		log = p.Do($"tap {D}Dialog_base/btn_left", "wait 1", $"show {D}Dialog_base");
		Assert.Contains("Restored all", log);
		Assert.Equal(crystal - 1, p.User.Crystal);
		Assert.Equal(20, p.User.Rp);
		// the server finds RP full, then no crystals: their messages, nothing taken
		Assert.Contains("100% Race Points", Refill(p));
		p.User.Rp = 0; p.User.Crystal = 0;
		Assert.Contains("Not enough Crystals", Refill(p));
		// no crystals known: its message, and OK opens the shop
		Share.get().param.user.crystal = 0;
		log = p.Do($"tap {D}Dialog_base/btn_left", $"tap {R}RACE/race/grid/cell_00000000", $"show {D}Dialog_base", $"tap {D}Dialog_base/btn_left", "wait 1");
		Assert.Contains("Not enough Race Points", log);
		Assert.True(Engine.Lookup("MENU_SHOP").activeSelf);
		Assert.False(Engine.Lookup("MENU_RACE").activeSelf);
		Assert.Equal(0, p.User.Rp);
	}

	/// Closes the dialog; the game counting 2 RP, taps the first race and asks for a refill; returns the answer's dialog.
	static string Refill(Play p)
	{
		Share.get().param.user.racePointNow = 2;
		return p.Do($"tap {D}Dialog_base/btn_left", $"tap {R}RACE/race/grid/cell_00000000", $"tap {D}Dialog_base/btn_left", "wait 1", $"show {D}Dialog_base");
	}

	[Fact]
	public void FreePvpWithATicketOpensThePvpPageThenTheRace()
	{
		using var p = new Play(setup: s => { s.Users[1004].Wins = 3; s.Users[1004].Loses = 1; });
		p.ToMenu();
		int tickets = p.User.PvpTicket;
		string log = p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_race", "wait 1", $"tap {R}HOME/Button_Event", "wait 1", $"tap {R}MAP/map00/vs", $"show {D}Dialog_base", $"tap {D}Dialog_base/btn_left", "wait 2");
		Assert.Contains("text: VS tickets cannot be refunded", log);	// the warning, in English
		Assert.Equal(tickets - 1, p.User.PvpTicket);
		Assert.True(Share.get().param.mainGame.isPVP);
		Assert.Equal(8, Utility.race().pageMgr().getPage());
		Assert.Equal("Oskar", Share.get().param.mainGame.pvpEnemy.name);	// the nearest in PvP points
		// the page: the rival's name, record and cards (a tapped one opens its monster), the player's first team
		Assert.Equal((3, 1), (Share.get().param.mainGame.pvpEnemy.wins, Share.get().param.mainGame.pvpEnemy.loses));
		string page = p.Do($"show {R}MENU_PVP");
		Assert.Contains("Common_rival/rival_name: Oskar", page);
		Assert.Contains("Common_rival/num_win: 3", page);
		Assert.Contains("Common_player/win0/DropRoot0: " + p.User.Teams[0][0], page);
		p.Do($"tap {R}MENU_PVP/Common_rival/Card/DropRoot1", "wait 1");
		Assert.Equal("Flame Pup", Engine.Lookup(D + "Dialog_monster/monster_name").GetComponent<UILabel>().text);
		p.Do($"tap {D}Dialog_monster/btn_left", "wait 1");
		// the arrow shows team 2, which is empty: the race is refused; back to team 1
		Assert.Contains("text: Choose a team with monsters in it.", p.Do($"tap {R}MENU_PVP/Common_player/win0/yaji_r", "wait 1", $"tap {R}MENU_PVP/btn_start", $"show {D}Dialog_base"));
		p.Do($"tap {D}Dialog_base/btn_left", "wait 1", $"tap {R}MENU_PVP/Common_player/win1/yaji_l", "wait 1");
		// the race with the team on screen, no helper
		Assert.Contains("[scene] MainGame", p.Do($"tap {R}MENU_PVP/btn_start", "wait 3"));
		var g = Share.get().param.mainGame;
		Assert.True(g.isPVP);
		Assert.Equal(p.User.Monsters.First(m => m.Serial == p.User.Teams[0][0]).Id, g.deck[0].id);
		Assert.True(g.deck[4].id <= 0);
	}

	[Fact]
	public void FreePvpWithoutATicketBuysOneForACrystal()
	{
		using var p = new Play();
		p.ToMenu();
		p.User.PvpTicket = 0; Share.get().param.user.pvpTicket = 0;
		int crystal = p.User.Crystal;
		string log = p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_race", "wait 1", $"tap {R}HOME/Button_Event", "wait 1", $"tap {R}MAP/map00/vs", $"show {D}Dialog_base");
		Assert.Contains("text_title: You have no VS tickets.", log);
		Assert.Contains("text: Do you want to spend 1 Crystal\\nto buy a VS ticket?", log);
		p.Do($"tap {D}Dialog_base/btn_left", "wait 2");
		Assert.Equal(crystal - 1, p.User.Crystal);
		Assert.Equal(0, p.User.PvpTicket);	// bought and used
		Assert.Equal(1, p.User.PvpRuns);
		Assert.Equal(8, Utility.race().pageMgr().getPage());
		// back, confirmed: the map again, whose VS area asks once more (no ticket left)
		p.Do($"tap {R}btn_back", "wait 1", $"tap {D}Dialog_base/btn_left", "wait 2");
		Assert.Equal(0, Utility.race().pageMgr().getPage());
		Assert.Contains("text_title: You have no VS tickets.", p.Do($"tap {R}MAP/map00/vs", $"show {D}Dialog_base"));
	}

	[Fact]
	public void OnlyNewStarsGivePrizesAndASpecialLevelOpensItsDialogFirst()
	{
		using var p = new Play();
		ToOperator(p);
		p.Do("wait 14", $"tap {R}Deck/CommonP/Card/Change_00", $"tap {R}Deck/TextSignU/btnCommon", "wait 5");
		p.User.Races[1] = new[] { 1, 1, 2 }; Share.get().param.raceClearState[1] = 2 + 3;	// two stars already
		int crystal = p.User.Crystal;
		p.User.Exp = 980;	// +40: level 5 (1000), past 2 to 4
		Share.get().param.mainGame.clearTime = 90;
		p.Do("send ScriptObject GameClear", "wait 8", $"tap {R}Deck/SkipCollider", "wait 6");
		// the third star only: its monster, no crystal again
		string log = p.Do("wait 3", $"show {D}Dialog_clearbonus");
		Assert.Contains("Dialog_clearbonus/00/monster/text: Tide Drake", log);
		Assert.DoesNotContain("Dialog_clearbonus/01/", log);
		Assert.Contains("star2: RACE_star_on", log);
		Assert.Equal(3 + 3, Share.get().param.raceClearState[1]);
		Assert.Equal(crystal, p.User.Crystal);
		Assert.Contains(p.User.Monsters, m => m.Id == 4);
		// level 5 is special: its dialog, then the reward, then the new limits
		p.Do($"tap {D}Dialog_clearbonus/btn_left", "wait 3");
		Assert.Equal(5, p.User.Level);
		Assert.True(Utility.dialogRankUpSpecial().gameObject.activeSelf);
		p.Do($"tap {D}Dialog_rankup_special/btn_left", "wait 2", $"tap {D}Dialog_rankup_reward", "wait 2");
		int N(string n) => Engine.Lookup(D + "Dialog_rankup/" + n).GetComponent<NumberFont>().Value;
		Assert.Equal((1, 5, 20, 22), (N("num_rank0"), N("num_rank1"), N("num_rp0"), N("num_rp1")));
		Assert.Equal(22, p.User.Rp);	// RP filled to the new maximum
	}

	[Fact]
	public void ARaceAboveTheMaximumRpOrRefusedByTheServerTakesNothing()
	{
		using var p = new Play();
		ToRaceList(p);
		var u = Share.get().param.user;
		u.racePointNow = 0; u.racePointMax = 4;	// race 1 takes 5
		Assert.Contains("Insufficient Max RP", p.Do($"tap {R}RACE/race/grid/cell_00000000", $"show {D}Dialog_base"));
		// the game counts enough RP, the server does not: the start is refused with its message
		u.racePointNow = u.racePointMax = 20;
		p.User.Rp = 3; p.User.RpTime = GameServer.Server.Now;
		p.Do($"tap {D}Dialog_base/btn_left");
		string log = Confirm(p, "Mira") + p.Do($"show {D}Dialog_base");
		Assert.Contains("text: Not enough Race Points.", log);
		Assert.Equal(3, p.User.Rp);
		Assert.Equal(MenuRace.Page.confirm, Utility.race().pageMgr().getPage());
	}
}
