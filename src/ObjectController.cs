/*
 * Keeps index-addressed caches of the main game's scene objects, prefabs, materials and monster
 * textures, and shows warning buttons on screen when any of them could not be found or loaded.
 * UseObjectInit resolves scene paths with GameObject.Find and loads materials from Resources.
 * UseMonsterTextureInit loads card and race textures for ten monster IDs, and prefabs are loaded
 * from Resources the first time they are requested. Every getter casts a GameEnum value to an int
 * and reads that slot directly, so each name list must stay in the same order as its enum. Load
 * and lookup failures are recorded as bits in WarningMsg, which OnGUI reads on every GUI pass,
 * clearing one bit per button click.
 */
using UnityEngine;
using System;

/// <summary>
/// UseObjectInit and UseMonsterTextureInit are not Unity messages, so other code must call them
/// before the getters are used; until then, scene, material and texture getters return null. OnGUI
/// is a Unity message and runs without being called.
/// </summary>
public class ObjectController : MonoBehaviour {

	private GUISkin	skin;

	// ***** オブジェクト処理系変数 *****
	/// エラーチェック用識別フラグ
	/// 0x0000_0001:オブジェクト数とenumの数が一致しない
	/// 0x0000_0002:シーン上のオブジェクトが存在しない
	/// 0x0000_0004:リソースが読み込めない
	private int WarningMsg;

	// ***** オブジェクト処理系定数 *****
	/// Enumで管理しているゲームオブジェクト一覧
	/// 表示順はEnumの順番と一致させる事
	private GameObject[] goUseObject = new GameObject[stUseObjectName.Length + stUsePrefabName.Length];
	/// <summary>
	/// The instance initializer reads the static name array, which is already initialized by then,
	/// so there are 15 slots in list order: 0-6 the coin materials, 7-12 shot_line00 to
	/// shot_line05, 13-14 the two pusher materials. Only UseObjectInit fills them.
	/// </summary>
	private Material[] goUseMaterial = new Material[stUseMaterialName.Length];
	/// <summary>
	/// There are 21 fixed slots: 0-9 hold card textures for the ten monster IDs, 10-19 hold race
	/// textures for the same IDs in the same order, and 20 holds the race operator texture.
	/// UseMonsterTextureInit fills all of them.
	/// </summary>
	private Texture2D[] goUseMonsterTexture = new Texture2D[21];

	/// <summary>
	/// OnGUI pairs entry i with bit 1&lt;&lt;i of WarningMsg: [0] with 0x1 (count mismatch), [1]
	/// with 0x2 (scene object not found) and [2] with 0x4 (resource failed to load).
	/// </summary>
	private string[] strDebugMes = new string[3] { 
		"Object number' and 'enum' not match",
		"UseObject Init Error!!",
		"oUsePrefabt Init Error!!",
	};


	/// 直接アクセスしているゲームオブジェクト名一覧
	private static string[] stUseObjectName = new string[]{
	/* 0*/	"CoinPusher",
	/* 1*/	"CoinPusher/coinAll",
	/* 2*/	"CoinPusher/coin_out",
	/* 3*/	"CoinPusher/item_out",
	/* 4*/	"CoinPusher/pusher_set",
	/* 5*/	"CoinPusher/pusher_set/ShooterRoot",
	/* 6*/	"CoinPusher/pusher_set/ShooterRoot/EFF_boost00",
	/* 7*/	"CoinPusher/pusher_set/ShooterRoot/shooter_op",
	/* 8*/	"CoinPusher/pusher_set/ShooterRoot/ShooterSetCard",
	/* 9*/	"MainCamera",
	/*10*/	"UIRoot(2D)/RaceScene/UIRaceCamera",
	/*11*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE",
	/*12*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/BG/Race_bg0_texture",
	/*13*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/BG/Race_bg1_texture",
	/*14*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/BG/Race_bg2_texture",
	/*15*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/BgGray",
	/*16*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/BgWhite",
	/*17*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/Goal/Enemy",
	/*18*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/Goal/Player",
	/*19*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/ParticleSpeedLineGoal",
	/*20*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RaceEnemy_panel",
	/*21*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RaceEnemy_panel/ParentEnemy/e_EFF_smoke",
	/*22*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RaceEnemy_panel/ParentEnemy/enemy_texture",
	/*23*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RaceEnemy_panel/EnemySpeed/EnemySpeedNum",
	/*24*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RaceGoalPoint",
	/*25*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RacePlayer_panel",
	/*26*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RacePlayer_panel/ParentPlayer",
	/*27*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RacePlayer_panel/ParentPlayer/p_EFF_smoke",
	/*28*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RacePlayer_panel/ParentPlayer/player_texture",
	/*29*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RacePlayer_panel/PlayerSpeed/PlayerSpeedNum",
	/*30*/	"UIRoot(2D)/RaceScene/UIRacePanel/RACE/RaceEnemy_panel/ParentEnemy",
	/*31*/	"UIRoot(2D)/UICamera",
	/*32*/	"UIRoot(2D)/UICamera/RaceViewBR",
	/*33*/	"UIRoot(2D)/UICamera/RaceViewTL",
	/*34*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num",
	/*35*/  "UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/btnAuto",
	/*36*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/MonsterCutin",
	/*37*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorCutin",
	/*38*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/CountC",
	/*39*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/CountC/EnemySkillBar/SkillBar/Foreground",
	/*40*/	"CoinPusher/pusher_set/ShooterRoot/PanelSkillTime/OperatorSkillTime_Shooter/CountC",
	/*41*/	"CoinPusher/pusher_set/ShooterRoot/PanelSkillTime/OperatorSkillTime_Shooter/CountC/EnemySkillBar/SkillBar/Foreground",
	/*42*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/CountT",
	/*43*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/CountT/EnemySkillBar/SkillBar/Foreground",
	/*44*/	"CoinPusher/pusher_set/ShooterRoot/PanelSkillTime/OperatorSkillTime_Shooter/CountT",
	/*45*/	"CoinPusher/pusher_set/ShooterRoot/PanelSkillTime/OperatorSkillTime_Shooter/CountT/EnemySkillBar/SkillBar/Foreground",
	/*46*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/Detail",
	/*47*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/Detail/SkillDetail/TextSkill",
	/*48*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/DetailC",
	/*49*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/DetailC/SkillDetail/numCount",
	/*50*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/DetailC/SkillDetail/TextSkill",
	/*51*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/DetailT",
	/*52*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/DetailT/SkillDetail/numCount",
	/*53*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/OperatorSkillTime/DetailT/SkillDetail/TextSkill",
	/*54*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/SkillCountDownCutin",
	/*55*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/CUTIN/SkillCountDownCutin/numCountDown",
	/*56*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG",
	/*57*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/DiaFrom",
	/*58*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_BuyCrystal",
	/*59*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_BuyCrystal/btn_no",
	/*60*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_BuyCrystal/btn_yes",
	/*61*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_BuyCrystal/text",
	/*62*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_Continue",
	/*63*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_Continue/btn_left",
	/*64*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_Continue/btn_right",
	/*65*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_Continue/DialogReload",
	/*66*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_Continue/text_crystal",
	/*67*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_GiveUp",
	/*68*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/Dialog_Skill",
	/*69*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/EFF",
	/*70*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/ENEMY",
	/*71*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/ENEMY/E_CARD/e_card0_texture",
	/*72*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/ENEMY/E_CARD/e_card1_texture",
	/*73*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/ENEMY/E_CARD/e_card2_texture",
	/*74*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/ENEMY/E_CARD/e_card3_texture",
	/*75*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/ENEMY/E_CARD/e_card4_texture",
	/*76*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/ENEMY/OPERATOR",
	/*77*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/ENEMY/OPERATOR/opera_chara",
	/*78*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/ENEMY/OPERATOR/text_enemy",
	/*79*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MAP/map_e_mark_spr",
	/*80*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MAP/map_p_mark_spr",
	/*81*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/CARD_OPEN",
	/*82*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/CARD_OPEN/MonsterCard",
	/*83*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/EGG_GET",
	/*84*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/EGG_GET/mes02_egg",
	/*85*/  "UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/DialogMonsterGet",
	/*86*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/DialogMonsterGet/PAUSE_MENU/back",
	/*87*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/DIALOG/DialogMonsterGet/PAUSE_MENU/retire",
	/*88*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/START_EVENT/BAD",
	/*89*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/START_EVENT/EVEN",
	/*90*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/START_EVENT/GOOD",
	/*91*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/START_EVENT/GREAT",
	/*92*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/START_EVENT/WORST",
	/*93*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/RACE_OVER",
	/*94*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/RACE_OVER/continu_btn",
	/*95*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/RACE_OVER/end_btn",
	/*96*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/RACE_VICTORY",
	/*97*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/RACE_VICTORY/next_btn",
	/*98*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/MES/RaceReady",
	/*99*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PAR/capsure",
	/*100*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PAR/chacker_0",
	/*101*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PAR/chacker_1",
	/*102*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PAR/capsure/cap_num_nf",
	/*103*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PAR/fever_time/time_num_nf",
	/*104*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/FEVER",
	/*105*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS",
	/*106*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/CardBG_goal",
	/*107*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/PvP_CARDS/CardBG_goal",
	/*108*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD0",
	/*109*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD1",
	/*110*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD2",
	/*111*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD3",
	/*112*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD4",
	/*113*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD0/p_card0_nf1",
	/*114*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD1/p_card1_nf1",
	/*115*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD2/p_card2_nf1",
	/*116*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD3/p_card3_nf1",
	/*117*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD4/p_card4_nf1",
	/*118*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD0/p_card0_nf2",
	/*119*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD1/p_card1_nf2",
	/*120*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD2/p_card2_nf2",
	/*121*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD3/p_card3_nf2",
	/*122*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD4/p_card4_nf2",
	/*123*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD0/p_card0_texture",
	/*124*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD1/p_card1_texture",
	/*125*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD2/p_card2_texture",
	/*126*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD3/p_card3_texture",
	/*127*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/P_CARD4/p_card4_texture",
	/*128*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn0/SkillCard",
	/*129*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn1/SkillCard",
	/*130*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn2/SkillCard",
	/*131*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn3/SkillCard",
	/*132*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn4/SkillCard",
	/*133*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn0/SkillOff",
	/*134*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn1/SkillOff",
	/*135*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn2/SkillOff",
	/*136*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn3/SkillOff",
	/*137*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn4/SkillOff",
	/*138*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn0/SkillOff/btnSkillFull",
	/*139*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn1/SkillOff/btnSkillFull",
	/*140*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn2/SkillOff/btnSkillFull",
	/*141*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn3/SkillOff/btnSkillFull",
	/*142*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn4/SkillOff/btnSkillFull",
	/*143*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn0/SkillOn",
	/*144*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn1/SkillOn",
	/*145*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn2/SkillOn",
	/*146*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn3/SkillOn",
	/*147*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn4/SkillOn",
	/*148*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn0/SkillOn/p_skill_item0",
	/*149*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn1/SkillOn/p_skill_item0",
	/*150*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn2/SkillOn/p_skill_item0",
	/*151*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn3/SkillOn/p_skill_item0",
	/*152*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn4/SkillOn/p_skill_item0",
	/*153*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn0",
	/*154*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn1",
	/*155*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn2",
	/*156*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn3",
	/*157*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/p_skill_btn4",
	/*158*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PLAYER/P_CARDS/SelectCard_spr",
	/*159*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/REST/enemy/e_rest_nf",
	/*160*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/REST/player/p_rest_nf",
	/*161*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/REST/enemy",
	/*162*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/REST/player",
	/*163*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/GamePlayTime_nf",
	/*164*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/prefabParent",
	/*165*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/Pause_btn",
	/*166*/	"UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num/PauseBG_spr",
	};

	/// Enumで管理しているゲームオブジェクト(prefab)一覧
	/// 表示順はEnumの順番と一致させる事
	private static string[] stUsePrefabName = new string[]{
	/*  0*/ "MEG_eggA",
	/*  1*/ "MEG_eggB",
	/*  2*/ "MEG_eggC",
	/*  3*/ "MEG_eggD",
	/*  4*/ "coin_model_0",
	/*  5*/ "cube0",
	/*  6*/ "cube1",
	/*  7*/ "cube2",
	/*  8*/ "cube3",
	/*  9*/ "cube4",
	/* 10*/ "skill_ball00",
	/* 11*/ "skill_ball01",
	/* 12*/ "skill_ball02",
	/* 13*/ "skill_ball03",
	/* 14*/ "skill_ball04",
	/* 15*/ "tresure_0",
	/* 16*/ "p_set00",
	/* 17*/ "p_set01",
	/* 18*/ "p_set02",
	/* 19*/ "p_set03",
	/* 20*/"p_set04",
	/* 21*/"p_set05",
	/* 22*/"p_set06",
	/* 23*/"p_set07",
	/* 24*/"p_set08",
	/* 25*/"shooter00",
	/* 26*/"shooter01",
	/* 27*/"shooter02",
	/* 28*/"shooter03",
	/* 29*/"shooter04",
	/* 30*/"shooter05",
	/* 31*/ "skill_life_up",
	/* 32*/ "skill_speed_up0",
	/* 33*/ "skill_speed_up1",
	/* 34*/ "skill_speed_down",
	/* 35*/ "skill_stop",
	/* 36*/ "stone_01",
	/* 37*/ "stone_02",
	/* 38*/ "stone_03",
	/* 39*/ "stone_04",
	/* 40*/"coin_get_effect",
	/* 41*/"TravelDistanceRoot",
	/* 42*/"EFF_change0",			//タイプ変更時エフェクト
	/* 43*/"EFF_change1",			//タイプ変更時エフェクト
	/* 44*/"EFF_change2",			//タイプ変更時エフェクト
	/* 45*/"EFF_change3",			//タイプ変更時エフェクト
	/* 46*/"EFF_change4",			//タイプ変更時エフェクト
	/* 47*/"EFF_get_ball0",
	/* 48*/"EFF_get_ball1",
	/* 49*/"EFF_get_ball2",
	/* 50*/"EFF_get_ball3",
	/* 51*/"EFF_get_ball4",
	/* 52*/"EFF/EFF_attribution",
	/* 53*/"EFF/EFF_attributionstamp",
	/* 54*/"EFF/EFF_card00",
	/* 55*/"EFF/EFF_card01",
	/* 56*/"EFF/EFF_chaker",
	/* 57*/"EFF/EFF_chakermax",
	/* 58*/"EFF/EFF_changeenemy",
	/* 59*/"EFF/EFF_drop00",
	/* 60*/"EFF/EFF_drop01",
	/* 61*/"EFF/EFF_drop02",
	/* 62*/"EFF/EFF_life",
	/* 63*/"EFF/EFF_prohibition",
	/* 64*/"EFF/EFF_shooter",
	/* 65*/"EFF/EFF_skillbtn",
	/* 66*/"EFF/EFF_speed00",
	/* 67*/"EFF/EFF_speed01",
	/* 68*/"EFF/EFF_wall00",
	/* 69*/"EFF/EFF_wall01",
	/* 70*/"EFF/EFF_wall02",
	/* 71*/"EFF/EffFieldFIre",
	/* 72*/"EFF/EffFieldWater",
	/* 73*/"EFF/EffFieldGaia",
	/* 74*/"EFF/EffFieldHoly",
	/* 75*/"EFF/EffFieldDark",
	/* 76*/"EFF/EffRock0",
	/* 77*/"EFF/EffRock1",
	/* 78*/"EFF/EffRock2",
	/* 79*/"EFF/EffMakibishi0",
	/* 80*/"EFF/EffMakibishi1",
	/* 81*/"EFF/EffMakibishi2",
	/* 82*/"EFF/EffBanana0",
	/* 83*/"EFF/EffBanana1",
	/* 84*/"EFF/EffBanana2",
	/* 85*/"EFF/effProhibitChange",
	/* 86*/"EFF/EffMine0",
	/* 87*/"EFF/EffMine1",
	/* 88*/"EFF/EffMine2",
	/* 89*/"EFF/EffZoneRed",
	/* 90*/"EFF/EffZoneBlue",
	/* 91*/"EFF/EffZoneGreen",
	/* 92*/"EFF/EffZoneYellow",
	/* 93*/"EFF/EffZonePurple",
	/* 94*/"EFF/EffEvilEye",
	/* 95*/"EFF/EffLifeDown",
	/* 96*/"EFF/EffBombSpeed0",
	/* 97*/"EFF/EffBombSpeed1",
	/* 98*/"EFF/EffBombSpeed2",
	/* 99*/"EFF/EffBomb0",
	/*100*/"EFF/EffBomb1",
	/*101*/"EFF/EffBomb2",
	/*102*/"EFF/EffObstacleClear",
	/*103*/"EFF/EffPanic",
	/*104*/"EFF/EffSleep",
	/*105*/"EFF/EffBerserk",
	/*106*/"EFF/EffPoison",
	/*107*/"EFF/EffDark",
	/*108*/"EFF/EffDelete",
	/*109*/"EFF/EffUnlucky",
	/*110*/"EFF/EffDpunch",
	/*111*/"EFF/EffOperatorVictory",
	/*112*/"EFF/EffWhiteHole",
	/*113*/"EFF/EffBlackHole",
	/*114*/"EFF/effWalldownL",
	/*115*/"EFF/EffWalldownR",
	/*116*/"EFF/EffPusherdown",
	/*117*/"EFF/EffGuardbreak",
	/*118*/"EFF/EffBronzeworld",
	/*119*/"EFF/EffBronzeshooter",
	/*120*/"EFF/EffMeteor",
	/*121*/"EFF/EffTempest",
	/*122*/"EFF/EffTidalWave",
	/*123*/"EFF/EffSBindP",
	/*124*/"EFF/EffRSlash",
	/*125*/"EFF/EffRVaccine",
	/*126*/"EFF/EffBombClear",
	/*127*/"EFF/EffClearAll",
	/*128*/"EFF/EffFlat",
	/*129*/"EFF/EffLucky",
	/*130*/"EFF/Effavor",
	/*131*/"EFF/EffSBindE",
	/*132*/"EFF/EffLock",
	/*133*/"EFF/EffSGold",
	/*134*/"EFF/EffSRainbow",
	/*135*/"EFF/EffBombSpeedExplosion0",
	/*136*/"EFF/EffBombSpeedExplosion1",
	/*137*/"EFF/EffBombSpeedExplosion2",
	/*138*/"EFF/EffBombExplosion0",
	/*139*/"EFF/EffBombExplosion1",
	/*140*/"EFF/EffBombExplosion2",
	/*141*/"EFF/EffMiss",
	};

	/// 直接アクセスしているゲームマテリアル一覧
	private static string[] stUseMaterialName = new string[]{
	/* 0*/	"coin0",
	/* 1*/	"coin1",
	/* 2*/	"coin2",
	/* 3*/	"coin3",
	/* 4*/	"coin4",
	/* 5*/	"coin5",
	/* 6*/	"coin6",
	/* 7*/	"shot_line00",
	/* 8*/	"shot_line01",
	/* 9*/	"shot_line02",
	/*10*/	"shot_line03",
	/*11*/	"shot_line04",
	/*12*/	"shot_line05",
	/*13*/	"UNI_pusher_5elementDown",
	/*14*/	"UNI_pusher_pvp_torDown",
	};

	/// <summary>
	/// モンスター画像処理の初期化
	/// </summary>
	/// <param name="strMonsterID"></param>
	public void UseMonsterTextureInit(string[] strMonsterID)
	{
		// idx is reused for the three slot groups, so each write states its target slot
		// explicitly.
		int idx=0;

		/// レースオペレーター用テクスチャ
		idx = 20;
		// The operator slot always gets the same resource name and does not depend on
		// strMonsterID.
		goUseMonsterTexture[idx] = (Texture2D)Share.get().dataTableManager.texMons.Load("MAIN_race_mon000");

		// Reads strMonsterID[0] to [9], so the array needs at least ten entries. A shorter array
		// throws IndexOutOfRangeException before the null scan runs, and entries after the tenth
		// are ignored.
		for(int i=0; i<10; i++){
			/// プレイヤー用カードテクスチャ
			idx = 0 + i;
			// For example, with ID "012" at i=3, slot 3 loads "CARD_a012".
			goUseMonsterTexture[idx] = (Texture2D)Share.get().dataTableManager.texCard.Load("CARD_a"+strMonsterID[i]);
			/// プレイヤー用モンスターテクスチャ
			idx = 10 + i;
			// The same ID is loaded into slot 10+i, so "012" at i=3 puts "MAIN_race_mon012" in
			// slot 13. Card slot i and race slot 10+i therefore belong to the same monster.
			goUseMonsterTexture[idx] = (Texture2D)Share.get().dataTableManager.texMons.Load("MAIN_race_mon" + strMonsterID[i]);
		}

		// The null scan runs after every slot has been written, so one failed load among the 21 is
		// enough to set 0x4. The bit records only that some texture failed, not which one.
		for(int i=0; i<goUseMonsterTexture.Length; i++){
			if(goUseMonsterTexture[i] == null){
				// The bit is only ORed in here and never cleared, so warnings from earlier calls
				// remain until OnGUI clears them.
				WarningMsg = (WarningMsg | 0x00000004);
			}
		}
	}

	/// <summary>
	/// 各種オブジェクト生成
	/// </summary>
	public void UseObjectInit(){

		// =============
		// オブジェクト
		int textTypeNum = 	stUseObjectName.Length +
							stUsePrefabName.Length;

		// 309 is 167 scene paths plus 142 prefab names, which is the size of goUseObject. If
		// either list changes without this constant, bit 0x1 is set, but loading continues anyway.
		if(textTypeNum != 309){
			// goUseObject is sized from the list lengths, but _GetUseObject hard-codes 167 as the
			// first prefab slot. Adding a scene path therefore shifts every prefab lookup, and
			// this flag is the only signal that the lists and enums may be out of step.
			WarningMsg = (WarningMsg | 0x00000001);
		}

		// Fills slots 0 to 166 in list order, so slot n holds the object at path
		// stUseObjectName[n]; for example, slot 9 is "MainCamera". Prefab slots from 167 upward
		// are left null here and are loaded lazily.
		for(int loop=0; loop<stUseObjectName.Length; loop++){
			// GameObject.Find treats '/' as a hierarchy path and returns only active objects.
			// Every listed object must therefore be active when UseObjectInit runs, or its slot
			// stays null.
			goUseObject[loop] =	GameObject.Find(stUseObjectName[loop]);
			if(goUseObject[loop] == null){
				// The loop keeps going after a miss, so the other slots still fill. One bit covers
				// any number of misses, and the failing path is not recorded.
				WarningMsg = (WarningMsg | 0x00000002);
			}
		}

		// =============
		// material
		if(stUseMaterialName.Length != 15){
			// 15 is the current material list length. This shares bit 0x1 with the object count
			// check, so the warning button does not say which list is off.
			WarningMsg = (WarningMsg | 0x00000001);
		}

		// This runs on every call to UseObjectInit, so calling it again reloads all materials and
		// repeats every GameObject.Find.
		for(int loop=0; loop<stUseMaterialName.Length; loop++){
			// For example, loop 7 builds "Materials/shot_line00", which Resources.Load looks up
			// under any Resources folder.
			string prefabName = "Materials/"+stUseMaterialName[loop];
			goUseMaterial[loop] = (Material)Resources.Load(prefabName);
			if(goUseMaterial[loop] == null){
				// This shares bit 0x4 with failed texture and prefab loads.
				WarningMsg = (WarningMsg | 0x00000004);
			}
		}
	}


	/// 以下はアクセス関数
	/// アクセサ
	// --- Object
	/// <summary>
	/// オブジェクトゲームオブジェクト返却関数(オブジェクト名参照版)
	/// </summary>
	/// <param name="idx">GameEnum.eUseObject</param>
	/// <returns></returns>
	public GameObject GetUseObject(GameEnum.eUseObject idx){
		// The enum value is used unchanged as the slot index, so eUseObject values must run 0 to
		// 166 in the order of stUseObjectName.
		return _GetUseObject((int)idx);
	}

	/// <summary>
	/// オブジェクトゲームオブジェクト返却関数(Prefab参照版)
	/// </summary>
	/// <param name="idx">GameEnum.eUsePrefab</param>
	/// <returns></returns>
	public GameObject GetUseObject(GameEnum.eUsePrefab idx){
		// The prefab enum value is also used unchanged. A prefab loads only if its value is at
		// least 167 and value minus 167 is its position in stUsePrefabName, so the value for
		// "MEG_eggA" must be 167.
		return _GetUseObject((int)idx);
	}

	/// <summary>
	/// Cache-then-load. A filled slot is returned as is. An empty slot at 167 or above is loaded
	/// from Resources and cached. An empty slot below 167 is not retried.
	/// </summary>
	private GameObject _GetUseObject(int idx){
		if(goUseObject[idx] != null){
			return goUseObject[idx];
		} else if(idx >= 167){
			// For example, idx 167 maps to name 0 and builds "prefab/MainGame/MEG_eggA", and idx
			// 219 maps to name 52 and builds "prefab/MainGame/EFF/EFF_attribution". An idx of 309
			// or more throws IndexOutOfRangeException here.
			string prefabName = "prefab/MainGame/"+stUsePrefabName[idx-167];
			// Resources.Load returns the prefab asset itself, not a scene instance, so callers
			// that need an object in the scene must instantiate what they get.
			goUseObject[idx] = (GameObject)Resources.Load(prefabName);
			if(goUseObject[idx] == null){
				// A failed load leaves the slot null, so every later request for it calls
				// Resources.Load again and sets 0x4 again.
				WarningMsg = (WarningMsg | 0x00000004);
			} else {
				return goUseObject[idx];
			}
		}
		// This is reached for an empty scene slot (UseObjectInit not yet run, or Find missed the
		// object) and for a prefab that failed to load.
		return null;
	}

	/// <summary>
	/// オブジェクトゲームオブジェクト配列返却関数(オブジェクト名参照版)
	/// </summary>
	/// <param name="idx"></param>
	/// <param name="len"></param>
	/// <returns></returns>
	public GameObject[] GetUseObjectArray(GameEnum.eUseObject idx, int len){
		return _GetUseObjectArray((int)idx, len);
	}

	/// <summary>
	/// オブジェクトゲームオブジェクト配列返却関数(Prefab参照版)
	/// </summary>
	/// <param name="idx"></param>
	/// <param name="len"></param>
	/// <returns></returns>
	public GameObject[] GetUseObjectArray(GameEnum.eUsePrefab idx, int len){
		return _GetUseObjectArray((int)idx, len);
	}

	/// <summary>
	/// Returns len consecutive slots starting at idx. For example, scene slots 108 to 112 are
	/// P_CARD0 to P_CARD4, so starting at P_CARD0 with len 5 returns the five card roots in order.
	/// </summary>
	private GameObject[] _GetUseObjectArray(int idx, int len){

		// len 0 gives an empty array, and a negative len throws OverflowException when the array
		// is allocated.
		GameObject[] _in = new GameObject[len];
		// Each slot goes through _GetUseObject, so prefabs in the range are loaded on demand.
		// Missing entries come back as null in their position. A range running past slot 308
		// throws IndexOutOfRangeException partway through.
		for (int i = 0; i < len; i++)
			_in[i] = _GetUseObject(idx + i);
		return _in;
	}










	// ***** Material *****
	/// <summary>
	/// オブジェクトゲームオブジェクト返却関数
	/// </summary>
	/// <param name="idx">GameEnum.eUseMaterial</param>
	/// <returns></returns>
	public Material GetUseMaterial(GameEnum.eUseMaterial idx){
		// Materials are never loaded lazily. A slot is filled only by UseObjectInit, so calls made
		// before it return null.
		return _GetUseMaterial((int)idx);
	}

	/// <summary>
	/// UnityEngine.Object overloads ==, so a material that has been destroyed compares equal to
	/// null and is returned as a plain null.
	/// </summary>
	private Material _GetUseMaterial(int idx){
		if(goUseMaterial[idx] != null){
			return goUseMaterial[idx];
		}
		return null;
	}

	/// <summary>
	/// オブジェクトゲームオブジェクト返却関数(Array)
	/// </summary>
	/// <param name="idx">GameEnum.eUseMaterial</param>
	/// <param name="len">長さ</param>
	/// <returns></returns>
	public Material[] GetUseMaterialArray(GameEnum.eUseMaterial idx, int len){
		return _GetUseMaterialArray((int)idx, len);
	}

	/// <summary>
	/// For example, starting at slot 7 with len 6 returns shot_line00 to shot_line05. Any index
	/// past 14 throws IndexOutOfRangeException.
	/// </summary>
	private Material[] _GetUseMaterialArray(int idx, int len){

		Material[] _in = new Material[len];
		for(int i=0; i<len; i++)
			_in[i]=_GetUseMaterial(idx+i);
		return _in;
	}

	// ***** MonsterTexture *****
	/// <summary>
	/// オブジェクトゲームオブジェクト返却関数
	/// </summary>
	/// <param name="idx">GameEnum.eUseMonsterTexture</param>
	/// <returns></returns>
	public Texture2D GetUseMonsterTexture(GameEnum.eUseMonsterTexture idx){
		// Textures are never loaded lazily, so slots are null until UseMonsterTextureInit has run.
		return _GetUseMonsterTexture((int)idx);
	}

	/// <summary>
	/// As with materials, a destroyed texture compares equal to null and comes back as null.
	/// </summary>
	private Texture2D _GetUseMonsterTexture(int idx){
		if(goUseMonsterTexture[idx] != null){
			return goUseMonsterTexture[idx];
		}
		return null;
	}

	/// <summary>
	/// オブジェクトゲームオブジェクト返却関数(Array)
	/// </summary>
	/// <param name="idx">GameEnum.eUseMonsterTexture</param>
	/// <param name="len">長さ</param>
	/// <returns></returns>
	public Texture2D[] GetUseMonsterTextureArray(GameEnum.eUseMonsterTexture idx, int len){
		return _GetUseMonsterTextureArray((int)idx, len);
	}

	/// <summary>
	/// For example, starting at slot 10 with len 10 returns the ten race textures in monster ID
	/// order, and starting at slot 0 with len 10 returns the matching card textures.
	/// </summary>
	private Texture2D[] _GetUseMonsterTextureArray(int idx, int len){

		Texture2D[] Buff = new Texture2D[len];
		// Slots that failed to load come back as null in their position. idx+len beyond 21 throws
		// IndexOutOfRangeException.
		for(int i=0; i<len; i++)
			Buff[i]=_GetUseMonsterTexture(idx+i);
		return Buff;
	}






	/// <summary>
	/// Nothing is drawn once WarningMsg is 0. Clearing a bit hides its button for good unless an
	/// init method or a later prefab load sets the bit again.
	/// </summary>
	void OnGUI(){
		if(0 != WarningMsg){
			float FormX = 200;
			float FormY = 50;
			// Centers the 200-pixel-wide area horizontally: on a 1080-pixel-wide screen,
			// (1080-200)/2 = 440. The top edge is fixed at 100 pixels.
			float StartPointX = (Screen.width-FormX)  /2f;
			float StartPointY = 100;
			// bBuff is shared by the three checks. It is reset to false after each use, so a click
			// on one button clears only its own bit.
			bool bBuff = false;


			GUILayout.BeginArea(new Rect(StartPointX, StartPointY, FormX,FormY));
			GUILayout.BeginVertical();

			// Each mask is compared with its own bit value (1, 2, 4), so each button appears only
			// while its bit is set. Up to three buttons stack vertically in the area.
			if((WarningMsg & 0x00000001) == 1){
				bBuff = GUILayout.Button(
											strDebugMes[0]
											);
			}
			if(true == bBuff){
				// The button is drawn only while the bit is set, so XOR with that bit always
				// clears it.
				WarningMsg = (WarningMsg ^ 0x00000001);
				bBuff=false;
			}
			if((WarningMsg & 0x00000002) == 2){
				bBuff = GUILayout.Button(
											strDebugMes[1]
											);
			}
			if(true == bBuff){
				// Clears 0x2 in the same way; the shared bBuff was already reset after the first
				// button.
				WarningMsg = (WarningMsg ^ 0x00000002);
				bBuff=false;
			}
			if((WarningMsg & 0x00000004) == 4){
				bBuff = GUILayout.Button(
											strDebugMes[2]
											);
			}
			if(true == bBuff){
				// Clears 0x4, the bit shared by failed material, texture and prefab loads.
				WarningMsg = (WarningMsg ^ 0x00000004);
				bBuff=false;
			}

			// EndVertical and EndArea must close BeginVertical and BeginArea in reverse order, or
			// GUILayout reports mismatched layout groups.
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
	}

}
