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
		var state = Add<GameState>(so); state.raceData = new RACE_DATA();	// as the scene saved it (PvP keeps this blank one)
		// the race's buttons, each to its handler on ScriptObject (the give-up dialog's two have no name in the code)
		const string ui = "UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/";
		foreach (var (b, m) in new[] { ("btnAuto", "EventAutoShot"), ("Pause_btn", "PauseButton"), ("DIALOG/DialogMonsterGet/PAUSE_MENU/back", "PauseOffButton"),
			("DIALOG/DialogMonsterGet/PAUSE_MENU/retire", "ButtonQuit"), ("DIALOG/Dialog_GiveUp/btn_left", "GameOver"), ("DIALOG/Dialog_GiveUp/btn_right", "GivUpWindowClose"),
			("MES/RACE_VICTORY/next_btn", "GameClear"), ("MES/RACE_OVER/continu_btn", "ContinueWindowOpen"), ("MES/RACE_OVER/end_btn", "GameOver"),
			("DIALOG/Dialog_Continue/btn_left", "GameContineuButton"), ("DIALOG/Dialog_Continue/btn_right", "ContinueWindowClose"),
			("DIALOG/Dialog_BuyCrystal/btn_yes", "CrystalBuyInit"), ("DIALOG/Dialog_BuyCrystal/btn_no", "CrystalWindowClose") })
			Button(ui + b, state.gameObject, m);
		for (int i = 0; i < 5; i++) Button(ui + $"PLAYER/P_CARDS/p_skill_btn{i}/SkillOn", state.gameObject, "SkillButton" + i);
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
		Add<UILabel>(ui + "TIP/label_tip"); Add<TweenPosition>(ui + "TIP/label_tip"); Add<RaceTip>(ui + "TIP");
		Add<LineRenderScript>("LineRender");
		Add<DebugInfo>("DebugInfo");
		PlatformMainGame();
		PlatformRec();
		TutorialMainPrefabs();
	}
}
