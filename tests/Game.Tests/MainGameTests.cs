// Scene MainGame: solo and PvP races, pause, give up, continue and the crystal purchase, driven through the host's commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class MainGameTests
{
	const string Pocket = "CoinPusher/Collider/Point", Chucker0 = "CoinPusher/chacker_set/chacker_0_on", So = "ScriptObject";
	const string Ui = "UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/";

	static GameState Gs => GameObject.Find(So).GetComponent<GameState>();
	static Param.MainGame Mg => Share.get().param.mainGame;
	// a coin on the field (not the one waiting in the shooter); coins carry their colour in the name: coin_0..6
	static string Coin => Enumerable.Range(0, 7).Select(k => "CoinPusher/coinAll/coin_" + k)
		.FirstOrDefault(c => Engine.Lookup(c) is GameObject g && !Gs.scCreCoin.DragCoinObj.Contains(g));

	/// A logged-in user in Menu, then param as the Menu leaves it before a race (decks of monster ids, mode 0 = easy), then MainGame.
	static Play Race(bool pvp = false, int[] deck = null, int[] enemy = null, System.Action<GameServer.Server> setup = null)
	{
		var p = new Play(setup: setup);
		p.ToMenu();
		var g = Mg;
		g.clear();
		deck ??= new[] { 1, 3, 5, 8, 9 };
		enemy ??= new[] { 2, 4, 6, 7, 2 };
		for (int i = 0; i < 5; i++) { Utility.setMonsterData(g.deck[i], deck[i], 0); Utility.setMonsterData(g.enemyDeck[i], enemy[i], 0); }
		g.raceId = 1; g.isPVP = pvp; g.selectIndexP = 0; g.selectIndexE = 0;
		if (pvp) { g.deck[4].clear(); g.enemyDeck[4].clear(); g.titleId = 1; }	// PvP: four cards each, no helper
		Share.get().save.gameMode = 0;
		p.Do("load MainGame", "wait 5");	// the start banner and the dash
		return p;
	}

	static void Shoot(Play p, int n)
	{
		p.Do("point " + Ui.Replace("UIAnchor/UIPanel_02_num/", "") + "CoinShotHitArea1");
		for (int i = 0; i < n; i++) p.Do("key Mouse0", "frames 6");
		p.Do("point");	// the finger lifts
	}
	static void Collect(Play p, int n) { for (int i = 0; i < n && Coin != null; i++) p.Do($"hit {Pocket} {Coin}"); }
	static bool Shown(Play p, string path) => GameObject.Find(path).activeInHierarchy;
	/// Plays on (shots, coins into the pocket) until DONE; operator skills may block coins or skills for a while.
	static void PlayUntil(Play p, System.Func<bool> done)
	{
		for (int i = 0; i < 40 && !done(); i++) { Shoot(p, 2); Collect(p, 8); p.Do("wait 1"); }
		Assert.True(done());
	}
	static bool SkillReady(Play p, int card = 0) => Shown(p, Ui + $"PLAYER/P_CARDS/p_skill_btn{card}/SkillOn") && !Gs.scOpeSkill.cutInFlag && !Gs.scOpeSkill.isSkillBan;
	static bool Over() => Gs.GamePhase != GameState.GAME_PHASE.PUSHER_GAME;
	static void WaitForTheEnemy(Play p)
	{
		for (int i = 0; i < 300 && !Over(); i++) p.Do("wait 1");
		Assert.Equal(GameState.GAME_PHASE.GAME_OVER_RACE, Gs.GamePhase);
	}

	[Fact]
	public void SoloRace_ShootCollectSkillChuckerAndClear()
	{
		using var p = Race();
		Assert.Equal(GameState.GAME_PHASE.PUSHER_GAME, Gs.GamePhase);
		int start = Gs.scRGS.PlayerDistance;
		Shoot(p, 8);
		Assert.Equal(8, Gs.scCPC.total_coin_in);
		// the auto-shot button: the shooter fires by itself until it is pressed again
		Assert.Contains("btnAutoOn", p.Do($"tap {Ui}btnAuto", "wait 2", "show " + Ui + "btnAuto"));
		Assert.True(Gs.scCPC.total_coin_in > 8);
		Assert.Contains("btnAutoOff", p.Do($"tap {Ui}btnAuto", "show " + Ui + "btnAuto"));
		Collect(p, 10);
		p.Do("wait 1");
		Assert.Equal(10, Mg.coin);
		Assert.True(Gs.scRGS.PlayerDistance > start);
		// the gauge fills with the coins (30 for the first card's skill): the skill fires and its button goes off
		PlayUntil(p, () => SkillReady(p));
		p.Do($"tap {Ui}PLAYER/P_CARDS/p_skill_btn0/SkillOn", "frames 2");
		Assert.Equal(1, Mg.monsterSkill);
		Assert.False(Shown(p, Ui + "PLAYER/P_CARDS/p_skill_btn0/SkillOn"));
		// a coin into the chucker spins the roulette, which queues its prize
		var chucker = GameObject.Find(Chucker0).GetComponent<Chucker>();
		p.Do($"hit {Chucker0} {Coin}", "wait 5");
		for (int i = 0; i < 10 && chucker.RouletteState != Chucker.ROULETTE_ANIM.WAIT; i++) p.Do("wait 1");	// an operator skill may hold it
		Assert.Equal(1, Mg.chucker);
		Assert.Equal(Chucker.ROULETTE_ANIM.WAIT, chucker.RouletteState);
		PlayUntil(p, Over);
		Assert.Equal(GameState.GAME_PHASE.GAME_CLEAR, Gs.GamePhase);
		Assert.True(Gs.scRGS.PlayerDistance >= Gs.scRGS.TotalRaceDistance);
		// the goal, the victory panel, the last items pushed off (up to ~15 s), then its next button
		for (int i = 0; i < 30 && !Shown(p, Ui + "MES/RACE_VICTORY/next_btn"); i++) p.Do("wait 1");
		Assert.True(Shown(p, Ui + "MES/RACE_VICTORY/next_btn"));
		Assert.Contains("[scene] Menu", p.Do($"tap {Ui}MES/RACE_VICTORY/next_btn", "wait 3"));
		Assert.True(Share.get().param.resultPage);
		Assert.Equal(1, Mg.result);
		Assert.True(Mg.coin > 30);
	}

	[Fact]
	public void SoloRace_BothReachTheGoalInOneFrame_ThePlayerWins()
	{
		using var p = Race();
		Gs.scRGS.PlayerDistance = Gs.scRGS.EnemyDistance = Gs.scRGS.TotalRaceDistance;
		p.Do("wait 6");
		Assert.Equal(GameState.GAME_PHASE.GAME_CLEAR, Gs.GamePhase);
		Assert.False(Shown(p, Ui + "MES/RACE_OVER"));
	}

	[Fact]
	public void SoloRace_EnemyReachesGoal_GameOver()
	{
		using var p = Race();
		WaitForTheEnemy(p);
		Assert.True(Gs.scRGS.EnemyDistance >= Gs.scRGS.TotalRaceDistance);
		p.Do("wait 6");	// the goal panel, then the game-over dialog
		Assert.True(Shown(p, Ui + "MES/RACE_OVER"));
		Assert.DoesNotContain("[scene] Menu", p.Do($"tap {Ui}MES/RACE_OVER/end_btn", "wait 4"));
		Assert.Contains("[scene] Menu", p.Do("wait 2"));
		Assert.Equal(0, Mg.result);
		Assert.True(Share.get().param.resultPage);
	}

	[Fact]
	public void PvpRace_PausesAtEachQuarterForASwap_ThenFinishes()
	{
		int[] odds = (int[])Share.get().dataTableManager.pvpTable?[1]?.ChuckerLot?.Clone();
		using var p = Race(pvp: true, deck: new[] { 1, 3, 5, 8, 0 }, enemy: new[] { 9, 8, 5, 3, 0 });
		odds ??= (int[])Share.get().dataTableManager.pvpTable[1].ChuckerLot.Clone();
		int swaps = 0;
		for (int i = 0; i < 200 && Gs.GamePhase == GameState.GAME_PHASE.PUSHER_GAME; i++)
		{
			p.Do($"hit {Pocket} {Coin}", "frames 6");
			if (!Gs.scRGS.isPause) continue;
			// the race stands still with the swap window open until a card is picked
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("Select a monster", p.Do("show " + Ui + "PLAYER/PvP_CARDS/Window_PlayerChange"));
			swaps++;
			p.Do($"tap {Ui}PLAYER/PvP_CARDS/P_CARD{swaps}/p_card{swaps}_texture");
			Assert.Equal(swaps, Gs.scCGS.SelectPlayerCard);
			Assert.False(Gs.scRGS.isPause);
			Assert.True(GameObject.Find(Ui.Replace("UIAnchor/UIPanel_02_num/", "") + "CoinShotHitArea1").collider.enabled);
		}
		Assert.Equal(3, swaps);
		Assert.Equal(GameState.GAME_PHASE.GAME_CLEAR, Gs.GamePhase);
		// the race zeroes its own copy of the PvP odds, not the table's
		Assert.Equal(odds, Share.get().dataTableManager.pvpTable[1].ChuckerLot);
		Assert.Contains(odds, o => o > 0);
	}

	[Fact]
	public void PauseAndGiveUp()
	{
		using var p = Race();
		p.Do($"tap {Ui}Pause_btn");
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("PAUSE", p.Do("show " + Ui + "DIALOG/DialogMonsterGet"));
		p.Do($"tap {Ui}DIALOG/DialogMonsterGet/PAUSE_MENU/retire");
		Assert.Contains("QUIT", p.Do("show " + Ui + "DIALOG/Dialog_GiveUp"));
		Assert.Contains("[scene] Menu", p.Do($"tap {Ui}DIALOG/Dialog_GiveUp/btn_left", "wait 6"));
		Assert.Equal(0, Mg.result);
	}

	/// A lost race with the continue dialog open.
	static Play Lost()
	{
		var p = Race();
		WaitForTheEnemy(p);
		p.Do("wait 6", $"tap {Ui}MES/RACE_OVER/continu_btn");
		return p;
	}

	[Fact]
	public void ContinueAfterLoss_TheServerTakesACrystal_AndPlayResumes()
	{
		using var p = Lost();
		int crystals = p.User.Crystal;
		Assert.Contains(crystals + "[000000]", p.Do("show " + Ui + "DIALOG/Dialog_Continue"));
		string log = p.Do($"tap {Ui}DIALOG/Dialog_Continue/btn_left", "wait 1");
		Assert.DoesNotContain("[Exception]", log);
		Assert.Contains("label_tip: ", p.Do("show " + Ui + "TIP"));	// the race's tips shown again
		Assert.Equal(crystals - 1, p.User.Crystal);
		Assert.Equal(crystals - 1, Share.get().param.user.crystal);
		Assert.False(Shown(p, Ui + "DIALOG/Dialog_Continue"));
		Assert.False(Shown(p, "UIRoot(2D)/RaceScene/UIRacePanel/RACE/BgWhite"));	// the game-over's white backdrop is gone
		Assert.True(Gs.scCreCoin.isShotOK);
		Assert.True(Gs.scRGS.EnemyDistance < Gs.scRGS.TotalRaceDistance);
		p.Do("wait 2");
		Assert.Equal(GameState.GAME_PHASE.PUSHER_GAME, Gs.GamePhase);
	}

	[Fact]
	public void ContinueWithoutCrystals_OpensThePurchase_WhichEndsUnpaid()
	{
		using var p = Lost();
		Share.get().param.user.crystal = 0;
		p.User.Crystal = 0;
		p.Do($"tap {Ui}DIALOG/Dialog_Continue/btn_left");
		Assert.Contains("Crystals are required", p.Do("show " + Ui + "DIALOG/Dialog_BuyCrystal"));
		p.Do($"tap {Ui}DIALOG/Dialog_BuyCrystal/btn_yes", "wait 2");
		Assert.Contains("Cancel the purchase", p.Do("show " + Ui + "DIALOG/Dialog_BuyCrystal"));
		p.Do("wait 3");
		Assert.False(Shown(p, Ui + "DIALOG/Dialog_BuyCrystal"));
		Assert.Equal(0, p.User.Crystal);
		Assert.Equal(0, Share.get().param.user.crystal);
		Assert.Equal(0, Share.get().save.skuDataLength);
		// the server never had a receipt, so a continue is still refused
		Share.get().param.user.crystal = 1;
		p.Do($"tap {Ui}DIALOG/Dialog_Continue/btn_left", "wait 1");
		Assert.Equal(0, Share.get().param.user.crystal);
		Assert.True(Shown(p, Ui + "DIALOG/Dialog_BuyCrystal"));
	}

	[Fact]
	public void Purchase_WhenTheStoreAnswersPaid_TheServerGrantsTheCrystals()
	{
		using var p = Lost();
		Share.get().param.user.crystal = 0;
		p.User.Crystal = 0;
		p.Do($"tap {Ui}DIALOG/Dialog_Continue/btn_left");
		IStore_android.testAnswerPaid = true;
		try { p.Do($"tap {Ui}DIALOG/Dialog_BuyCrystal/btn_yes", "wait 3"); }
		finally { IStore_android.testAnswerPaid = false; }
		Assert.Equal(1, p.User.Crystal);
		Assert.Equal(1, Share.get().param.user.crystal);
		Assert.Equal(0, Share.get().save.skuDataLength);
		p.Do("wait 3", $"tap {Ui}DIALOG/Dialog_Continue/btn_left", "wait 1");
		Assert.Equal(0, p.User.Crystal);
		Assert.True(Gs.scCreCoin.isShotOK);
	}

	// player element × enemy element → RACE_JUDGE, shown as the start banner; monsters 1 NONE, 8 FIRE, 5 WATER, 7 LIGHT
	[Theory]
	[InlineData(1, 8, GameEnum.RACE_JUDGE.CARD_LOSE, "BAD")]
	[InlineData(1, 1, GameEnum.RACE_JUDGE.CARD_DRAW, "EVEN")]
	[InlineData(8, 1, GameEnum.RACE_JUDGE.CARD_WIN, "GOOD")]
	[InlineData(5, 7, GameEnum.RACE_JUDGE.CARD_BIG_WIN, "GREAT")]
	[InlineData(7, 5, GameEnum.RACE_JUDGE.CARD_BIG_LOSE, "WORST")]
	public void ElementMatchUp_SetsTheJudgeBannerAndCoinColour(int player, int enemy, GameEnum.RACE_JUDGE judge, string banner)
	{
		var p = new Play();
		using (p)
		{
			p.ToMenu();
			var g = Mg;
			g.clear();
			for (int i = 0; i < 5; i++) { Utility.setMonsterData(g.deck[i], player, 0); Utility.setMonsterData(g.enemyDeck[i], enemy, 0); }
			g.raceId = 1;
			p.Do("load MainGame", "wait 5");
			Assert.Equal((int)judge, Gs.scCGS.CardGameResult);
			Assert.True(Shown(p, Ui + "MES/START_EVENT/" + banner));
			Assert.Equal(new[] { 0, 1, 2, 3, 0 }[(int)judge], Gs.scCPC.CoinMaterialIndex);
		}
	}

	// a coin moves the player speed × coin bonus × element bonus / 10000 (at least 1)
	[Fact]
	public void DistanceRule_OneCoin()
	{
		using var p = Race();
		var card = Gs.scCGS.PlayerCards[Gs.scCGS.SelectPlayerCard];
		int before = Gs.scRGS.PlayerDistance, colour = Gs.scCPC.CoinMaterialIndex;
		Collect(p, 1);
		p.Do("wait 1");
		int step = System.Math.Max(1, (int)(card.Speed * PusherData.gCoinBonus[colour] * Gs.scRGS.ElementBonus_p / 10000f));
		Assert.Equal(before + step, Gs.scRGS.PlayerDistance);
	}

	// the roulette draws from the race's lot table: only prizes with a weight come out, and the table stays the master's
	[Fact]
	public void ChuckerLot_DrawsWeightedPrizes()
	{
		using var p = Race();
		int[] master = Share.get().dataTableManager.raceDetailTable[0][1].ChuckerLot;
		int[] before = (int[])master.Clone();
		var cpc = Gs.scCPC;
		Assert.Equal(before.Sum(), cpc.ChuckerLotRandomMax);
		for (int i = 0; i < 3; i++)
		{
			p.Do($"hit {Chucker0} {Coin}", "wait 5");
			Assert.True(before[(int)GameObject.Find(Chucker0).GetComponent<Chucker>().ChuckerElement] > 0);
		}
		Assert.Equal(3, Mg.chucker);
		Assert.NotSame(master, cpc.ChuckerLotTable);
		Assert.Equal(before, Share.get().dataTableManager.raceDetailTable[0][1].ChuckerLot);
	}

	// PvP start with the worst match-up: the auto-shots' speed effect before the first coin lands takes the coin colour
	[Fact]
	public void PvpStart_WorstMatchUp_Runs()
	{
		using var p = Race(pvp: true, deck: new[] { 7, 7, 7, 7, 0 }, enemy: new[] { 5, 5, 5, 5, 0 });
		Assert.Equal((int)GameEnum.RACE_JUDGE.CARD_BIG_LOSE, Gs.scCGS.CardGameResult);
		string log = p.Do("wait 5");
		Assert.DoesNotContain("IndexOutOfRange", log);
		Assert.True(Gs.scCPC.total_coin_in > 0);
		Assert.Equal(GameState.GAME_PHASE.PUSHER_GAME, Gs.GamePhase);
	}

	// a skill counted in coins (time type 2): the cut-in leaves its count as it was, the coins taken count it down, and no glow stays on the card
	[Fact]
	public void CoinCountedSkill_CountsCoinsThroughTheCutIn()
	{
		using var p = Race(setup: s => s.Master["monster_skill_master"][0]["actuate_time_type"] = 2);
		PlayUntil(p, () => SkillReady(p));
		int coin = Mg.coin;
		p.Do($"tap {Ui}PLAYER/P_CARDS/p_skill_btn0/SkillOn", "frames 2");
		Assert.True(Gs.scOpeSkill.cutInFlag);
		for (int i = 0; i < 30 && Gs.scOpeSkill.cutInFlag; i++) p.Do("wait 0.5");
		var count = Engine.Lookup(Ui + "PLAYER/P_CARDS/P_CARD0/p_card0_nf2").GetComponent<NumberFont>();
		Assert.Equal(10, count.Value);
		Collect(p, 3); p.Do("wait 1");
		Assert.Equal(10 - (Mg.coin - coin), count.Value);
		PlayUntil(p, () => Mg.coin - coin > 10);
		Assert.False(count.gameObject.activeSelf);
		Assert.False(Engine.Lookup(Ui + "PLAYER/P_CARDS/P_CARD0/EFF_card01(Clone)").activeSelf);
	}

	// a coin-counted skill paused by a stronger one of its kind goes on, when that one ends, from the coins it had left
	[Fact]
	public void CoinCountedSkill_PausedByAStrongerOne_KeepsItsCount()
	{
		using var p = Race(deck: new[] { 1, 7, 5, 8, 9 }, setup: s =>
		{
			var m = s.Master["monster_skill_master"].AsArray();
			m[0]["actuate_time_type"] = 2; m[0]["actuate_time"] = 40;
			m[3]["type"] = 1; m[3]["param1"] = 200;	// card 1: a faster dash, timed
		});
		PlayUntil(p, () => SkillReady(p));
		int coin = Mg.coin;
		p.Do($"tap {Ui}PLAYER/P_CARDS/p_skill_btn0/SkillOn", "wait 3");
		Collect(p, 5); p.Do("wait 1");
		int left = 40 - (Mg.coin - coin);
		Gs.scSkill.UpdateSkillGauge(1, 100);	// card 1's gauge full, as the tutorial fills it
		for (int i = 0; i < 30 && !SkillReady(p, 1); i++) p.Do("wait 0.5");
		var count = Engine.Lookup(Ui + "PLAYER/P_CARDS/P_CARD0/p_card0_nf2").GetComponent<NumberFont>();
		p.Do($"tap {Ui}PLAYER/P_CARDS/p_skill_btn1/SkillOn", "wait 16");	// its 10 s, then card 0's cut-in
		Assert.Equal(2, Mg.monsterSkill);
		for (int i = 0; i < 30 && Gs.scOpeSkill.cutInFlag; i++) p.Do("wait 0.5");
		p.Do("frames 2");
		Assert.True(count.gameObject.activeSelf);
		Assert.Equal(left, count.Value);
	}

	// the heal skill shares the card's coins among the other living cards: with none, nothing is shared
	[Fact]
	public void HealSkill_WithOneLivingCard()
	{
		using var p = Race(deck: new[] { 3, 0, 0, 0, 0 });
		PlayUntil(p, () => SkillReady(p));
		string log = p.Do($"tap {Ui}PLAYER/P_CARDS/p_skill_btn0/SkillOn", "wait 1");
		Assert.DoesNotContain("DivideByZero", log);
		Assert.Equal(1, Mg.monsterSkill);
	}
}
