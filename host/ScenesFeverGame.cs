// Scene FeverGame: the capsule pusher (FeverManager), its checker and pocket, and the overlay with the stage and result pages.
using UnityEngine;

public static partial class Host
{
	static partial void BuildFeverGame()
	{
		Engine.Absent("MENU_TAB");	// no tab bar in this scene
		// overlay first: FeverGameState's Awake draws the time and the capsule queue on it
		const string ui = "UI Root (2D)/Camera/Anchor/FEVER/", st = ui + "FEVER_MENU/", rs = ui + "FEVER_RESULT/";
		Add<Camera>("UI Root (2D)/Camera");
		var menu = Add<MenuRace_fever>(ui.TrimEnd('/'));
		for (int i = 0; i < 10; i++) Add<UISprite>(st + $"Capsule_Window/Capsule_{i}/sprite_capsule_icon");
		Digits(st + "time_num", 5);
		Engine.Place(st + "RACE_READY");
		for (int i = 0; i < 3; i++) Engine.Place(st + "effect_addtime/time_" + i);
		var stage = Add<MenuRace_fever_stage>(st.TrimEnd('/')); stage._feverMenu = menu.gameObject;
		for (int i = 0; i < (int)FeverEnum.CAPSULE_TYPE.MAX; i++) { Add<UISprite>(rs + "capsule_" + i); Digits(rs + $"capsule_{i}/num", 3); }
		Engine.Place(rs + "btn_next");
		var result = Add<MenuRace_result_fever>(rs.TrimEnd('/'));

		// the pusher: capsules come out of item_out into coinAll; the shot area, the checker (its roulette panel) and the pocket
		const string cp = "CapsulePusher/";
		foreach (var n in new[] { "item_out", "coinAll" }) Engine.Place(cp + n);
		Add<LineRenderScript>(cp + "LineRender");
		foreach (var n in new[] { "EFF_boost00", "ShooterSetCard" }) Engine.Place("pusher_set/ShooterRoot/" + n);
		Add<BoxCollider>(cp + "CoinShotHitArea1");
		Add<Checker_Fever>(cp + "chacker_set/chacker_0_on"); Add<BoxCollider>(cp + "chacker_set/chacker_0_on").isTrigger = true;
		Add<UISprite>(cp + "chacker_set/chacker_0/chacker_panel_0_spr"); Engine.Place(cp + "chacker_set/chacker_0/EFF_chaker");
		for (int i = 0; i < 3; i++) Add<UISprite>(cp + $"chacker_set/chacker_0/stock0_{i}_spr");
		Add<FeverPointGet>(cp + "Collider/Point"); Add<BoxCollider>(cp + "Collider/Point").isTrigger = true;

		const string fm = "FeverManager";
		Add<SoundControl>(fm); Add<SoundControl_menu>(fm); Add<CreateCapsule>(fm);
		Add<CapsulePusherController>(fm)._capsulePusher = Engine.Place(cp.TrimEnd('/'));
		var state = Add<FeverGameState>(fm);
		state._feverMenu = menu; state._feverStageMenu = stage; state._feverResultMenu = result;
	}
}
