using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests : System.IDisposable
{
	public void Dispose() { System.IO.Directory.CreateDirectory("/tmp/b_home2_logs"); if (Last != null) System.IO.File.WriteAllText("/tmp/b_home2_logs/" + System.DateTime.Now.Ticks + ".txt", Last.Out.ToString()); }//DBG
	public static Play Last;
	static int Num(string path) => Engine.Lookup("MENU_TAB/Header/" + path).GetComponent<NumberFont>().Value;
	static bool Active(string path) => Engine.Lookup(path)?.activeInHierarchy == true;
	// the home page reloaded (footer home tab): the header shows the server's values again
	const string Home = "tap MENU_TAB/Footer/btn_home";

	/// Runs the commands, each followed by frames until the network is idle (answers come in real time), then 1 s of tweens.
	static string Do(Play p, params string[] lines)
	{
		var log = "";
		foreach (var l in lines)
		{
			log += p.Do(l);
			var sw = System.Diagnostics.Stopwatch.StartNew();
			while (Share.get().network.IsNetworkStart() && sw.Elapsed.TotalSeconds < 20) { p.Do("frames 1"); System.Threading.Thread.Sleep(1); }
		}
		return log + p.Do("wait 1");
	}

	/// Scene Menu with the first home answer read (the news rows made).
	static void ToHome(Play p)
	{
		p.ToMenu();
		var sw = System.Diagnostics.Stopwatch.StartNew();
		while (Engine.Lookup("MENU_HOME/HOME/info/grid/cell_00000000") == null && sw.Elapsed.TotalSeconds < 20) { p.Do("frames 1"); System.Threading.Thread.Sleep(1); }
		p.Out.WriteLine("[DBG] tohome " + sw.Elapsed + " cell=" + (Engine.Lookup("MENU_HOME/HOME/info/grid/cell_00000000") != null));
		Do(p, "wait 1");
		var h = Engine.Lookup("MENU_HOME/HOME").GetComponent<MenuHome_home>();
		p.Out.WriteLine("[DBG] init=" + typeof(MenuHome_home).GetField("_initConnect", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(h) + " net=" + Share.get().network.IsNetworkStart() + " frame=" + Time.frameCount);
	}

	static Play LoggedIn(out GameServer.User u)
	{
		var p = new Play(); Last = p;
		ToHome(p);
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
		// the login bonus card opens on the first home of a day (bonus day 1 gives 1000 gold), not again the same day
		Assert.True(Active("/UI Root (2D)/Camera/Anchor/Dialog/Dialog_LB"));
		Assert.Equal(3000 + 1000, u.Gold);
		Do(p, "tap /UI Root (2D)/Camera/Anchor/Dialog/Dialog_LB/menu_attendance/btn_left", "wait 1", Home, "wait 1");
		Assert.False(Active("/UI Root (2D)/Camera/Anchor/Dialog/Dialog_LB"));
		Assert.Equal(4000, u.Gold);
	}

	[Fact]
	public void GiftsFromNewsListAndPostBox()
	{
		using var p = LoggedIn(out var u);
		Do(p, "tap /UI Root (2D)/Camera/Anchor/Dialog/Dialog_LB/menu_attendance/btn_left", "wait 1");
		// news list: the crystal gift (row 1)
		Do(p, "tap MENU_HOME/HOME/info/grid/cell_00000001", "tap /UI Root (2D)/Camera/Anchor/Dialog/Dialog_base/btn_left", "wait 1", Home, "wait 1");
		Assert.Equal(50 + 10, Num("num_cry"));
		Assert.DoesNotContain("A welcome gift of crystals", Do(p, "show MENU_HOME/HOME/info/grid"));
		// post box: the monster gift alone, then every gift at once
		int monsters = u.Monsters.Count;
		Do(p, "send MENU_HOME/HOME EventOpenInfo", "wait 1", "send /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo EventChangeTab /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo/TabBtn/btn_Present",
			"send /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo EventInfoOpen /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo/panel/grid/Info_00", "tap /UI Root (2D)/Camera/Anchor/Dialog/Dialog_base/btn_left", "wait 1");
		Assert.Equal(monsters + 1, u.Monsters.Count);
		Assert.Equal(monsters + 1, Share.get().param.monstersList.Count);
		lock (p.Server) { u.Infos.Add(new GameServer.Info { Id = 901, Type = 1, Num = 700, Message = "Gold" }); u.Infos.Add(new GameServer.Info { Id = 902, Type = 5, Num = 2, Message = "Tickets" }); }
		Do(p, "send MENU_HOME/HOME EventCloseInfo", Home, "wait 1", "send MENU_HOME/HOME EventOpenInfo", "wait 1",
			"send /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo EventChangeTab /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo/TabBtn/btn_Present", "send /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo ReceiveAllItem", "wait 1");
		Assert.Equal(4000 + 700, Num("num_gold"));
		Assert.Equal(3 + 2, Num("num_vs"));
		Assert.DoesNotContain(u.Infos, i => i.Type != 0);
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
		Do(p, "tap /UI Root (2D)/Camera/Anchor/Dialog/Dialog_LB/menu_attendance/btn_left", "wait 1", Home, "wait 1");
		// post box: refused before asking, with its message
		Do(p, "send MENU_HOME/HOME EventOpenInfo", "wait 1", "send /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo EventChangeTab /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo/TabBtn/btn_Present");
		Do(p, "send /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo EventInfoOpen /UI Root (2D)/Camera/Anchor/Dialog/DialogHomeInfo/panel/grid/Info_00", "tap /UI Root (2D)/Camera/Anchor/Dialog/Dialog_base/btn_left", "wait 1");
		Assert.Equal(Share.get().dataTableManager.GetString("POST_SINGLE_WARNING_STONE"), Engine.Lookup("/UI Root (2D)/Camera/Anchor/Dialog/Dialog_base/text").GetComponent<UILabel>().text);
		Do(p, "tap /UI Root (2D)/Camera/Anchor/Dialog/Dialog_base/btn_left", "send MENU_HOME/HOME EventCloseInfo", "wait 1");
		// news list: the server refuses (23) with the error dialog, for the stones and for the full box
		foreach (var row in new[] { "cell_00000000", "cell_00000001" })
		{
			Do(p, "tap MENU_HOME/HOME/info/grid/" + row, "tap /UI Root (2D)/Camera/Anchor/Dialog/Dialog_base/btn_left", "wait 1");
			Assert.Equal(Share.get().dataTableManager.GetString("NET_error"), Engine.Lookup("/UI Root (2D)/Camera/Anchor/Dialog/Dialog_base/text").GetComponent<UILabel>().text);
			Do(p, "tap /UI Root (2D)/Camera/Anchor/Dialog/Dialog_base/btn_left", "wait 1");
		}
		Assert.Equal(995, u.Stones[0]);
		Assert.Equal(2, u.Infos.Count);
	}

	[Fact]
	public void BgmSwitchIsKeptAfterRestart()
	{
		string data;
		using (var p = LoggedIn(out _))
		{
			data = p.Data;
			Do(p, "send MENU_HOME/HOME ButtonMove MENU_HOME/HOME/btn_option", "wait 1", "send MENU_HOME/OPTION BgmOff", "send MENU_HOME/OPTION backButton", "wait 1");
			Assert.False(Share.get().save.bgmFlg);
			Assert.Equal("OPTION_btn_off00", Engine.Lookup("OPTION/grid/bgm/btn_off/Background").GetComponent<UISprite>().spriteName);
		}
		using (var p = new Play(data: data))
		{
			ToHome(p);
			Assert.False(Share.get().save.bgmFlg);
			Do(p, "send MENU_HOME/HOME ButtonMove MENU_HOME/HOME/btn_option", "wait 1", "send MENU_HOME/OPTION BgmOn", "send MENU_HOME/OPTION backButton", "wait 1");
			Assert.True(Share.get().save.bgmFlg);
		}
	}

	[Fact]
	public void TabsChangeAndRpRefills()
	{
		using var p = LoggedIn(out var u);
		Do(p, "tap /UI Root (2D)/Camera/Anchor/Dialog/Dialog_LB/menu_attendance/btn_left", "wait 1");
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
}
