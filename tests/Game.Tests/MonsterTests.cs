// Monster tab jobs through the start: box and sort, dex, power-up (and its exp and price rule), evolution.
using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests
{
	const string M = "UI Root (2D)/Camera/Anchor/MENU_MONSTER/", U = M + "UPGRADE/", Info = U + "upgrade_menu/window_upgrade_info/";

	static Play Monster(string page)
	{
		var p = new Play();
		p.ToMenu();
		p.Do("send UI Root (2D)/Camera/Anchor/MENU_TAB monsterButton", "wait 1", "tap " + M + "TOP/" + page, "wait 2");
		return p;
	}

	/// The path of the card in GRID (a page's card list) that holds the user's first monster with that id.
	static string Card(Play p, string grid, int monsterId)
	{
		long serial = p.User.Monsters.First(m => m.Id == monsterId).Serial;
		for (int i = 0; i < 25; i++)
		{
			string c = grid + "/CardList/cardPage0000/DropRoot" + i.ToString("D4") + "/_card" + i.ToString("D4");
			if (Engine.Lookup(c)?.GetComponent<TestDrag>().tagTmp == serial) return c;
		}
		return null;
	}

	static string Label(Play p, string path) => p.Do("show " + path).Split('\n')[0].Split(": ").Last().Trim();
	static string Digits(Play p, string path) =>
		string.Concat(p.Do("show " + path).Split('\n').Where(l => l.StartsWith("sprite") && l.Contains(": num_")).Select(l => l.Split(": num_").Last().Trim()));

	[Fact]
	public void BoxShowsOwnedCountAndSortIsKept()
	{
		using var p = Monster("btn03_box");
		Assert.Equal("6", Digits(p, M + "BOX/window_monster/num_page/num_page_nume"));
		Assert.Equal("50", Digits(p, M + "BOX/window_monster/num_page/num_page_deno"));
		p.Do("tap " + M + "btn_sort", "tap " + M + "btn_sort");
		Assert.Equal(2, Share.get().save.sortType);
		Assert.Equal("SPEED", Label(p, M + "btn_sort/_sort_Label"));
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
		p.Do("send UI Root (2D)/Camera/Anchor/MENU_TAB monsterButton", "wait 1", "tap " + M + "TOP/btn04_zukan", "wait 2");
		var cards = Enumerable.Range(0, 10).Select(i => Engine.Lookup(M + "ZUKAN/window_monster/CardList/cardPage0000/DropRoot" + i.ToString("D4") + "/_card" + i.ToString("D4")).GetComponent<TestDrag>()).ToArray();
		Assert.Equal(new long[] { 1, 0, 3, 0, 5, 6, 0, 8, 9, 10 }, cards.Select(c => c.tagZ));	// 2, 4, 7 unmet: hidden
		Assert.Equal("Custom/GrayscaleLol", cards[5].getTexture().shader?.name);	// 6 seen only: grey
		Assert.NotEqual("Custom/GrayscaleLol", cards[0].getTexture().shader?.name);
		p.Dispose();
	}

	[Fact]
	public void PowerUpWithTwoMaterials()
	{
		using var p = Monster("btn00_kyouka");
		string grid = U + "main_menu/window_monster";
		p.Do("tap " + Card(p, grid, 1), "wait 1", "tap " + Info + "button_material", "wait 1");
		p.Do("tap " + Card(p, grid, 9), "tap " + Card(p, grid, 10), "tap " + M + "btn_back", "wait 1");
		// exp = 500 x level 1 + 100 x level 1; price = level 1 x 100 x 2 (the first four are team members: not materials)
		Assert.Equal("+600", Label(p, Info + "label_value_exp"));
		Assert.Equal("200", Label(p, Info + "label_value_price"));
		int gold = p.User.Gold;
		p.Do("tap " + Info + "button_upgrade", "wait 2");
		var fp = p.User.Monsters.First(m => m.Id == 1);
		Assert.Equal(600, fp.Exp);
		Assert.Equal(gold - 200, p.User.Gold);
		Assert.DoesNotContain(p.User.Monsters, m => m.Id == 9 || m.Id == 10);
		Assert.Equal(gold - 200, Share.get().param.user.gold);
		Assert.Equal(4, Utility.monsterCardCount());
		Assert.Equal(6, Utility.findMonsterCard(fp.Serial).level);
		Assert.Equal(600, Share.get().param.getExp);
	}

	[Fact]
	public void PowerUpWithNothingChosenIsRefused()
	{
		using var p = Monster("btn00_kyouka");
		p.Do("tap " + Card(p, U + "main_menu/window_monster", 1), "wait 1", "tap " + Info + "button_upgrade", "wait 1");
		Assert.Contains("No Material monster is found.", p.Do("show"));
		Assert.Equal(0, p.User.Monsters.First(m => m.Id == 1).Exp);
	}

	[Fact]
	public void EvolutionKeepsSerialAndSpendsStonesAndGold()
	{
		using var p = Monster("btn00_kyouka");
		var fp = p.User.Monsters.First(m => m.Id == 1);
		// one gold stone (8000 exp) takes Flame Pup to its max level 20
		p.Do("tap " + Card(p, U + "main_menu/window_monster", 1), "wait 1", "tap " + Info + "tab_upgrade_stone/arrow_upgrade_stone3/button_gold_right", "tap " + Info + "button_upgrade", "wait 2");
		Assert.Equal(20, Utility.findMonsterCard(fp.Serial).level);
		p.Do("tap " + M + "btn_back", "wait 1", "tap " + M + "btn_back", "wait 1", "tap " + M + "TOP/btn01_sinka", "wait 2");
		int gold = p.User.Gold, stones = p.User.Stones[3];
		p.Do("tap " + Card(p, M + "EVOLUTION/main_menu/window_monster", 1), "wait 1", "tap " + M + "EVOLUTION/evolution_menu/button_evolution", "wait 2");
		Assert.Equal(2, fp.Id);
		Assert.Same(fp, p.User.Monsters.Single(m => m.Serial == fp.Serial));
		Assert.Equal((gold - 1000, stones - 1), (p.User.Gold, p.User.Stones[3]));
		Assert.Equal(2, Utility.findMonsterCard(fp.Serial).id);
		Assert.Equal((gold - 1000, stones - 1), (Share.get().param.user.gold, Share.get().param.user.evolutionStone1));
	}
}
public class MonsterScratch
{
	const string M = "UI Root (2D)/Camera/Anchor/MENU_MONSTER/";
	[Fact]
	public void Scratch()
	{
		var p = new Play();
		p.ToMenu();
		var o = p.Do("send UI Root (2D)/Camera/Anchor/MENU_TAB monsterButton", "wait 1", "tap " + M + "TOP/btn02_sell", "wait 2", "tree " + M + "SELL", "show " + M + "SELL");
		System.IO.File.WriteAllText("/tmp/b_monster2/scratch.txt", o);
		p.Dispose();
	}
}
