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
		string log = "";
		var sw = System.Diagnostics.Stopwatch.StartNew();
		try { log = F(p, to, 300); }
		catch (Exception e) { log = "EXC flag=" + Share.get().save.tutorialFlg + " " + (e.InnerException?.ToString() ?? e.ToString()); }
		log += "\nTIME " + sw.Elapsed + "\nMONS " + string.Join(",", p.User.Monsters.Select(m => m.Id + ":" + m.Exp)) + " stones " + string.Join(",", p.User.Stones) + " gold " + p.User.Gold;
		System.IO.File.WriteAllText("/tmp/b_tutorial2/scratch.log", log + "\n----\n" + p.Out);
		p.Dispose();
	}
}
