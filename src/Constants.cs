// Constants.cs
// Constant holders named by the menu, race and tutorial code. Values follow the literals
// the same checks use elsewhere (MenuRace_rank_pvpstart, DialogTutorial, Param, ...).

/// <summary>
/// MenuRace_start's names for what MenuRace_rank_pvpstart writes as literals.
/// </summary>
public static class ConstValue
{
	public enum CARD { MY_0 = 0, MY_1, MY_2, MY_3, MY_4, OP_0 = 0, OP_1, OP_2, OP_3, OP_4 }
	// objCardEff slots: ChangeMon, DeckChangeG, DeckTextChange
	public enum DECK_TELOP { SUMMON_EFFECT = 0, SELECT_BASE = 1, SELECT_TEXT = 2 }
	// MONSTER_DATA.Element
	public enum ELEMENT { FIRE = 1, RAIN = 2, STAR = 3, DIRT = 4, WIND = 5 }
	// BAD..WORST are the Deck_EVENT slots (0 lose, 1 draw, 2 win, 3 big win, 4 big lose); WIN is mainGame.result
	public enum RESULT { BAD = 0, EVEN = 1, GOOD = 2, GREAT = 3, WORST = 4, WIN = 1 }
	public enum SERIF { START = SERIF_DATA.TYPE_START, WIN = SERIF_DATA.TYPE_WIN, LOSE = SERIF_DATA.TYPE_LOSE, PROFILE = SERIF_DATA.TYPE_PROF }
	public enum RACE_PAGE { MAP = MenuRace.Page.map, HERO = MenuRace.Page.result_easy, STORY = MenuRace.Page.result_normal, RESULT = MenuRace.Page.start }
	public enum GAME_MODE { HERO = 0 }
	// raceId 0 (none chosen) falls back to race 1, as in MenuRace_rank_pvpstart.init
	public enum RACE_ID { DRAGON = 0, RAIN = 1 }
	public enum SPECIAL_PARAMETER { ILLUST_DUMMY = -1 }
	public enum TUTORIAL { BATTLE_IN = TUTORIAL_STATE.CLEAR }
}

/// <summary>
/// Race result constants (MenuRace_result).
/// </summary>
public static class Config
{
	// save.gameMode: 0 opens RESULT_easy, 1 RESULT_normal
	public enum GAME_MODE { NORMAL = 0, CHALLENGE = 1 }
	// mainGame.result: MainGameButton.GameOver 0, GameClear 1
	public enum RACE_RESULT { DEFEAT = 0, WIN = 1 }
	public enum BOLEAN { FALSE = 0, TRUE = 1 }

	public const int NET_STATUS_OK = 0;
	public const int NET_STATUS_MAINTENANCE = 2;
	public const int NET_STATUS_ERROR = 3;
	public const int NET_STATUS_SESSION_ERROR = 25;
	public const int NET_STATUS_FAKE = 99;
	public const int NET_STATUS_FRIENDLIMIT = (int)NetUtility.Status.friend_accept_over;
	public const int NET_STATUS_FRIEND_MAX = (int)NetUtility.Status.friend_request_over;
	public const string NET_NULL = "null";
	public const int AMOUNT_MAX_OMAMORI = 999;
	public const int MONSTER_RARE_NEW_BORN_SCENE = MenuGachaOpen_Move.DIALOG_RARELITY;
}

/// <summary>
/// save.tutorialFlg and save.loginType values (see TUTORIAL_STATE).
/// </summary>
public static class SaveData
{
	public const int TUTORIAL_END = TUTORIAL_STATE.CLEAR;
	public const int TUTORIAL_MESSAGE_LOCK_OPENED = TUTORIAL_STATE.RACE1_END;
	public const int TUTORIAL_MEAL_FORCE_POINTED = TUTORIAL_STATE.RACE1_RECV;
	public const int TUTORIAL_MEAL_ALERTED = TUTORIAL_STATE.RACE2_END;
	public const int TUTORIAL_SHOP_FORCE_POINTED = TUTORIAL_STATE.RACE2_RECV;
	public const int TUTORIAL_SHOP_ALERTED = TUTORIAL_STATE.RACE3_END;
	public const int TUTORIAL_AREA_FORCE_POINTED = TUTORIAL_STATE.RACE3_RECV;
	// loginType of a GToken account
	public const int DEVICE_LOGIN = 3;

	public static class TutorialFlg
	{
		public const int Tutorial_Complete = TUTORIAL_STATE.CLEAR;
	}
}

public static class Defines
{
	public const int TUTORIAL_END = TUTORIAL_STATE.CLEAR;
}

public static class ConstantTutorial
{
	public const int CLEAR = TUTORIAL_STATE.CLEAR;
}

public static class WebDefine
{
	public const int STATUS_SUCCESS = 0;
	public const int STATUS_ERROR = 1;
	public const int TUTORIAL_END = TUTORIAL_STATE.CLEAR;
}

/// <summary>
/// Coupon reply codes (MenuHome_option.ResponseCoupon).
/// </summary>
public static class ConstantCommon
{
	public const int STATUS_CODE_SUCCESS = 0;
	public const int COUPON_USE_FAIL = 30;		// already used
	public const int COUPON_UNDEFINED = 31;		// no such coupon
}

// save.loginType (3 is a GToken account)
public enum EnumLoginType { Guest = 0, Facebook = 1, GooglePlus = 2 }

public enum HOME_PAGE { OPTION = MenuHome.Page.option }

public static class MENU_MONSTER_PAGE
{
	public const int MAIN = MenuMonster.Page.top;
	public const int ZUKAN = MenuMonster.Page.zukan;
}

// TestDrag.tagZ of an empty (-1) or hidden (0) card
public static class SLOT_TYPE
{
	public const int LOCK = -1;
	public const int PRIVATE = 0;
}

// level shown in the evolution detail dialogs
public static class REBIRTH_TYPE
{
	public const int NEW_EVOLUTION = 1;
	public const int GET = 1;
}

public static class DropAttrTypeNG
{
	public const int CARD = TestDropRoot.DropAttrNG.Team;
}

/// <summary>
/// param.areaClearState values and save.gameMode.
/// </summary>
public static class GameConstants
{
	public const int NEVER = Param.AREA_UNKNOWN;
	public const int ENABLED = Param.AREA_NOT_OPEN;
	public const int CHALLENGED = Param.AREA_OPEN_NEW;
	public const int CLEARED = Param.AREA_OPEN;
	public const int PERFECTED = Param.AREA_CLEAR;
	public const int Easy = 0;
	public const int Normal = 1;
}

public static class RaceInfoManager
{
	// after the last clear star (CellRace_result.clearStar ends at 3.92 s)
	public const float StarClearTime = 4.5f;
	public const float LevelUpRewardDelayTime = 1.5f;
	public const float CapsuleOpenDelayTime = 0.5f;

	public static class ClearStateMark
	{
		public static class DETAIL
		{
			public static class Challenge
			{
				// raceClearState = star + BRONZE (Param.RACE_STAR_1 = RACE_CLEAR + 1)
				public const int BRONZE = Param.RACE_CLEAR;
			}
		}
	}
}

public static class Gacha
{
	// Utility.GetRareToEggColor
	public static class Eggs
	{
		public const int RED = 1;
		public const int YELLOW = 2;
		public const int BLUE = 3;
		public const int BLACK = 4;
	}

	public static class NewBorn
	{
		// FadeOut.StartFade default speed
		public const float Duration = 0.05f;
	}
}

public static class LeaguePvpState
{
	// pvpData.PvpRankingState (MenuRace.PvpState): RATE is the ranking count period
	public enum STATE { RESULT = (int)MenuRace.PvpState.RATE }
}

public static class TabController
{
	public const int page_monster = 2;
}
