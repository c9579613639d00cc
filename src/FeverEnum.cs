/*
 * Enumerations for the fever stage: capsule types, stage phases stepped by FeverGameState, and
 * pusher phases.
 */
using UnityEngine;

public class FeverEnum : MonoBehaviour {

	public enum CAPSULE_TYPE
	{
		BLUE  = 0,//注意:CreateCapsuleに要素数16で配列宣言してるので修正時注意
		RED = 1,
		RAINBOW = 2,
		KIRIN = 3,
		GOLD1 = 4,
		GOLD2 = 5,
		GOLD3 = 6,
		TIMEADD1 = 7,
		TIMEADD2 = 8,
		TIMEADD3 = 9,
		UPGRADE1 = 10,
		UPGRADE2 = 11,
		UPGRADE3 = 12,
		EVOLUTION1 = 13,
		EVOLUTION2 = 14,
		EVOLUTION3 = 15,
		/// <summary>
		/// MAX comes out as 16, the number of capsule types.
		/// </summary>
		MAX
	}
	
	// フェーバー本体で使用するフェーズ
	public enum STAGE_PHASE{
		NONE = -1,
		INIT = 0,
		READY,
		PLAY,
		CLEAR,
		MAX
	}

	public enum PUSHER_PHASE{
		NONE        = -1,
		INIT        =  0,
		PLAY        =  1,
		STOP        =  2,
		RESULT      =  3,

	}
	
}
