// Monster tab jobs through the start: box and sort, dex, power-up (and its exp and price rule), evolution,
// sell (and its price rule), team order (and the cost limit). Cards are dragged with `point` and `tap`.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests drive the menu through Play commands and check results in three places: the server-side
/// user (p.User), the client's shared param and save, and the live scene objects looked up by path.
/// </summary>
public class MonsterTests
{
	/// <summary>
	/// M is the root of the monster menu and U its upgrade page; Info is the upgrade info window,
	/// which holds the exp, price and level labels and the material and stone buttons.
	/// </summary>
	const string M = "UI Root (2D)/Camera/Anchor/MENU_MONSTER/", U = M + "UPGRADE/", Info = U + "upgrade_menu/window_upgrade_info/";

	/// <summary>
	/// Logs in to Menu, opens the footer's monster tab, then taps PAGE's button on the monster TOP
	/// page; the waits let each page open before the next tap. SETUP goes to the Play and can
	/// change the server's master data before the start.
	/// </summary>
	static Play Monster(string page, System.Action<GameServer.Server> setup = null)
	{
		var p = new Play(setup: setup);
		p.ToMenu();
		p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_monster", "wait 1", "tap " + M + "TOP/" + page, "wait 2");
		return p;
	}

	/// The path of the card in GRID (a page's card list) that holds the user's first monster with that id.
	static string Card(Play p, string grid, int monsterId)
	{
		// First throws if the user has no monster with that id. With duplicates it takes the first
		// one, matched by serial rather than by id.
		long serial = p.User.Monsters.First(m => m.Id == monsterId).Serial;
		// Only the 25 slots of page 0000 are searched, so a card on a later page gives null.
		for (int i = 0; i < 25; i++)
		{
			string c = grid + "/CardList/cardPage0000/DropRoot" + i.ToString("D4") + "/_card" + i.ToString("D4");
			// In these grids the card keeps its serial in tagTmp, while the drag lists and the dex
			// keep theirs in tagZ.
			if (Engine.Lookup(c)?.GetComponent<TestDrag>().tagTmp == serial) return c;
		}
		return null;
	}

	/// <summary>
	/// Takes the text after the last ": " on the first line of the show output, e.g. "label: +1100"
	/// gives "+1100".
	/// </summary>
	static string Label(Play p, string path) => p.Do("show " + path).Split('\n')[0].Split(": ").Last().Trim();
	/// <summary>
	/// Joins the sprite names after "num_" in output order, so two digit sprites num_5 and num_0
	/// read as "50".
	/// </summary>
	static string Digits(Play p, string path) =>
		string.Concat(p.Do("show " + path).Split('\n').Where(l => l.StartsWith("sprite") && l.Contains(": num_")).Select(l => l.Split(": num_").Last().Trim()));

	[Fact]
	public void BoxShowsOwnedCountAndSortIsKept()
	{
		using var p = Monster("btn03_box");
		// Owned count over box capacity: the start gives six monsters.
		Assert.Equal("6", Digits(p, M + "BOX/window_monster/num_page/num_page_nume"));
		Assert.Equal("50", Digits(p, M + "BOX/window_monster/num_page/num_page_deno"));
		// Each tap moves the sort one step, so two taps from the default give sortType 2, labelled
		// SPEED.
		p.Do("tap " + M + "btn_sort", "tap " + M + "btn_sort");
		Assert.Equal(2, Share.get().save.sortType);
		Assert.Equal("SPEED", Label(p, M + "btn_sort/_sort_Label"));
		// Quits and starts the host again on the same output, so the sort must come back from the
		// save.
		p.Do("quit");
		Host.Start(p.Out);
		Assert.Equal(2, Share.get().save.sortType);
	}

	[Fact]
	public void DexShowsGotSeenAndUnmet()
	{
		var p = new Play();
		p.ToMenu();
		p.User.Friends.Remove(1001);	// seen: the monsters of friend 1002 (6, 5, 3, 1)
		p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_monster", "wait 1", "tap " + M + "TOP/btn04_zukan", "wait 2");
		// The first ten slots of the dex's first page, one per monster id in order.
		var cards = Enumerable.Range(0, 10).Select(i => Engine.Lookup(M + "ZUKAN/window_monster/CardList/cardPage0000/DropRoot" + i.ToString("D4") + "/_card" + i.ToString("D4")).GetComponent<TestDrag>()).ToArray();
		Assert.Equal(new long[] { 1, 0, 3, 0, 5, 6, 0, 8, 9, 10 }, cards.Select(c => c.tagZ));	// 2, 4, 7 unmet: hidden
		Assert.Equal("Custom/GrayscaleLol", cards[5].getTexture().shader?.name);	// 6 seen only: grey
		Assert.NotEqual("Custom/GrayscaleLol", cards[0].getTexture().shader?.name);
		// sorted by LIFE (most first), each card shows its monster's life at level 1
		p.Do("tap " + M + "btn_sort", "tap " + M + "btn_sort");
		Assert.Equal("LIFE", Label(p, M + "btn_sort/_sort_Label"));
		// Reads a dex slot as "id:life", with life taken from the card's NumberFont.
		string Life(int i) { var c = Engine.Lookup(M + "ZUKAN/window_monster/CardList/cardPage0000/DropRoot" + i.ToString("D4") + "/_card" + i.ToString("D4")); return c.GetComponent<TestDrag>().tagZ + ":" + c.transform.Find("Card_info/num_other").GetComponent<NumberFont>().Value; }
		// After the LIFE sort, slot 1 holds monster 3 with life 5 and slot 6 holds monster 1 with
		// life 3.
		Assert.Equal(("3:5", "1:3"), (Life(1), Life(6)));
		p.Dispose();
	}

	[Fact]
	public void PowerUpWithTwoMaterials()
	{
		using var p = Monster("btn00_kyouka");
		string grid = U + "main_menu/window_monster";
		// Card 1 is the base; the material button opens the grid again for choosing materials.
		p.Do("tap " + Card(p, grid, 1), "wait 1", "tap " + Info + "button_material", "wait 1");
		// Cards 9 and 10 are picked as materials, back returns to the info window, and the right
		// arrow adds one bronze stone.
		p.Do("tap " + Card(p, grid, 9), "tap " + Card(p, grid, 10), "tap " + M + "btn_back", "wait 1", "tap " + Info + "tab_upgrade_stone/arrow_upgrade_stone1/button_bronze_right");
		// exp = 500 x level 1 + 100 x level 1 + one bronze stone 500; price = level 1 x 100 x 3 (the first four are team members: not materials)
		Assert.Equal("+1100", Label(p, Info + "label_value_exp"));
		Assert.Equal("300", Label(p, Info + "label_value_price"));
		// Gold is read after the labels, so only the upgrade itself should change it.
		int gold = p.User.Gold;
		p.Do("tap " + Info + "button_upgrade", "wait 2");
		var fp = p.User.Monsters.First(m => m.Id == 1);
		Assert.Equal(1100, fp.Exp);
		Assert.Equal(gold - 300, p.User.Gold);
		Assert.DoesNotContain(p.User.Monsters, m => m.Id == 9 || m.Id == 10);
		Assert.Equal(gold - 300, Share.get().param.user.gold);
		// Six cards less the two consumed materials.
		Assert.Equal(4, Utility.monsterCardCount());
		// 1100 exp puts the base at level 7 on the client.
		Assert.Equal(7, Utility.findMonsterCard(fp.Serial).level);
		// param.getExp keeps the exp gained, 1100 here.
		Assert.Equal(1100, Share.get().param.getExp);
		EndShow(p, "MONSTER_COMPOSITION/UIAnchor/KyoukaFadeOut", Info + "button_upgrade");
		Assert.Equal("7 / 20", Label(p, Info + "label_value_level"));
	}

	/// Ends the power-up or evolution show with a tap on its fade once it allows one: the show is gone,
	/// the page uncovered and taking input (BUTTON's collider on).
	static void EndShow(Play p, string fade, string button)
	{
		// The show's root is the fade path's first segment, e.g. MONSTER_COMPOSITION.
		string show = fade.Split('/')[0];
		p.Do("wait 2", "tap " + fade, "wait 1");	// too early: ignored
		Assert.NotNull(Engine.Lookup(show));
		// By now about four seconds have passed and the second tap is accepted, so the show's root
		// must be gone.
		p.Do("wait 2", "tap " + fade, "wait 2");
		Assert.Null(Engine.Lookup(show));
		// The dialog fade sprite is off once the page is uncovered.
		Assert.False(Engine.Lookup("UI Root (2D)/Camera/Anchor/Dialog/FadeOut").GetComponent<UISprite>().enabled);
		Assert.True(Engine.Lookup(button).GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void PowerUpWithNothingChosenIsRefused()
	{
		using var p = Monster("btn00_kyouka");
		// No materials and no stones are chosen before the upgrade tap.
		p.Do("tap " + Card(p, U + "main_menu/window_monster", 1), "wait 1", "tap " + Info + "button_upgrade", "wait 1");
		Assert.Contains("No Material monster is found.", p.Do("show"));
		// The base keeps 0 exp because nothing is sent.
		Assert.Equal(0, p.User.Monsters.First(m => m.Id == 1).Exp);
	}

	[Fact]
	public void EvolutionKeepsSerialAndSpendsStonesAndGold()
	{
		using var p = Monster("btn00_kyouka");
		// Keeps the object so that evolution can be checked to change its id in place, with no new
		// entry.
		var fp = p.User.Monsters.First(m => m.Id == 1);
		// one gold stone (8000 exp) takes Flame Pup to its max level 20
		p.Do("tap " + Card(p, U + "main_menu/window_monster", 1), "wait 1", "tap " + Info + "tab_upgrade_stone/arrow_upgrade_stone3/button_gold_right", "tap " + Info + "button_upgrade", "wait 2");
		Assert.Equal(20, Utility.findMonsterCard(fp.Serial).level);
		Assert.Equal("19", Digits(p, "MONSTER_COMPOSITION/UIAnchor/num_level"));	// levels gained (the exp the card took, not the stone's)
		EndShow(p, "MONSTER_COMPOSITION/UIAnchor/KyoukaFadeOut", M + "btn_back");
		// Two backs return to the monster TOP page, then the evolution page opens.
		p.Do("tap " + M + "btn_back", "wait 1", "tap " + M + "btn_back", "wait 1", "tap " + M + "TOP/btn01_sinka", "wait 2");
		// The server's Stones[3] is the count the client keeps as evolutionStone1.
		int gold = p.User.Gold, stones = p.User.Stones[3];
		p.Do("tap " + Card(p, M + "EVOLUTION/main_menu/window_monster", 1), "wait 1", "tap " + M + "EVOLUTION/evolution_menu/button_evolution", "wait 2");
		// The id goes from 1 to 2 while the serial and the object stay the same.
		Assert.Equal(2, fp.Id);
		Assert.Same(fp, p.User.Monsters.Single(m => m.Serial == fp.Serial));
		Assert.Equal((gold - 1000, stones - 1), (p.User.Gold, p.User.Stones[3]));
		Assert.Equal(2, Utility.findMonsterCard(fp.Serial).id);
		Assert.Equal((gold - 1000, stones - 1), (Share.get().param.user.gold, Share.get().param.user.evolutionStone1));
		// The show ends with the evolution grid's right page arrow taking input.
		EndShow(p, "MONSTER_EVOLUTION/UIAnchor/SinkaFadeOut", M + "EVOLUTION/main_menu/window_monster/page_yaji_r");
	}

	/// <summary>
	/// NTH counts duplicates of one id in the user's order; ElementAt throws if there are fewer.
	/// </summary>
	static long Serial(Play p, int monsterId, int nth = 0) => p.User.Monsters.Where(m => m.Id == monsterId).ElementAt(nth).Serial;
	/// The path of the draggable card under ROOT that holds SERIAL.
	static string Held(string root, long serial) => Engine.Path(Engine.Lookup(root).GetComponentsInChildren<TestDrag>().First(d => d.tagZ == serial).gameObject);
	/// Drags the card holding SERIAL (under FROM) onto the drop place TO.
	static string Drag(Play p, string from, long serial, string to) => p.Do("point " + to + "/_drop", "tap " + Held(from, serial), "wait 1");

	/// <summary>
	/// S is the sell page and O the team order page; W plus a digit names a team window, win0 for
	/// the first team and win1 for the second.
	/// </summary>
	const string S = M + "SELL/", O = M + "ORDER/", W = O + "Common/win";

	[Fact]
	public void SellTwoCardsButNoTeamMember()
	{
		using var p = Monster("btn02_sell");
		Drag(p, S + "UserDrag", Serial(p, 9), S + "Card_sell/DropRoot0");
		Drag(p, S + "UserDrag", Serial(p, 10), S + "Card_sell/DropRoot1");
		Drag(p, S + "UserDrag", Serial(p, 1), S + "Card_sell/DropRoot2");	// in team 1: refused
		// The team member was refused, so the third slot holds no card.
		Assert.Empty(Engine.Lookup(S + "Card_sell/DropRoot2").GetComponentsInChildren<TestDrag>());
		Assert.Equal("100", Digits(p, S + "num_gold_sell"));	// 50 x level 1, twice
		int gold = p.User.Gold;
		// btn_left confirms the sell dialog.
		p.Do("tap " + S + "btn_sell", "wait 1", "tap Anchor/Dialog/Dialog_base/btn_left", "wait 2");
		Assert.Contains("Sold.", p.Do("show Anchor/Dialog/Dialog_base"));
		Assert.Equal(gold + 100, p.User.Gold);
		Assert.Equal(gold + 100, Share.get().param.user.gold);
		// Six monsters less the two sold.
		Assert.Equal(4, p.User.Monsters.Count);
		Assert.Equal(4, Utility.monsterCardCount());
	}

	[Fact]
	public void LeavingOrSellingEmptiesTheSlotsAndTheNextSaleCountsOnlyNewCards()
	{
		using var p = Monster("btn02_sell");
		Drag(p, S + "UserDrag", Serial(p, 9), S + "Card_sell/DropRoot0");
		// Leaving the sell page and coming back must clear the card put up for sale.
		p.Do("tap " + M + "btn_back", "wait 2", "tap " + M + "TOP/btn02_sell", "wait 2");
		Assert.Empty(Engine.Lookup(S + "Card_sell").GetComponentsInChildren<TestDrag>());
		Drag(p, S + "UserDrag", Serial(p, 9), S + "Card_sell/DropRoot0");
		// The second btn_left closes the "Sold." message.
		p.Do("tap " + S + "btn_sell", "wait 1", "tap Anchor/Dialog/Dialog_base/btn_left", "wait 2", "tap Anchor/Dialog/Dialog_base/btn_left", "wait 1");
		Assert.Empty(Engine.Lookup(S + "Card_sell").GetComponentsInChildren<TestDrag>());
		Drag(p, S + "UserDrag", Serial(p, 10), S + "Card_sell/DropRoot1");
		Assert.Equal("50", Digits(p, S + "num_gold_sell"));	// card 10 alone: 50 x level 1
		int gold = p.User.Gold;
		p.Do("tap " + S + "btn_sell", "wait 1", "tap Anchor/Dialog/Dialog_base/btn_left", "wait 2");
		Assert.Equal(gold + 50, p.User.Gold);
		Assert.Equal(4, p.User.Monsters.Count);
	}

	[Fact]
	public void SellingFromTheLastPageItEmptiesShowsThePageBefore()
	{
		// 11 cards, two pages of 10: one put up for sale, the second page shown, then sold
		using var p = Monster("btn02_sell", s => { for (int i = 0; i < 5; i++) s.Master["start"]["monsters"].AsArray().Add(10); });
		// Each page of the sell list is cardPage plus four digits.
		string list = S + "UserDrag/CardList/cardPage";
		Drag(p, S + "UserDrag", Serial(p, 10), S + "Card_sell/DropRoot0");
		// The right arrow shows the second page, which holds only the eleventh card.
		p.Do("tap " + S + "UserDrag/win0/page_yaji_r", "wait 1");
		p.Do("tap " + S + "btn_sell", "wait 1", "tap Anchor/Dialog/Dialog_base/btn_left", "wait 2", "tap Anchor/Dialog/Dialog_base/btn_left", "wait 1");
		// Ten cards fill page 0000 exactly, so page 0001 is hidden and the list falls back to page
		// 0000.
		Assert.Equal(10, p.User.Monsters.Count);
		Assert.True(Engine.Lookup(list + "0000").activeInHierarchy);
		Assert.False(Engine.Lookup(list + "0001").activeInHierarchy);
	}

	[Fact]
	public void SellPriceIsSaleGoldTimesLevel()
	{
		using var p = new Play(setup: s => s.Master["start"]["monsters"].AsArray().Add(2));
		p.ToMenu();
		// The exp is set on the server, and the Top reload makes the client fetch the user again.
		p.User.Monsters.First(m => m.Id == 2).Exp = 120;	// level 3
		p.Do("load Top", "wait 3", "tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_monster", "wait 1", "tap " + M + "TOP/btn02_sell", "wait 2");
		Drag(p, S + "UserDrag", Serial(p, 2), S + "Card_sell/DropRoot0");
		Drag(p, S + "UserDrag", Serial(p, 9), S + "Card_sell/DropRoot1");
		Assert.Equal("950", Digits(p, S + "num_gold_sell"));	// 300 x 3 + 50 x 1
		int gold = p.User.Gold;
		p.Do("tap " + S + "btn_sell", "wait 1", "tap Anchor/Dialog/Dialog_base/btn_left", "wait 2");
		Assert.Equal(gold + 950, p.User.Gold);
	}

	[Fact]
	public void TeamOrderPlaceSwapLeaveAndTheRaceShowsIt()
	{
		using var p = Monster("btn05_order");
		long s9 = Serial(p, 9), s10 = Serial(p, 10);
		// The arrow moves from the first team's window to the second, win1.
		p.Do("tap " + W + "0/yaji_r", "wait 1");	// team 2
		Drag(p, O + "UserDrag", s9, W + "1/DropRoot0");
		Drag(p, O + "UserDrag", s10, W + "1/DropRoot1");
		Drag(p, W + "1/DropRoot1", s10, W + "1/DropRoot0");	// onto a taken slot: the two swap
		// Monsters 9 and 10 cost 1 each: 1 + 1 = 2.
		Assert.Equal("2", Digits(p, W + "1/num_cost/num_cost_nume"));
		p.Do("tap " + M + "btn_back", "wait 2");
		// Teams[1] is the second team, in slot order, with 0 for an empty slot.
		Assert.Equal(new long[] { s10, s9, 0, 0 }, p.User.Teams[1]);
		// save.team keeps the chosen team's index, 1 here.
		Assert.Equal(1, Share.get().save.team);
		const string R = "UI Root (2D)/Camera/Anchor/MENU_RACE/";
		// Opens the first story map's first race, whose team window must show the same order.
		p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_race", "wait 1", $"tap {R}HOME/Button_Story", "wait 1", $"tap {R}MAP/map01/1/01", "wait 1", $"tap {R}RACE/race/grid/cell_00000000", "wait 1");
		Assert.True(Engine.Lookup(R + "Common/win1").activeInHierarchy);
		Assert.Equal(new[] { s10, s9 }, new[] { 0, 1 }.Select(i => Engine.Lookup(R + "Common/win1/DropRoot" + i).GetComponentInChildren<TestDrag>().tagZ));
	}

	[Fact]
	public void TeamCostUpToTheLimitIsKeptAndOverItRefused()
	{
		// Three more monster 7 cards, so the cost limit can be passed.
		using var p = new Play(setup: s => { foreach (var id in new[] { 7, 7, 7 }) s.Master["start"]["monsters"].AsArray().Add(id); });
		p.ToMenu();
		// Opens the second team's window.
		p.Do("tap UI Root (2D)/Camera/Anchor/MENU_TAB/Footer/btn_monster", "wait 1", "tap " + M + "TOP/btn05_order", "wait 2", "tap " + W + "0/yaji_r", "wait 1");
		long[] team = { Serial(p, 7, 0), Serial(p, 7, 1), Serial(p, 9), Serial(p, 10) };
		for (int i = 0; i < 4; i++) Drag(p, O + "UserDrag", team[i], W + "1/DropRoot" + i);
		// 7 + 7 + 1 + 1 = 16.
		Assert.Equal("16", Digits(p, W + "1/num_cost/num_cost_nume"));
		// 7 + 7 + 7 + 1 = 22 > 20 (level 1): refused with its message, nothing sent
		Drag(p, O + "UserDrag", Serial(p, 7, 2), W + "1/DropRoot2");
		// btn_supp sends the team; the cost check runs here, not at the drop.
		p.Do("tap " + O + "btn_supp", "wait 1");
		Assert.Contains("text: TEAM B\\nExceeded the Deck cost.", p.Do("show Anchor/Dialog/Dialog_base/text"));
		// The refused team stays all zeros on the server.
		Assert.Equal(new long[4], p.User.Teams[1]);
		// 7 + 7 + 3 + 3 = 20: kept
		p.Do("tap Anchor/Dialog/Dialog_base/btn_left", "wait 1");
		// Monster 1 replaces the third 7 in slot 2 and monster 3 goes into slot 3, each costing 3.
		Drag(p, O + "UserDrag", Serial(p, 1), W + "1/DropRoot2");
		Drag(p, O + "UserDrag", Serial(p, 3), W + "1/DropRoot3");
		p.Do("tap " + O + "btn_supp", "wait 2");
		Assert.Equal(new[] { team[0], team[1], Serial(p, 1), Serial(p, 3) }, p.User.Teams[1]);
	}
}
