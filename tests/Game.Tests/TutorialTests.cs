// Issue 12: the tutorial from a new account (menu steps, the race tutorial in MainGame, the result), its skip, its retry, and the flags.
using System;
using System.Linq;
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

	/// In the race: shots, and coins into the pocket (as MainGameTests plays); at the end the victory's next button.
	static void Race(Play p)
	{
		if (Engine.Lookup("MES/RACE_VICTORY/next_btn") is GameObject n && n.activeInHierarchy) { p.Do("send ScriptObject GameClear"); return; }
		if (pointed && pointed == Gs.scTuto._dropTempObject) Console.WriteLine("PUSH " + Engine.Path(pointed) + " " + p.Do("hit CoinPusher/Collider/Point " + Engine.Path(pointed)) + " fever " + Gs.scCPC.total_fever_out + " phase " + Gs.GamePhase);	// the item a panel pointed at, pushed in
		var cc = Gs.scCreCoin.fontCardCoin;	// the chosen card out of coins: the next one with coins tapped
		if (Gs.scCGS.SelectPlayerCard is int s && s >= 0 && cc[s].Value == 0 && Enumerable.Range(0, 5).FirstOrDefault(i => cc[i]?.Value > 0, -1) is int k && k >= 0)
			p.Do("tap " + Engine.Path(Gs.scCGS.objCard_p[k]));
		p.Do("point UIRoot(2D)/UICamera/CoinShotHitArea1");
		for (int i = 0; i < 2; i++) p.Do("key Mouse0", "frames 6");
		for (int i = 0; i < 4; i++)
		{
			var c = Enumerable.Range(0, 7).Select(k => "CoinPusher/coinAll/coin_" + k).FirstOrDefault(x => Engine.Lookup(x) is GameObject g && !Gs.scCreCoin.DragCoinObj.Contains(g));
			if (c != null) p.Do((i == 0 && Save.tutorialFlg == 16 ? "hit CoinPusher/chacker_set/chacker_0_on " : "hit CoinPusher/Collider/Point ") + c);
		}
	}

	/// Follows the tutorial as a user: taps each panel's next button as it shows (menu or race) and plays the races,
	/// a second at a time, until the flag is UNTIL; returns the panels tapped.
	static string Follow(Play p, int until, int seconds = 200)
	{
		string log = "";
		for (int k = 0; k < seconds && Save.tutorialFlg != until; k++)
		{
			bool main = Engine.LastScene == 5;
			var b = Shown(main ? "TUTORIAL_MAIN" : "TUTORIAL_MENU");
			if (b != null) { pointed = main ? Gs.scTuto._dropTempObject : null; log += b.transform.parent.name + " " + p.Do("tap " + Engine.Path(b)); }
			else if (main) Race(p);
			log += p.Do("wait 1");
		}
		Assert.True(Save.tutorialFlg == until, log.Substring(Math.Max(0, log.Length - 30000)));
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
	public void NewAccountIsLedThroughHomeRaceAndResultToThePowerUp_AndARestartResumes()
	{
		using var p = new Play();
		p.Do("wait 2", $"tap {UI}Privacy/Agree", $"tap {UI}Privacy/Agree", "wait 0.5", $"tap {G}Register/tab_register_Sprite",
			$"type {G}input_ID/form_id player", $"type {G}input_PW/form_PW secret", $"type {G}input_retype/form_retype secret", $"tap {G}btn_ok", "wait 0.5",
			$"tap {UI}Dialog/Dialog_base/btn_left", "wait 0.5", $"tap {G}btn_ok", "wait 2");
		for (int i = 0; i < 4; i++) p.Do($"tap {UI}BtnSkip", "wait 0.5");
		p.Do("wait 2");
		Assert.True(Shown("TUTORIAL_MENU") != null);
		var user = p.Server.Users[Save.userID];
		int enchant = user.Stones[0];
		// home (team), race list, helper, card pick, the race with its tutorial, the result's steps
		string log = Follow(p, 7);
		foreach (var s in new[] { "step0_5", "step1_11", "step2_0", "step2_15", "step7_0", "step7_5" }) Assert.Contains(s, log);
		Assert.Contains("[scene] MainGame", log);
		Assert.Equal(7, user.Tutorial);	// the result's step 6 kept: power-up comes next
		Assert.Equal(enchant + 3, user.Stones[0]);
		Assert.Equal(enchant + 3, Share.get().param.user.upgradeStone1);
		Assert.Equal(1, Share.get().param.mainGame.result);
		// the next start resumes at the power-up
		p.Restart();
		p.Do("wait 3");
		Assert.Equal(7, Save.tutorialFlg);
		Assert.EndsWith("step3_0", Shown("TUTORIAL_MENU").transform.parent.name);
	}

	[Theory]
	[InlineData(4, 5)]
	[InlineData(10, 11)]
	[InlineData(16, 17)]
	public void SkipInTheRaceTutorialEndsTheRaceAsAClear(int flag, int next)
	{
		using var p = At(flag);
		var g = Share.get().param.mainGame;
		g.clear();
		int[] deck = { 1, 3, 5, 8, 9 }, enemy = { 2, 4, 6, 7, 2 };
		for (int i = 0; i < 5; i++) { Utility.setMonsterData(g.deck[i], deck[i], 0); Utility.setMonsterData(g.enemyDeck[i], enemy[i], 0); }
		g.raceId = 1;
		p.Do("load MainGame", "wait 5");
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
		// home: the team step's report (2) → 3, the race list next
		using (var p = At(1)) { Follow(p, 3); Assert.Equal(3, p.User.Tutorial); }
		// (the first race and its result, 4 → 5 → 6 → 7: the new account's test; the race chapters 4 and 6 wait on MainGame parts)
		// the end: 100 kept, the home tab again
		using (var p = At(19))
		{
			Follow(p, 100);
			Assert.Equal(100, p.User.Tutorial);
			p.Do("wait 1", $"tap {T}menu_step8/step8_0/button_next", "wait 1");
			Assert.Null(Engine.Lookup("TUTORIAL_MENU"));
		}
	}
}
