// The tutorial from a new account (menu steps, the race tutorial in MainGame, the result), its skip, its retry, and the flags.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	const string UI = "UI Root (2D)/Camera/Anchor/UIPanel/", G = UI + "DialogGToken/", T = "UI Root (2D)/Camera/Anchor/Dialog/TUTORIAL_MENU/",
		D = "UI Root (2D)/Camera/Anchor/Dialog/Dialog_base/";
	static Save Save => Share.get().save;
	static GameState Gs => GameObject.Find("ScriptObject").GetComponent<GameState>();

	/// The next button of the panel that shows under ROOT (null when none).
	static GameObject Shown(string root)
	{
		var r = Engine.Lookup(root);
		return r == null || !r.activeInHierarchy ? null : r.GetComponentsInChildren<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == "button_next" && g.activeInHierarchy);
	}

	static GameObject pointed;
	static int shots;

	/// In the race, while it plays: the item a panel pointed at, a key item and the player's coins into the pocket (one into the
	/// chucker in chapter 6), a shot every other second, the next card when the chosen one is out of coins;
	/// at the end the victory's next button.
	static void Race(Play p)
	{
		if (Gs.GamePhase == GameState.GAME_PHASE.GAME_CLEAR && Engine.Lookup("MES/RACE_VICTORY/next_btn") is GameObject n && n.activeInHierarchy) { p.Do("tap " + Engine.Path(n)); return; }
		foreach (var d in new[] { pointed, Engine.Lookup("CoinPusher/coinAll/tresure") }) if (d) p.Do("hit CoinPusher/Collider/Point " + Engine.Path(d));
		var cc = Gs.scCreCoin.fontCardCoin;
		if (Gs.scCGS.SelectPlayerCard is int s && s >= 0 && cc[s].Value == 0 && Enumerable.Range(0, 5).FirstOrDefault(i => cc[i]?.Value > 0, -1) is int k && k >= 0)
			p.Do("tap " + Engine.Path(Gs.scCGS.objCard_p[k]));
		p.Do("point UIRoot(2D)/UICamera/CoinShotHitArea1");
		if (++shots % 2 == 0) p.Do("key Mouse0", "frames 6");	// each shot costs the card a coin
		for (int i = 0; i < 4 && Gs.GamePhase is GameState.GAME_PHASE.TUTORIAL or GameState.GAME_PHASE.PUSHER_GAME; i++)
		{
			var c = Enumerable.Range(0, 5).Select(k => "CoinPusher/coinAll/coin_" + k).FirstOrDefault(x => Engine.Lookup(x) is GameObject g && !Gs.scCreCoin.DragCoinObj.Contains(g));
			if (c != null) p.Do((i == 0 && Save.tutorialFlg == 16 ? "hit CoinPusher/chacker_set/chacker_0_on " : "hit CoinPusher/Collider/Point ") + c);
		}
	}

	/// Follows the tutorial as a user: taps each panel's next button as it shows (menu or race) and plays the races
	/// (or SKIPs them), a second at a time, until the flag is UNTIL; returns the panels tapped.
	static string Follow(Play p, int until, int seconds = 200, bool skip = false)
	{
		string log = "";
		for (int k = 0; k < seconds && Save.tutorialFlg != until; k++)
		{
			bool main = Engine.LastScene == 5;
			if (main && skip && Gs.isTutorial) { log += p.Do("tap TUTORIAL_MAIN/button_skip", "tap TUTORIAL_MAIN/menu_skip/btn_ok", "wait 1"); continue; }
			var b = Shown(main ? "TUTORIAL_MAIN" : "TUTORIAL_MENU");
			if (b != null) { pointed = main ? Gs.scTuto._dropTempObject : null; log += b.transform.parent.name + " " + p.Do("tap " + Engine.Path(b)); }
			else if (main) Race(p);
			log += p.Do("wait 1");
		}
		Assert.True(Save.tutorialFlg == until, $"flag {Save.tutorialFlg}, scene {Engine.LastScene} {(Engine.LastScene == 5 ? Gs.GamePhase : null)}, panels: " + string.Join(" ", Regex.Matches(log, @"step\d+_\d+ ").TakeLast(30)));
		return log;
	}

	/// A user in Menu at tutorial flag FLAG.
	static Play At(int flag)
	{
		var p = new Play();
		p.ToMenu(tutorial: flag);
		return p;
	}

	[Fact]
	public void NewAccountIsLedThroughEveryStepToTheEnd_AndARestartResumes()
	{
		using var p = new Play();
		p.Do("wait 2", $"tap {UI}Privacy/Agree", $"tap {UI}Privacy/Agree", "wait 0.5", $"tap {G}Register/tab_register_Sprite",
			$"type {G}input_ID/form_id player", $"type {G}input_PW/form_PW secret", $"type {G}input_retype/form_retype secret", $"tap {G}btn_ok", "wait 0.5",
			$"tap {UI}Dialog/Dialog_base/btn_left", "wait 0.5", $"tap {G}btn_ok", "wait 2");
		for (int i = 0; i < 4; i++) p.Do($"tap {UI}BtnSkip", "wait 0.5");
		p.Do("wait 2");
		Assert.True(Shown("TUTORIAL_MENU") != null);
		Assert.Contains("Welcome, new breeder!", p.Do("show " + T));
		var user = p.Server.Users[Save.userID];
		var golem = user.Monsters.Single(m => m.Id == 9);	// the first card of the monster lists
		int enchant = user.Stones[0], evolution = user.Stones[3], crystal = user.Crystal;
		// home (team), race list, helper, card pick, the race with its tutorial, the result's steps
		string log = Follow(p, 7);
		foreach (var s in new[] { "step0_5", "step1_11", "step2_0", "step2_15", "step7_0", "step7_5" }) Assert.Contains(s, log);
		Assert.Contains("[scene] MainGame", log);
		Assert.Equal(7, user.Tutorial);	// the result's step 6 kept: power-up comes next
		Assert.InRange(user.Stones[0], enchant + 3, enchant + 4);	// the step's 3 (and the race may drop one)
		Assert.Equal(user.Stones[0], Share.get().param.user.upgradeStone1);
		enchant = user.Stones[0];
		Assert.Equal(1, Share.get().param.mainGame.result);
		// the next start resumes at the power-up
		p.Restart();
		p.Do("wait 3");
		Assert.Equal(7, Save.tutorialFlg);
		Assert.EndsWith("step3_0", Shown("TUTORIAL_MENU").transform.parent.name);
		// power-up: two bronze stones take the first card to its max level
		log = Follow(p, 9);
		Assert.Contains("step3_6", log);
		Assert.Equal((9, 5, enchant - 2), (user.Tutorial, Utility.findMonsterCard(golem.Serial).level, user.Stones[0]));
		// the second race (chapter 4: the operator's skill), its result gives evolution stones
		log = Follow(p, 13, 400);
		foreach (var s in new[] { "step1_4", "step4_4", "step4_6", "step7_5" }) Assert.Contains(s, log);
		Assert.Equal(13, user.Tutorial);
		Assert.True(user.Stones[3] >= evolution + 3);
		evolution = user.Stones[3];
		// evolution of the same card
		log = Follow(p, 15);
		Assert.Contains("step5_5", log);
		Assert.Equal((15, 11, evolution - 1), (user.Tutorial, golem.Id, user.Stones[3]));
		Assert.Equal(11, Utility.findMonsterCard(golem.Serial).id);
		// the third race (chapter 6: roulette, coin doubler, fever), crystals, then the end
		crystal = user.Crystal;
		log = Follow(p, 18, 600);
		foreach (var s in new[] { "step1_5", "step6_0", "step6_7", "step6_9", "step6_11" }) Assert.Contains(s, log);
		Assert.InRange(user.Crystal, crystal + 5, crystal + 6);	// the step's 5 (and one for a first star)
		Assert.Contains("step7_5", Follow(p, 100));
		Assert.Equal(100, user.Tutorial);
		p.Do("wait 1", $"tap {T}menu_step8/step8_0/button_next", "wait 1");
		Assert.Null(Engine.Lookup("TUTORIAL_MENU"));
	}

	/// A user at tutorial flag FLAG in a race of MainGame.
	static Play InRace(int flag)
	{
		var p = At(flag);
		var g = Share.get().param.mainGame;
		g.clear();
		int[] deck = { 1, 3, 5, 8, 9 }, enemy = { 2, 4, 6, 7, 2 };
		for (int i = 0; i < 5; i++) { Utility.setMonsterData(g.deck[i], deck[i], 0); Utility.setMonsterData(g.enemyDeck[i], enemy[i], 0); }
		g.raceId = 1;
		p.Do("load MainGame", "wait 5");
		return p;
	}

	[Fact]
	public void TheDarkOverlayStandsBehindThePanelsOnly()
	{
		using var p = InRace(4);
		for (int i = 0; i < 10 && Shown("TUTORIAL_MAIN") == null; i++) p.Do("wait 0.5");
		Assert.True(Engine.Lookup("TUTORIAL_MAIN/bk_black").activeSelf);
		for (GameObject b; (b = Shown("TUTORIAL_MAIN")) != null;) p.Do("tap " + Engine.Path(b), "frames 1");
		p.Do("wait 1");
		Assert.False(Engine.Lookup("TUTORIAL_MAIN/bk_black").activeSelf);
	}

	[Theory]
	[InlineData(4, 5)]
	[InlineData(10, 11)]
	[InlineData(16, 17)]
	public void SkipInTheRaceTutorialEndsTheRaceAsAClear(int flag, int next)
	{
		using var p = InRace(flag);
		var g = Share.get().param.mainGame;
		Assert.True(Gs.isTutorial);
		p.Do("tap TUTORIAL_MAIN/button_skip");
		Assert.True(Engine.Lookup("TUTORIAL_MAIN/menu_skip").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		string log = p.Do("tap TUTORIAL_MAIN/menu_skip/btn_ok", "wait 1");
		Assert.Contains("[scene] Menu", log);
		Assert.Equal(next, Save.tutorialFlg);
		Assert.Equal(1, g.result);
		Assert.True(Share.get().param.resultPage);
	}

	[Fact]
	public void RetryDialogOkSendsTheStepAgain()
	{
		using var p = At(1);
		foreach (var s in new[] { "0_0", "0_1", "0_2", "0_3" }) p.Do($"tap {T}menu_step0/step{s}/button_next", "wait 2");
		string pw = p.User.Password;
		p.User.Password = "changed";	// the step is refused (22: try again)
		p.Do($"tap {T}menu_step0/step0_5/button_next", "wait 1");
		Assert.True(Utility.dialog().isOpen());
		Assert.Equal(1, p.User.Tutorial);
		Assert.Equal(1, Save.tutorialFlg);
		p.User.Password = pw;
		p.Do($"tap {D}btn_left", "wait 2");
		Assert.Equal(3, p.User.Tutorial);
		Assert.Equal(3, Save.tutorialFlg);
		Assert.EndsWith("step1_0", Shown("TUTORIAL_MENU").transform.parent.name);
	}

	[Fact]
	public void EachPhaseSetsItsNextFlag()
	{
		// one user from home to the end, the races skipped: each phase's flag here and the step the server keeps
		using var p = At(1);
		var u = p.User;
		foreach (var (flag, kept) in new[] { (3, 3), (4, 3), (6, 7), (7, 7), (8, 9), (9, 9), (10, 9), (12, 13), (13, 13), (14, 15), (15, 15), (16, 15), (18, 19), (100, 100) })
		{
			Follow(p, flag, skip: true);
			Assert.Equal(kept, u.Tutorial);
		}
	}
}
