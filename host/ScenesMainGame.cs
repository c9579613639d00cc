// Scene MainGame: the coin pusher and the race (the scene's own scripts; everything else is found by name).
using UnityEngine;

public static partial class Host
{
	static partial void BuildMainGame()
	{
		Engine.Absent("MENU_TAB");	// no tab bar in this scene
		const string so = "ScriptObject";
		Add<RaceGameState>(so); Add<CoinPusherController>(so); Add<Push>(so); Add<CreateCoin>(so); Add<Wall>(so);
		Add<SoundControl>(so); Add<ObjectController>(so); Add<CardGameState>(so); Add<Skills>(so); Add<OperaSkills>(so);
		Add<MainGameButton>(so);
		Add<GameState>(so).raceData = new RACE_DATA();	// as the scene saved it (PvP keeps this blank one)
		// the pocket and the two chuckers: triggers the coins fall into (the host's hit)
		Add<PointGet>("CoinPusher/Collider/Point");
		Add<BoxCollider>("CoinPusher/Collider/Point").isTrigger = true;
		for (int i = 0; i < 2; i++)
		{
			Add<Chucker>("CoinPusher/chacker_set/chacker_" + i + "_on").ChuckerNum = i;
			Add<BoxCollider>("CoinPusher/chacker_set/chacker_" + i + "_on").isTrigger = true;
			Engine.Place("CoinPusher/chacker_set/chacker_" + i + "/EFF_chaker");	// the roulette's stop effect, found among the panel's children
		}
		// the scrolling tips over the race (hidden in PvP and at the goal; a continue shows them again)
		const string tip = "UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/TIP";
		Add<UILabel>(tip + "/label_tip"); Add<TweenPosition>(tip + "/label_tip"); Add<RaceTip>(tip);
		Add<LineRenderScript>("LineRender");
		Add<DebugInfo>("DebugInfo");
		PlatformMainGame();
		PlatformRec();
		TutorialMainPrefabs();
	}
}
