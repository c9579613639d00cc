// Ranked PvP, rankings and rewards, and the fever stage (menus and scene FeverGame), driven through the host's commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class PvpFeverTests
{
	const string R = "UI Root (2D)/Camera/Anchor/MENU_RACE/", K = R + "RACE_RANKING/", D = "UI Root (2D)/Camera/Anchor/Dialog/";
	const string Cp = "CapsulePusher/", Pocket = Cp + "Collider/Point", Checker = Cp + "chacker_set/chacker_0_on", St = "UI Root (2D)/Camera/Anchor/FEVER/FEVER_MENU/";

	/// A logged-in user on the rank hub (race tab, the fever/VS button) while the server runs event EVT (its start's --pvp-event); SETUP changes the server first.
	static Play Hub(int evt = 1, System.Action<GameServer.Server> setup = null)
	{
		var p = new Play(setup: s => { GameServer.Program.Options(s, new[] { "--pvp-event", evt.ToString() }); setup?.Invoke(s); });
		p.ToMenu();
		p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_race", "wait 1", $"tap {R}HOME/Button_Fever", "wait 2");
		return p;
	}
	static long Serial(Play p, int id) => p.User.Monsters.First(m => m.Id == id).Serial;
	static string Held(string root, long serial) => Engine.Path(Engine.Lookup(root).GetComponentsInChildren<TestDrag>().First(d => d.tagZ == serial).gameObject);
	static string Label(Play p, string path) => Engine.Lookup(path).GetComponent<UILabel>().text;
	static string Digits(string path) => ((NumberFont)Engine.Lookup(path).GetComponent<NumberFont>()).Value.ToString();
	static bool Shown(string path) => Engine.Lookup(path) is GameObject g && g.activeInHierarchy;

	[Fact]
	public void HubShowsStatePointsAndRankAndTheRankingListInOrder()
	{
		using var p = Hub(setup: s => s.Users[1002].PvpPoint = 500);
		Assert.Equal("VS RACE is on", Label(p, K + "Main/Label_EventInformation1"));
		Assert.Equal("0", Label(p, K + "Main/Label_PlayerPoint"));
		Assert.Equal("5", Label(p, K + "Main/Label_PlayerRanking"));
		Assert.Equal("PvP TEAM A", Label(p, K + "Main/Label_Team"));
		// the event schedule: its image from the server, then closed
		p.Do($"tap {K}Main/Button_Schedule", "wait 1");
		Assert.NotNull(Engine.Lookup(K + "Main/RankingSchedule/Texture_Schedule").GetComponent<UITexture>().mainTexture);
		p.Do($"tap {K}Main/RankingSchedule/btn_close", "wait 1");
		Assert.Null(Engine.Lookup(K + "Main/RankingSchedule"));
		p.Do($"tap {K}Main/Button_RankingList", "wait 2");
		var names = Enumerable.Range(0, 5).Select(i => Label(p, K + $"RankingList/List/grid/cell_{i:D8}/Label_UserName")).ToArray();
		Assert.Equal(new[] { "Kenta", "Lulu", "Mira", "Oskar", "Breeder" }, names);
		Assert.Equal("500", Label(p, K + "RankingList/List/grid/cell_00000000/Label_Value_WeekPoint"));
		Assert.Equal("Breeder", Label(p, K + "RankingList/Window_PlayerInfo/Label_UserName"));
	}

	[Fact]
	public void RankedPvpSavesTheTeamStartsWithATicketAndAWinGivesPoints()
	{
		using var p = Hub();
		int tickets = p.User.PvpTicket;
		long s9 = Serial(p, 9);
		p.Do($"tap {K}Main/Button_SubMenu", "wait 2");
		p.Do($"point {K}Race_Pvp/Team/win0/DropRoot0/_drop", "tap " + Held(K + "Race_Pvp/UserDrag", s9), "wait 1");
		string log = p.Do($"tap {K}Race_Pvp/Button_Start", "wait 1", $"show {D}Dialog_base");
		Assert.Equal(s9, p.User.PvpTeams[0][0]);	// the team was saved before the ticket is asked
		Assert.Contains("Use a VS ticket?", log);
		log = p.Do($"tap {D}Dialog_base/btn_left", "wait 2", $"show {R}Deck_pvp");
		Assert.Equal(tickets - 1, p.User.PvpTicket);
		Assert.Contains("NameText: Oskar", log);	// the nearest in PvP points, with his rank and points
		Assert.Contains("Label_ValueRank: 4", log);
		Assert.Equal(9, Share.get().param.mainGame.deck[0].id);
		log = p.Do($"tap {R}Deck_pvp/CommonP/Card/Change_00", $"tap {R}Deck_pvp/TextSignU/btnCommon", "wait 5", "scene");
		Assert.Contains("[scene] MainGame", log);
		Assert.True(Share.get().param.mainGame.isPVP);
		// back with a win: the result page shows the server's points, then the hub
		p.Do("send ScriptObject GameClear", "wait 3");
		Assert.Equal(7, Utility.race().pageMgr().getPage());
		Assert.Equal(10, p.User.PvpPoint);
		Assert.Equal("10", Digits(R + "RESULT_pvp/num_pvp_point"));
		Assert.False(Share.get().param.resultPage);
		p.Do($"tap {R}RESULT_pvp/btn_next", "wait 3");
		Assert.Equal("10", Label(p, K + "Main/Label_PlayerPoint"));
		Assert.Equal("4", Label(p, K + "Main/Label_PlayerRanking"));
		// without tickets: its message, and nothing is taken
		p.User.PvpTicket = 0; Share.get().param.user.pvpTicket = 0;
		p.Do($"tap {K}Main/Button_SubMenu", "wait 2", $"tap {K}Race_Pvp/Button_Start", "wait 1", $"tap {D}Dialog_base/btn_left", "wait 1");
		Assert.Equal(Share.get().dataTableManager.GetString("RACE_02000_pvp_ng_ticket"), Label(p, D + "Dialog_base/text"));
		Assert.Equal(1, p.User.PvpRuns);
	}

	[Fact]
	public void RewardsListBothAndClaimOne()
	{
		using var p = Hub();
		p.User.PvpPoint = 60;
		int tickets = p.User.PvpTicket, gold = p.User.Gold;
		p.Do($"tap {K}Main/Button_Reward", "wait 2");
		string w = K + "Reward/List/grid/";
		Assert.Equal("1 RANK", Label(p, w + "cell_00000000/Label_RewardName"));
		Assert.False(Shown(w + "cell_00000000/Button_Reward"));	// rank rewards wait for the ranking count
		p.Do($"tap {K}Reward/btn_Point", "wait 2");
		Assert.Equal(4, Enumerable.Range(0, 5).Count(i => Shown(w + $"cell_{i:D8}")));
		Assert.True(Shown(w + "cell_00000001/Button_Reward"));	// 50 points: reached
		// 100: not yet, LOCKED (its collider off): a tap claims nothing, though the server would count the points reached meanwhile
		p.User.PvpPoint = 100;
		p.Do($"tap {w}cell_00000002/Button_Reward", "wait 1");
		Assert.Equal((tickets, gold), (p.User.PvpTicket, p.User.Gold));
		p.Do($"tap {w}cell_00000000/Button_Reward", "wait 1");
		Assert.Equal((tickets + 1, gold + 1000), (p.User.PvpTicket, p.User.Gold));
		Assert.True(Shown(w + "cell_00000000/Sprite_Cleared"));
		Assert.False(Shown(w + "cell_00000000/Button_Reward"));
	}

	[Fact]
	public void RewardClaimsRefusedWhenTakenOrNotAllowed()
	{
		using var p = Hub(0);	// the ranking count: rank rewards can be taken
		p.Do($"tap {K}Main/Button_Reward", "wait 2");
		string c = K + "Reward/List/grid/cell_00000002/";
		Assert.True(Shown(c + "Button_Reward"));	// rank 5: the 4-10 band
		int crystal = p.User.Crystal;
		// refused: nothing given, the connecting dialog closed and no other, the page takes input again
		void Refused()
		{
			p.Do($"tap {c}Button_Reward", "wait 1");
			Assert.Equal(crystal, p.User.Crystal);
			Assert.False(Shown(D + "Dialog_base"));
			Assert.False(Utility.tab().dialogBg.activeSelf);
		}
		// taken meanwhile (another device): already taken (12)
		p.Server.RankedOf(p.User).RankTaken.Add(3);
		Refused();
		// rank 1 meanwhile, out of the band: not allowed (18)
		p.Server.RankedOf(p.User).RankTaken.Clear();
		p.User.PvpPoint = 1000;
		Refused();
		// back in the band: the same button claims it
		p.User.PvpPoint = 0;
		p.Do($"tap {c}Button_Reward", "wait 1");
		Assert.Equal(crystal + 10, p.User.Crystal);
		Assert.True(Shown(c + "Sprite_Cleared"));
		Assert.False(Shown(c + "Button_Reward"));
	}

	/// The fever event's stage list, the first stage (1 key) started: scene FeverGame, past the ready animation.
	static Play Fever(System.Action<GameServer.Server> setup = null)
	{
		var p = Hub(2, setup);
		p.Do($"tap {K}Main/Button_SubMenu", "wait 2", $"tap {K}Race_Fever/List/grid/cell_00000000", "wait 1", $"tap {D}Dialog_base/btn_left", "wait 3", "wait 4");
		return p;
	}
	static FeverGameState Fgs => GameObject.Find("FeverManager").GetComponent<FeverGameState>();
	static void Shoot(Play p, int n) { p.Do("point " + Cp + "CoinShotHitArea1"); for (int i = 0; i < n; i++) p.Do("key Mouse0", "wait 1.2"); p.Do("point"); }

	/// The capsules shot (no longer held kinematic in the shooter), by name.
	static Rigidbody[] Eggs() => Engine.Lookup(Cp + "coinAll").GetComponentsInChildren<Rigidbody>().Where(b => !b.isKinematic).ToArray();
	static string[] Shot() => Eggs().Select(b => b.name).ToArray();
	static int TypeOf(string egg) => int.Parse(egg.Split('_')[2]);
	static bool IsTime(int type) => type >= 7 && type <= 9;
	/// The first stage with only the given rates (others 0).
	static System.Action<GameServer.Server> Rates(params (string key, int rate)[] rates) => s =>
	{
		var st = s.Master["fever_stage_master"][0].AsObject();
		foreach (var k in st.Select(x => x.Key).Where(k => k.EndsWith("_rate")).ToList()) st[k] = 0;
		foreach (var (k, r) in rates) st[k] = r;
	};

	[Fact]
	public void FeverStageShootCatchAndTheHaulBackToTheMap()
	{
		using var p = Fever();
		Assert.Equal(0, p.User.FeverKey);
		Assert.Contains("[scene] FeverGame", p.Do("scene"));
		Shoot(p, 5);
		var shot = Shot();
		Assert.Equal(5, shot.Length);
		// two reach the pocket: time capsules add time, the others join the haul
		foreach (var e in shot.Take(2)) p.Do($"hit {Pocket} {Cp}coinAll/{e}");
		int haul = shot.Take(2).Count(e => !IsTime(TypeOf(e)));
		var list = Fgs._capsulePusher.GetCapsuleList();
		Assert.Equal(haul, list.Count);
		// one goes through the checker: the roulette spins and a capsule drops from item_out
		p.Do($"hit {Checker} {Cp}coinAll/{shot[2]}", "wait 5");
		Assert.Equal(6, Shot().Length);
		// time runs out: the result shows the haul, then Menu opens the map
		p.Do("wait 40");
		Assert.True(Shown("UI Root (2D)/Camera/Anchor/FEVER/FEVER_RESULT"));
		// after time is up, a capsule through the idle checker is not counted: no roulette starts
		p.Do($"hit {Checker} {Cp}coinAll/{shot[3]}");
		Assert.False(Engine.Lookup(Checker).GetComponent<Checker_Fever>()._isStart);
		foreach (var t in list.Select(c => c._type).Distinct())
			Assert.Equal(list.Count(c => c._type == t).ToString(), Digits($"UI Root (2D)/Camera/Anchor/FEVER/FEVER_RESULT/capsule_{t}/num"));
		Assert.Contains("[scene] Menu", p.Do("tap UI Root (2D)/Camera/Anchor/FEVER/FEVER_RESULT/btn_next", "wait 3"));
		Assert.Equal(0, Utility.race().pageMgr().getPage());
		Assert.True(Shown(R + "MAP"));
		Assert.False(Share.get().param.pvpData.GetFeverResultPage());
	}

	[Fact]
	public void FeverWithoutAKeyShowsItsMessage()
	{
		using var p = Hub(2, s => s.Master["start"]["fever_key"] = 0);
		string log = p.Do($"tap {K}Main/Button_SubMenu", "wait 2", $"show {K}Race_Fever/List/grid/cell_00000000");
		Assert.Contains("Label_KeyCount: 1", log);
		p.Do($"tap {K}Race_Fever/List/grid/cell_00000000", "wait 1");
		Assert.Equal("Not enough fever keys.", Label(p, D + "Dialog_base/text"));
	}

	[Fact]
	public void RouletteDrawsByTheFeverRates()
	{
		using var p = Fever(Rates(("grade1_monster_rate", 60), ("coin1_rate", 30), ("time1_rate", 11)));
		var n = new int[16];
		for (int i = 0; i < 10000; i++) n[Fgs.CapsuleProbability()]++;
		// rolls 1..100 (the sum, 101, is left out): 60% blue, 30% gold, 10% time
		Assert.Equal(10000, n[0] + n[4] + n[7]);
		Assert.InRange(n[0], 5700, 6300);
		Assert.InRange(n[4], 2700, 3300);
		Assert.InRange(n[7], 800, 1200);
		// the checker's roulette draws by the same rates
		Shoot(p, 1);
		var before = Eggs();
		p.Do($"hit {Checker} {Cp}coinAll/{Shot()[0]}", "wait 5");
		Assert.Contains(TypeOf(Eggs().Except(before).Single().name), new[] { 0, 4, 7 });
	}

	[Fact]
	public void TheQueuesHeadIsTheCapsuleShotNext_NoneSkipped()
	{
		using var p = Fever(Rates(("grade1_monster_rate", 34), ("coin1_rate", 33), ("grade2_monster_rate", 33)));
		var menu = Engine.Lookup("UI Root (2D)/Camera/Anchor/FEVER").GetComponent<MenuRace_fever>();
		var heads = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 8; i++) { heads.Add(Engine.Lookup(St + "Capsule_Window/Capsule_0/sprite_capsule_icon").GetComponent<UISprite>().spriteName); Shoot(p, 1); }
		// while one capsule waits in the shooter, the queue's head is the one that follows it
		Assert.Equal(heads.Take(7), Shot().OrderBy(e => int.Parse(e.Split('_')[1])).Skip(1).Select(e => menu.GetCapsuleSpriteName(TypeOf(e))));
	}

	[Fact]
	public void TimeCapsulesAddTimeAndAreNotHauled()
	{
		using var p = Fever(Rates(("time1_rate", 100)));
		Shoot(p, 2);
		var shot = Shot();
		Assert.All(shot, e => Assert.Equal(7, TypeOf(e)));
		int before = int.Parse(Digits(St + "time_num"));
		p.Do($"hit {Pocket} {Cp}coinAll/{shot[0]}");
		int after = int.Parse(Digits(St + "time_num"));
		Assert.InRange(after - before, 2, 3);	// FEVER_RACE_TIME1 (3 s), less the frame
		Assert.True(Shown(St + "effect_addtime/time_2"));
		Assert.Empty(Fgs._capsulePusher.GetCapsuleList());
	}
}
