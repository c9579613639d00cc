using System.Linq;
using UnityEngine;
using Xunit;
public class Scratch
{
	[Fact]
	public void Dump()
	{
		using var p = new Play();
		p.ToMenu();
		var g = Share.get().param.mainGame;
		g.clear();
		for (int i = 0; i < 5; i++) { Utility.setMonsterData(g.deck[i], new[]{1,3,5,8,9}[i], 0); Utility.setMonsterData(g.enemyDeck[i], new[]{2,4,6,7,2}[i], 0); }
		g.raceId = 1; Share.get().save.gameMode = 0;
		const string Ui = "UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/";
		var log = p.Do("load MainGame", "wait 5", "point UIRoot(2D)/UICamera/CoinShotHitArea1", "key Mouse0", "tap " + Ui + "btnAuto", "frames 1", "show " + Ui + "btnAuto", "send ScriptObject EventAutoShot " + Ui + "btnAuto", "show " + Ui + "btnAuto", "send ScriptObject EventAutoShot", "show " + Ui + "btnAuto");
		System.IO.File.WriteAllText("/tmp/scratch/mg.txt", log);
	}
}
