using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests
{
	const string D = "/UI Root (2D)/Camera/Anchor/Dialog/", Ok = "tap " + D + "Dialog_base/btn_left", Bonus = "tap " + D + "Dialog_LB/menu_attendance/btn_left";
	static int Num(string path) => Engine.Lookup("MENU_TAB/Header/" + path).GetComponent<NumberFont>().Value;
	static bool Active(string path) => Engine.Lookup(path)?.activeInHierarchy == true;
	static string Text(string path) => Engine.Lookup(path).GetComponent<UILabel>().text;
	// the home page reloaded (footer home tab): the header shows the server's values again
	const string Home = "tap MENU_TAB/Footer/btn_home";
	// the post box (DialogHomeInfo): its gift tab, the first entry's claim
	const string Info = D + "DialogHomeInfo", Present = "tap " + Info + "/TabBtn/btn_Present", First = "tap " + Info + "/panel/grid/Info_00";
	const string Open = "tap MENU_HOME/HOME/btn_post", Close = "tap " + Info + "/btn_Close";

	/// Runs the commands, each followed by frames until the network is idle, then 1 s of tweens.
	static string Do(Play p, params string[] lines)
	{
		var log = "";
		foreach (var l in lines)
		{
			log += p.Do(l);
			for (int n = 0; n < 300 && Share.get().network.IsNetworkStart(); n++) p.Do("frames 1");
		}
		return log + p.Do("wait 1");
	}

	/// Scene Menu with the first home answer read (the news rows made).
	static Play LoggedIn(out GameServer.User u)
	{
		var p = new Play();
		p.ToMenu(bonusOpen: true);
		Do(p, "wait 1");
		Assert.NotNull(Engine.Lookup("MENU_HOME/HOME/info/grid/cell_00000000"));
		u = p.User;
		return p;
	}

	[Fact]
	public void HomeLoadsHeaderNewsAndLoginBonus()
	{
		using var p = LoggedIn(out var u);
		Assert.Equal(u.Gold, Num("num_gold"));
		Assert.Equal(u.Crystal, Num("num_cry"));
		Assert.Equal(u.Level, Num("num_rank"));
		Assert.Equal(u.PvpTicket, Num("num_vs"));
		Assert.Equal(u.Rp, Num("num_rp/num_rp_nume"));
		var show = Do(p, "show MENU_HOME/HOME/info/grid");
		Assert.Contains("Welcome to the Race!", show);
		Assert.Contains("You have completed 1 mission.", show);
		Assert.Contains("You have received 1 Friend request.", show);
		Assert.Contains("Spring Cup", Do(p, "show MENU_HOME/HOME/EventsHeld"));
		// the login bonus card opens on the first home of a day (bonus day 1 gives 1000 gold), not again the same day;
		// the other dialogs stay hidden until opened
		Assert.True(Active(D + "Dialog_LB"));
		Assert.False(Active(D + "Dialog_monster") || Active(D + "Dialog_rankup_reward"));
		Assert.Equal(3000 + 1000, u.Gold);
		Do(p, Bonus, "wait 1", Home, "wait 1");
		Assert.False(Active(D + "Dialog_LB"));
		Assert.Equal(4000, u.Gold);
	}

	[Fact]
	public void EventBannersOpenTheirDialogOrLink()
	{
		using var p = LoggedIn(out _);
		Do(p, Bonus);
		// the top block's internal event: its dialog, closed again; the bottom banner's external one: its link
		Do(p, "tap MENU_HOME/HOME/EventsHeld/DraggablePanel/Grid/EventButton_00");
		Assert.Equal("Spring Cup", Text(D + "DialogBanner/Title"));
		Do(p, "tap " + D + "DialogBanner/btn_Close");
		Assert.False(Active(D + "DialogBanner"));
		Assert.Contains("[OpenURL] http://game.example/", Do(p, "tap MENU_HOME/HOME/BottomBanner/DraggablePanel/Grid/EventButton_00"));
	}

	[Fact]
	public void GiftsFromNewsListAndPostBox()
	{
		using var p = LoggedIn(out var u);
		Do(p, Bonus, "wait 1");
		// news list: the crystal gift (row 1), counted by the game before any reload
		Do(p, "tap MENU_HOME/HOME/info/grid/cell_00000001", Ok, "wait 1");
		Assert.Equal(50 + 10, Share.get().param.user.crystal);
		Do(p, Home, "wait 1");
		Assert.DoesNotContain("A welcome gift of crystals", Do(p, "show MENU_HOME/HOME/info/grid"));
		// post box: the monster gift alone, then every gift at once
		int monsters = u.Monsters.Count;
		Do(p, Open, "wait 1", Present,
			First, Ok, "wait 1");
		Assert.Equal(monsters + 1, u.Monsters.Count);
		Assert.Equal(monsters + 1, Share.get().param.monstersList.Count);
		lock (p.Server) { u.Infos.Add(new GameServer.Info { Id = 901, Type = 1, Num = 700, Message = "Gold" }); u.Infos.Add(new GameServer.Info { Id = 902, Type = 5, Num = 2, Message = "Tickets" }); }
		Do(p, Close, Home, "wait 1", Open, "wait 1",
			Present, "tap " + Info + "/btn_Accept", "wait 1");
		Assert.Equal(4000 + 700, Num("num_gold"));
		Assert.Equal(3 + 2, Num("num_vs"));
		Assert.DoesNotContain(u.Infos, i => i.Type != 0);
		Do(p, "tap " + Info + "/receive_all_window/button_receive_close");
		Assert.False(Active(Info + "/receive_all_window"));
	}

	[Fact]
	public void StonesPast999AndFullBoxAreRefused()
	{
		using var p = LoggedIn(out var u);
		lock (p.Server)
		{
			u.Stones[0] = 995;
			u.Infos.Clear();
			u.Infos.Add(new GameServer.Info { Id = 911, Type = 9, Num = 10, Message = "Stones" });
			u.Infos.Add(new GameServer.Info { Id = 912, Type = 6, ItemId = 2, Num = 1, Message = "Monster" });
			u.Box = u.Monsters.Count;
		}
		Do(p, Bonus, "wait 1", Home, "wait 1");
		// post box: refused before asking, with its message
		Do(p, Open, "wait 1", Present);
		Do(p, First, Ok, "wait 1");
		Assert.Equal(Share.get().dataTableManager.GetString("POST_SINGLE_WARNING_STONE"), Text(D + "Dialog_base/text"));
		Do(p, Ok, Close, "wait 1");
		// news list: the server refuses (23) with the error dialog, for the stones and for the full box; both stay in the list
		foreach (var row in new[] { "cell_00000000", "cell_00000001" })
		{
			Do(p, "tap MENU_HOME/HOME/info/grid/" + row, Ok);
			Assert.True(Active(D + "Dialog_base"));
			Assert.Equal(Share.get().dataTableManager.GetString("NET_error"), Text(D + "Dialog_base/text"));
			Do(p, Ok);
		}
		Assert.Equal(995, u.Stones[0]);
		Assert.Equal(2, u.Infos.Count);
		Assert.Equal(2, Share.get().param.informationsList.Count);
		// RECEIVE ALL warns of both; closed, its warnings do not show at the next RECEIVE ALL
		string[] warnings = { Info + "/receive_all_window/lable_monster_warning", Info + "/receive_all_window/receive_data_group/lable_stone_warning" };
		Do(p, Open, "wait 1", Present, "tap " + Info + "/btn_Accept", "wait 1");
		Assert.All(warnings, w => Assert.True(Active(w)));
		lock (p.Server) { u.Infos.Clear(); u.Infos.Add(new GameServer.Info { Id = 913, Type = 1, Num = 700, Message = "Gold" }); }
		Do(p, "tap " + Info + "/receive_all_window/button_receive_close", Close, Home, "wait 1", Open, "wait 1", Present, "tap " + Info + "/btn_Accept", "wait 1");
		Assert.Empty(u.Infos);
		Assert.All(warnings, w => Assert.False(Active(w)));
	}

	[Fact]
	public void BgmSwitchIsKeptAfterRestart()
	{
		string data;
		using (var p = LoggedIn(out _))
		{
			data = p.Data;
			Do(p, Bonus, "tap MENU_HOME/HOME/btn_option", "wait 1", "tap MENU_HOME/OPTION/grid/bgm/btn_off", "tap MENU_HOME/OPTION/btn_back", "wait 1");
			Assert.False(Share.get().save.bgmFlg);
			Assert.Equal("OPTION_btn_off00", Engine.Lookup("OPTION/grid/bgm/btn_off/Background").GetComponent<UISprite>().spriteName);
		}
		using (var p = new Play(data: data))
		{
			p.ToMenu();
			Do(p, "wait 1");
			Assert.False(Share.get().save.bgmFlg);
			Do(p, "tap MENU_HOME/HOME/btn_option", "wait 1", "tap MENU_HOME/OPTION/grid/bgm/btn_on", "tap MENU_HOME/OPTION/btn_back", "wait 1");
			Assert.True(Share.get().save.bgmFlg);
		}
	}

	[Fact]
	public void TabsChangeAndRpRefills()
	{
		using var p = LoggedIn(out var u);
		Do(p, Bonus, "wait 1");
		foreach (var (tab, root) in new[] { ("btn_race", "MENU_RACE"), ("btn_monster", "MENU_MONSTER"), ("btn_gacha", "MENU_GACHA"), ("btn_friend", "MENU_FRIEND"), ("btn_home", "MENU_HOME") })
		{
			Do(p, "tap MENU_TAB/Footer/" + tab, "wait 1");
			Assert.True(Active(root), root);
			Assert.False(Active(root == "MENU_HOME" ? "MENU_RACE" : "MENU_HOME"));
		}
		// 2 RP used 1201 s ago: 2 come back after 1200 s
		var user = Share.get().param.user;
		int max = user.racePointMax;
		user.racePoint = max - 2;
		user.update_d = RaldanoDate.getUnixTime() - user.diffTime - 1201;
		Do(p, "wait 1");
		Assert.Equal(max, user.racePointNow);
		Assert.Equal(max, Num("num_rp/num_rp_nume"));
	}

	[Fact]
	public void MissionsClaimOneThenAll()
	{
		using var p = LoggedIn(out var u);
		lock (p.Server) { u.Grown = 1; u.PvpRuns = 1; }
		Do(p, Bonus, Home);
		// the news row of the cleared missions leads to the list: missions 2, 3 and 4 (friend points, crystals, a ticket) first
		Assert.Contains("You have completed 3 missions.", Do(p, "show MENU_HOME/HOME/info/grid/cell_00000003"));
		Do(p, "tap MENU_HOME/HOME/info/grid/cell_00000003");
		Assert.StartsWith("You have completed 3 missions.\n", Text(D + "Dialog_base/text"));	// the row's own text
		Do(p, Ok);
		Assert.True(Active("MENU_HOME/MISSION"));
		const string rows = "MENU_HOME/MISSION/LIST/list/grid/";
		Do(p, "tap " + rows + "1/c01/btn_clear00", Ok);
		Assert.Equal(200 + 100, u.FriendPoint);
		Assert.Equal(300, Share.get().param.user.friendPoint);
		Assert.True(Active(rows + "1/c02") && !Active(rows + "1/c01"));
		Do(p, "tap MENU_HOME/MISSION/btn_all", Ok);
		Assert.Equal("crystal 5\npvp_ticket 1\n", Text(D + "Dialog_base/text"));
		Assert.Equal((50 + 5, 3 + 1), (Num("num_cry"), Num("num_vs")));
		Assert.Equal((55, 4), (u.Crystal, u.PvpTicket));
		Assert.Equal(new[] { 2, 3, 4 }, u.MissionsTaken.OrderBy(i => i));
		Assert.True(Active(rows + "3/c02") && Active(rows + "4/c00"));
	}

	[Fact]
	public void MissionsAllWithNoneLeftLeavesThePageUsable()
	{
		using var p = LoggedIn(out var u);
		Do(p, Bonus, Home, "tap MENU_HOME/HOME/info/grid/cell_00000003", Ok);
		const string rows = "MENU_HOME/MISSION/LIST/list/grid/";
		Do(p, "tap " + rows + "1/c01/btn_clear00", Ok);
		Assert.Equal(new[] { 2 }, u.MissionsTaken);
		// nothing to claim: no dialog, and the page and footer still take taps
		Do(p, "tap MENU_HOME/MISSION/btn_all");
		Assert.False(Active(D + "Dialog_base"));
		Assert.True(Engine.Lookup("MENU_HOME/MISSION/btn_all").collider.enabled);
		Assert.True(Engine.Lookup("MENU_TAB/Footer/btn_home").collider.enabled);
	}

	[Fact]
	public void CouponKnownGivesItsItemUnknownAndUsedAreRefused()
	{
		using var p = LoggedIn(out var u);
		Do(p, Bonus, "tap MENU_HOME/HOME/btn_option");
		string Coupon(string code)
		{
			Do(p, "tap MENU_HOME/OPTION/grid/coupon", "type MENU_HOME/OPTION/menu_coupon " + code, "tap MENU_HOME/OPTION/menu_coupon/button_ok");
			var t = Text(D + "Dialog_base/text");
			Do(p, Ok);
			return t;
		}
		Assert.Equal("You received 100 CRYSTAL.", Coupon("WELCOME100"));
		Assert.Equal(50 + 100, u.Crystal);
		Assert.False(Active("MENU_HOME/OPTION/menu_coupon"));
		Assert.Equal("This coupon does not exist.", Coupon("NOPE"));
		Assert.Equal("This coupon was already used.", Coupon("welcome100"));
		Assert.Equal(150, u.Crystal);
		Assert.True(Active("MENU_HOME/OPTION/menu_coupon"));
		// no connection: the connecting dialog gives way to an error, and the panel takes a code again
		System.Environment.SetEnvironmentVariable("GAME_SERVER", null);
		Assert.StartsWith("[ Error code", Coupon("WELCOME100"));
		Assert.True(Engine.Lookup("MENU_HOME/OPTION/menu_coupon/button_ok").collider.enabled);
	}

	[Fact]
	public void HelpOpensShortLongAndPictureHelp()
	{
		using var p = LoggedIn(out _);
		var help = Share.get().dataTableManager.helpTable;
		const string h = "MENU_HOME/HELP/";
		Do(p, Bonus, "tap MENU_HOME/HOME/btn_help", "tap " + h + "Category/btn_contents");
		foreach (var (id, dialog) in new[] { (1, "Dialog_help"), (7, "Dialog_help_scr") })
		{
			Do(p, $"tap {h}Category_contents/list/grid/btn_help{id:00}");
			Assert.True(Active(D + dialog), dialog);
			Assert.Equal(help.First(x => x.HelpID == id).HelpDetail, Text(D + dialog + "/text"));
			Do(p, $"tap {D}{dialog}/btn_left");
			Assert.False(Active(D + dialog));
		}
		Assert.True(help.First(x => x.HelpID == 7).HelpDetail.Length >= 200);
		Do(p, "tap " + h + "btn_back", "wait 1", "tap " + h + "Category/btn_kihon", "wait 1", "tap " + h + "Category_kihon/list/grid/btn_help19");
		Assert.True(Active(D + "Dialog_help_pic"));
		Assert.Equal("Screen", Text(D + "Dialog_help_pic/text_title"));
	}

	[Fact]
	public void BackKeyOnHomeClosesTheTopDialogThenAsksToQuit()
	{
		using var p = LoggedIn(out _);
		SdkPump.calls.Clear();
		Do(p, "key Escape");
		Assert.False(Active(D + "Dialog_LB"));
		Do(p, "tap MENU_HOME/HOME/info/grid/cell_00000000", "key Escape");
		Assert.False(Active(D + "Dialog_base"));
		Assert.DoesNotContain(SdkPump.calls, c => c.StartsWith("AndroidDialog"));
		// nothing open: the quit dialog; NO stays on home, the back key asks again, and YES quits
		Assert.Contains("[AndroidDialog] GAME QUIT: GAME QUIT [YES] [NO]", Do(p, "key Escape", "gui NO"));
		Assert.False(Engine.QuitRequested);
		Assert.True(Active("MENU_HOME/HOME"));
		Assert.Contains("[Quit]", Do(p, "key Escape", "gui YES"));
		Assert.Equal(2, SdkPump.calls.Count(c => c == "AndroidDialog.Create GAME QUIT,GAME QUIT"));
	}
}
