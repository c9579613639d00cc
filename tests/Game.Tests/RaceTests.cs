using System.Linq;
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

	/// On to the operator page: team, helper Mira (a friend), confirm.
	static string ToOperator(Play p)
	{
		string log = ToRaceList(p) + p.Do($"tap {R}RACE/race/grid/cell_00000000", "wait 1", $"tap {R}ORDER/btn_supp", "wait 1", $"show {R}FRIEND");
		string l = log.Split('\n').First(x => x.TrimEnd().EndsWith("friend_name: Mira"));
		return log + p.Do("tap " + l.Substring(6, l.IndexOf("/friend_name:") - 6), "wait 1", $"tap {R}CONFIRM/btn_ok", "wait 1");
	}

	[Fact]
	public void StoryRaceStartsAfterTheOperatorTalk()
	{
		using var p = new Play();
		string log = ToOperator(p);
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
	public void ClearShowsGoldExpAndStars()
	{
		using var p = new Play();
		ToOperator(p);
		p.Do("wait 14", $"tap {R}Deck/CommonP/Card/Change_00", $"tap {R}Deck/TextSignU/btnCommon", "wait 5");
		int gold = p.User.Gold;
		p.User.Exp = 80;	// +40: level 2 needs 100
		Share.get().param.mainGame.clearTime = 100;
		p.Do("send ScriptObject GameClear", "wait 8", $"tap {R}Deck/SkipCollider", "wait 6");
		Assert.Equal(gold + 200, p.User.Gold);
		Assert.Equal(gold + 200, Share.get().param.user.gold);
		string log = p.Do($"show {R}RESULT_normal", $"show {D}Dialog_clearbonus");
		Assert.Contains("race_title: First Lap", log);
		Assert.Contains("Star2: RACE_star_on", log);
		Assert.DoesNotContain("Star3: RACE_star_on", log);	// 100 s: within star_2 (120), not star_3 (90)
		Assert.Equal(2 + 3, Share.get().param.raceClearState[1]);
		// the clear bonus, then the level-up's reward dialog
		p.Do("wait 3", $"tap {D}Dialog_clearbonus/btn_left", "wait 3");
		Assert.Equal(2, p.User.Level);
		Assert.Equal(2, Share.get().param.user.rank);
		Assert.True(Utility.dialogRankUpReward().gameObject.activeSelf || Utility.dialogRankUpSpecial().gameObject.activeSelf);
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
		// full: refused with its message; no crystals: its message
		p.Do($"tap {D}Dialog_base/btn_left", "wait 1");
		Assert.Equal(17, Status("ShopCure", p.User));
		p.User.Rp = 0; p.User.Crystal = 0;
		Assert.Equal(13, Status("ShopCure", p.User));
	}

	[Fact]
	public void FreePvpWithATicketOpensThePvpPage()
	{
		using var p = new Play();
		p.ToMenu();
		int tickets = p.User.PvpTicket;
		p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_race", "wait 1", $"tap {R}HOME/Button_Event", "wait 1", $"tap {R}MAP/map00/vs", $"show {D}Dialog_base", $"tap {D}Dialog_base/btn_left", "wait 2");
		Assert.Equal(tickets - 1, p.User.PvpTicket);
		Assert.True(Share.get().param.mainGame.isPVP);
		Assert.Equal(8, Utility.race().pageMgr().getPage());
		Assert.Equal("Oskar", Share.get().param.mainGame.pvpEnemy.name);	// the nearest in PvP points
	}

	/// The server's status for ROUTE asked by user U.
	static int Status(string route, GameServer.User u)
	{
		using var h = new System.Net.Http.HttpClient();
		var form = new System.Net.Http.FormUrlEncodedContent(new System.Collections.Generic.Dictionary<string, string> { ["user_id"] = u.Id.ToString(), ["password"] = u.Password });
		var a = System.Text.Json.Nodes.JsonNode.Parse(h.PostAsync("http://" + System.Environment.GetEnvironmentVariable("GAME_SERVER") + "/" + route, form).Result.Content.ReadAsStringAsync().Result);
		return (int)a["status"];
	}

	[Fact]
	public void StarsFollowTheRaceTimes()
	{
		var s = new GameServer.Server();
		var row = s.Master["race_master"][0];
		Assert.Equal(3, GameServer.Server.Stars(row, 90));
		Assert.Equal(2, GameServer.Server.Stars(row, 91));
		Assert.Equal(1, GameServer.Server.Stars(row, 180));
		Assert.Equal(0, GameServer.Server.Stars(row, 181));
	}
}
