/*
 * Declares the index enums that name the game's materials, monster textures, scene objects and
 * prefabs, plus tween direction and enable or disable settings. Within GameEnum each enum counts
 * up by one from its first value and ends in MAX, so numbered groups such as card slots 0 to 4 sit
 * on consecutive values. The AnimationOrTween enums share the values -1, 0 and 1 for the reverse,
 * neutral and forward cases.
 */
using UnityEngine;
using AnimationOrTween;

namespace GameEnum
{
	/// <summary>
	/// Values run from 0 to 14, so MAX is 15 and equals the number of materials: coin0 to coin6 are
	/// 0 to 6, shot_line00 to shot_line05 are 7 to 12, and the two pusher entries are 13 and 14.
	/// </summary>
	public enum eUseMaterial
	{
		coin0=0,
		coin1,
		coin2,
		coin3,
		coin4,
		coin5,
		coin6,
		shot_line00,
		shot_line01,
		shot_line02,
		shot_line03,
		shot_line04,
		shot_line05,
		pusher_5elementDown,
		pusher_pvp_torDown,


		MAX,
	};

	/// <summary>
	/// The five enemy cards, five player cards, and five enemy and five player race entries fill 0
	/// to 19; Monster_hatena is 20 and MAX is 21.
	/// </summary>
	public enum eUseMonsterTexture
	{
		e_CARD_0 =0,
		e_CARD_1,
		e_CARD_2,
		e_CARD_3,
		e_CARD_4,
		p_CARD_0,
		p_CARD_1,
		p_CARD_2,
		p_CARD_3,
		p_CARD_4,
		e_RACE_M_0,
		e_RACE_M_1,
		e_RACE_M_2,
		e_RACE_M_3,
		e_RACE_M_4,
		p_RACE_M_0,
		p_RACE_M_1,
		p_RACE_M_2,
		p_RACE_M_3,
		p_RACE_M_4,
		Monster_hatena,
		MAX,
	};

	/// <summary>
	/// Starts at 0 and sets no later value explicitly, so MAX equals the number of objects named
	/// before it, and inserting a member shifts every value after it.
	/// </summary>
	public enum eUseObject
	{
		coinPusher=0,
		coinAll,
		coin_out,
		item_out,
		pusher_set,

		ShooterRoot,
		EFF_boost00,
		shooter_op,
		ShooterSetCard,

		MainCamera,
		UIRaceCamera,

		Race,

		_bg00,
		_bg01,
		_bg02,

		BgGray,
		BgWhite,

		e_Goal,
		p_Goal,
		ParticleSpeedLineGoal,

		bg_enemy,
		e_EFF_smoke,
		bg_enemy_texture,
		EnemySpeedNum,

		RaceGoalPoint,

		bg_player,
		ParentPlayer,
		p_EFF_smoke,
		bg_player_texture,
		PlayerSpeedNum,

		ParentEnemy,

		UICamera,

		RaceViewBR,
		RaceViewTL,

		uiPanelNum,

		btnAuto,

		MonsterCutin,
		OperatorCutin,

		CountC,
		CountCSkillBar,

		CountCoin,
		CountCoinSkillBar,

		CountT,
		CountTSkillBar,

		CountTime,
		CountTimeSkillBar,

		CountDetail,
		CountDetailSkillText,

		CountDetailC,
		CountDetailCSkillNum,
		CountDetailCSkillText,

		CountDetailT,
		CountDetailTSkillNum,
		CountDetailTSkillText,

		SkillCountDownCutin,
		numCountDown,

		DIALOG,
		DiaFrom,
		Dialog_BuyCrystal,
		BuyCrystal_no,
		BuyCrystal_yes,
		text_buy,
		Dialog_Continue,
		Continue_yes,
		Continue_no,
		DialogReload,
		text_crystal,

		Dialog_GiveUp,
		Dialog_Skill,

		EFF,

		enemyDeck,

		e_card0_spr,
		e_card1_spr,
		e_card2_spr,
		e_card3_spr,
		e_card4_spr,

		opera,
		opera_chara,
		opera_text,

		map_e_mark,
		map_p_mark,

		CARD_OPEN,
		eggCard,
		EGG_GET,
		mes02_egg,

		PAUSE_MENU,
		pause_back_btn,
		pause_retire_btn,

		BAD,
		EVEN,
		GOOD,
		GREAT,
		WORST,

		RACE_OVER,
		continu_btn,
		end_btn,

		RACE_VICTORY,
		next_btn,
		RaceReady,
		capusulRoot,
		chacker_0,
		chacker_1,
		
		cap_num,
		time_num,

		FEVER,

		P_CARDS,
		P_CardBG_goal,
		PVP_CardBG_goal,

		/// <summary>
		/// P_CARD0 to P_CARD4 are consecutive, so P_CARD0 plus a slot number from 0 to 4 gives that
		/// slot; the same holds for each numbered group below, such as SkillBtn0 to SkillBtn4.
		/// </summary>
		P_CARD0,
		P_CARD1,
		P_CARD2,
		P_CARD3,
		P_CARD4,

		p_card0_font1,
		p_card1_font1,
		p_card2_font1,
		p_card3_font1,
		p_card4_font1,

		p_card0_font2,
		p_card1_font2,
		p_card2_font2,
		p_card3_font2,
		p_card4_font2,

		p_card0_spr,
		p_card1_spr,
		p_card2_spr,
		p_card3_spr,
		p_card4_spr,

		SkillCard0,
		SkillCard1,
		SkillCard2,
		SkillCard3,
		SkillCard4,

		SkillOff0,
		SkillOff1,
		SkillOff2,
		SkillOff3,
		SkillOff4,

		SkillGauge0,
		SkillGauge1,
		SkillGauge2,
		SkillGauge3,
		SkillGauge4,

		SkillOn0,
		SkillOn1,
		SkillOn2,
		SkillOn3,
		SkillOn4,

		SkillText0,
		SkillText1,
		SkillText2,
		SkillText3,
		SkillText4,
		SkillBtn0,
		SkillBtn1,
		SkillBtn2,
		SkillBtn3,
		SkillBtn4,

		Now_card,

		e_rest_font,
		p_rest_font,

		e_rest,
		p_rest,

		GamePlayTime,

		prefabParent,

		Pause_btn,
		PauseBG,

		MAX,
	};

	/// <summary>
	/// Unlike the other GameEnum enums, this one starts at 167, so its values are not zero-based
	/// positions: MEG_eggA to MEG_eggD take 167 to 170, coin_model_0 follows as 171, and cube0 is
	/// 172.
	/// </summary>
	public enum eUsePrefab
	{
	MEG_eggA=167,		
	MEG_eggB=168,
	MEG_eggC=169,
	MEG_eggD=170,

		coin_model_0,

		cube0 ,
		cube1 ,
		cube2 ,
		cube3 ,
		cube4 ,

		ball00 ,
		ball01 ,
		ball02 ,
		ball03 ,
		ball04 ,

		tresure_0 ,

		p_set00 ,
		p_set01 ,
		p_set02 ,
		p_set03 ,
		p_set04 ,
		p_set05 ,
		p_set06 ,
		p_set07 ,
		p_set08 ,

		shooter00 ,
		shooter01 ,
		shooter02 ,
		shooter03 ,
		shooter04 ,
		shooter05 ,

		skill_life_up ,
		skill_speed_up0 ,
		skill_speed_up1 ,
		skill_speed_down ,
		skill_stop ,

		stone_01 ,
		stone_02 ,
		stone_03 ,
		stone_04 ,

		coin_get_effect ,

		TravelDistanceRoot ,

		EFF_change0 ,
		EFF_change1 ,
		EFF_change2 ,
		EFF_change3 ,
		EFF_change4 ,

		EFF_get_ball0 ,
		EFF_get_ball1 ,
		EFF_get_ball2 ,
		EFF_get_ball3 ,
		EFF_get_ball4 ,

		EFF_attribution ,

		EFF_attributionstamp ,

		EFF_card00 ,
		EFF_card01 ,
		
		EFF_chaker ,
		EFF_chakermax ,		
		EFF_changeenemy ,
		EFF_drop00 ,
		EFF_drop01 ,
		EFF_drop02 ,
		
		EFF_life ,
		EFF_prohibition ,
		EFF_shooter ,
		EFF_skillbtn ,
		EFF_speed00 ,
		EFF_speed01 ,
		
		EFF_wall00 ,
		EFF_wall01 ,
		EFF_wall02 ,

		Eff_FieldFIre,
		Eff_FieldWater,
		Eff_FieldGaia,
		Eff_FieldHoly,
		Eff_FieldDark,

		Eff_Rock0,
		Eff_Rock1,
		Eff_Rock2,

		Eff_Makibishi0,
		Eff_Makibishi1,
		Eff_Makibishi2,

		Eff_Banana0,
		Eff_Banana1,
		Eff_Banana2,

		EFF_ProhibitChange,
		EFF_Mine0,
		EFF_Mine1,
		EFF_Mine2,

		EFF_ZoneRed,
		EFF_ZoneBlue,
		EFF_ZoneGreen,
		EFF_ZoneYellow,
		EFF_ZonePurple,

		EFF_EvilEye,//邪眼
		EFF_LifeDown,

		EFF_BombSpeed0,//爆弾速度
		EFF_BombSpeed1,//爆弾速度
		EFF_BombSpeed2,//爆弾速度

		EFF_Bomb0,
		EFF_Bomb1,
		EFF_Bomb2,

		EFF_ObstacleClear,//邪魔排除

		EFF_Panic,
		EFF_Sleep,
		EFF_Berserk,
		EFF_Poison,
		EFF_Dark,

		EFF_Delete,
		EFF_Unlucky,
		EFF_Dpunch,

		EFF_OperatorVictory,

		EFF_WhiteHole,
		EFF_BlackHole,

		EFF_WalldownL,
		EFF_WalldownR,

		EFF_Pusherdown,

		EFF_Guardbreak,

		//スキル演出群
		EFF_Bronzeworld,
		EFF_Bronzeshooter,
		EFF_Meteor,
		EFF_Tempest,
		EFF_TidalWave,
		EFF_SBindP,
		EFF_RSlash,
		EFF_RVaccine,
		EFF_BombClear,
		EFF_ClearAll,
		EFF_Flat,
		EFF_Lucky,
		EFF_Favor,
		EFF_SBindE,
		EFF_Lock,
		EFF_SGold,
		EFF_SRainbow,

		//スキル演出群 爆弾
		EFF_BombSpeedExplosion0,
		EFF_BombSpeedExplosion1,
		EFF_BombSpeedExplosion2,
		EFF_BombExplosion0,
		EFF_BombExplosion1,
		EFF_BombExplosion2,

		EFF_Miss,

		/// <summary>
		/// MAX here is 167 plus the number of members before it, not a count; subtracting 167 from
		/// a member gives its zero-based position.
		/// </summary>
		MAX
	};

}


namespace AnimationOrTween 
{
	/// <summary>
	/// Reverse and Forward are -1 and 1, so the sign of the value gives the direction, and Toggle
	/// is 0.
	/// </summary>
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Uses the same -1, 0 and 1 as Direction: DisableAfterReverse matches Reverse and
	/// DisableAfterForward matches Forward.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing.
		/// </summary>
		DoNothing = 0,

		/// <summary>
		/// Enable objects if necessary, then play the tween animation.
		/// </summary>
		EnableThenPlay = 1,
	}
}
