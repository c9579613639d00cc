/// <summary>
/// 共通定義.
/// </summary>
public class RaldanoCommon
{
	/// <summary>クリアボーナスの行.</summary>
	public enum BONUS_RESULT
	{
		CLEAR,
		COMBO,
		SKILL,
	}

	/// <summary>クリアボーナスの星.</summary>
	public enum BONUS_RESULT_S
	{
		NORMAL,
		GOOD,
		EXCELLENT,
	}

	/// <summary>報酬の種類 (Common.ITEM_TYPE_* と同じ).</summary>
	public enum BONUS_PRIZE
	{
		GOLD = 1,
		FRIEND = 2,
		CRYSTAL = 3,
		POINT = 4,
		TICKET = 5,
		MONSTER = 6,
	}
}
