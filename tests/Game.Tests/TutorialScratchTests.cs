using System;
using System.Linq;
using UnityEngine;
using Xunit;
public class TutorialScratchTests
{
	const string UI = "UI Root (2D)/Camera/Anchor/UIPanel/", G = UI + "DialogGToken/";
	static string F(Play p, int to, int sec) => (string)typeof(TutorialTests).GetMethod("Follow", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { p, to, sec });
	[Fact]
	public void Scratch()
	{
		int from = int.Parse(Environment.GetEnvironmentVariable("TFROM") ?? "7"), to = int.Parse(Environment.GetEnvironmentVariable("TTO") ?? "9");
		var p = new Play(); 
		if (from == 0) {
		p.Do("wait 2", $"tap {UI}Privacy/Agree", $"tap {UI}Privacy/Agree", "wait 0.5", $"tap {G}Register/tab_register_Sprite",
			$"type {G}input_ID/form_id player", $"type {G}input_PW/form_PW secret", $"type {G}input_retype/form_retype secret", $"tap {G}btn_ok", "wait 0.5",
			$"tap {UI}Dialog/Dialog_base/btn_left", "wait 0.5", $"tap {G}btn_ok", "wait 2");
		for (int i = 0; i < 4; i++) p.Do($"tap {UI}BtnSkip", "wait 0.5");
		p.Do("wait 2");
		p.User = p.Server.Users[Share.get().save.userID];
		} else p.ToMenu(from);
		if (from >= 9) { for (int r = 1; r <= (from >= 15 ? 2 : 1); r++) p.User.Races[r] = new[] { 1, 1, 1 }; p.Restart(); p.Do("wait 3"); }
		if (from == 13) { var m = p.User.Monsters.First(x => x.Id == 9); m.Exp = 400; var c = Utility.findMonsterCard(m.Serial); c.exp = 400; Utility.setMonsterData(c, 9, 400); }
		p.Do("wait 5"); string log = "";
		var sw = System.Diagnostics.Stopwatch.StartNew();
		try { log = F(p, to, 800); }
		catch (Exception e) { log = "EXC flag=" + Share.get().save.tutorialFlg + " " + (e.InnerException?.ToString() ?? e.ToString()); }
		try { if (Engine.LastScene == 5) { var g = GameObject.Find("ScriptObject"); var r = g.GetComponent<RaceGameState>(); var gs = g.GetComponent<GameState>(); var cpc = g.GetComponent<CoinPusherController>(); int d0 = r.PlayerDistance, c0 = cpc.total_coin_out; log += "\nCOINS " + string.Join(",", GameObject.Find("CoinPusher/coinAll")?.GetComponentsInChildren<Transform>().Select(t => t.name).Take(30) ?? new string[0]); typeof(TutorialTests).GetMethod("Race", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { p }); var gsx = g.GetComponent<GameState>(); log += "\nDRAG " + string.Join(",", gsx.scCreCoin.DragCoinObj.Select(x => x == null ? "null" : Engine.Path(x) + x.GetInstanceID())) + " first " + Engine.Lookup("CoinPusher/coinAll/coin_0").GetInstanceID(); log += $"\nFONT sel {gsx.scCGS.SelectPlayerCard} " + string.Join(",", gsx.scCreCoin.fontCardCoin.Select(f => f?.Value.ToString() ?? "n")); log += "\nOUT " + p.Do("hit CoinPusher/Collider/Point CoinPusher/coinAll/coin_0", "frames 1") + " coins=" + cpc.total_coin_out + " victory " + (Engine.Lookup("MES/RACE_VICTORY/next_btn")?.activeInHierarchy) + " cpcphase " + cpc.GamePhase + " timeScale " + Time.timeScale + " pointget " + GameObject.Find("CoinPusher/Collider/Point").GetComponent<PointGet>().enabled; log += $"\nAFTER {d0}->{r.PlayerDistance} coins {c0}->{cpc.total_coin_out} shot {g.GetComponent<CreateCoin>().isShotOK} auto {cpc.isAutoTime} blocked {g.GetComponent<OperaSkills>().isBlocked} elem {g.GetComponent<OperaSkills>().blockElement} phase {g.GetComponent<OperaSkills>().nowPhase} first {Engine.Path(Engine.Lookup("CoinPusher/coinAll/coin_0"))} destroyed-name {Engine.Lookup("CoinPusher/coinAll/coin_0")?.GetComponent<Collider>()}"; log += $"\nGAME {gs.GamePhase} {gs.SubPhase} {r.PlayerDistance}/{r.TotalRaceDistance} enemy {r.EnemyDistance} life {Share.get().param.mainGame.result} ts {Time.timeScale}"; } } catch (Exception e) { log += "\nDIAG " + e.Message; }
		log += "\nTIME " + sw.Elapsed + "\nMONS " + string.Join(",", p.User.Monsters.Select(m => m.Id + ":" + m.Exp)) + " stones " + string.Join(",", p.User.Stones) + " gold " + p.User.Gold;
		System.IO.File.WriteAllText("/tmp/b_tutorial2/scratch.log", log + "\n----\n" + p.Out);
		p.Dispose();
	}
}
