// GameDefine.cs
// Main game element/judge enums, column indexes of the serif test tools, and the
// namespaces that only using lines name.

namespace GameEnum
{
	/// <summary>
	/// MONSTER_DATA.Element, 1 to 5 (CardGameState.CardGameBattle).
	/// </summary>
	public enum ELEMENT { NONE = 1, FIRE, ARROW, WATER, LIGHT }

	/// <summary>
	/// CardGameResult codes, the same as CardRule.CARD_*.
	/// </summary>
	public enum RACE_JUDGE
	{
		CARD_LOSE = CardRule.CARD_LOSE,
		CARD_DRAW = CardRule.CARD_DRAW,
		CARD_WIN = CardRule.CARD_WIN,
		CARD_BIG_WIN = CardRule.CARD_BIG_WIN,
		CARD_BIG_LOSE = CardRule.CARD_BIG_LOSE,
	}
}

// Column indexes of the CSV tables read by SerifTest / MainGameSerifTest (as DataTableManager reads them).
public enum SERIF_DATA_INDEX { ID = 0, RACE, MES_TYPE }
public enum MES_TYPE { IS_DETAIL_MSG = SERIF_DATA.TYPE_PROF }
public enum SKILL_CSV { Id = 0, Name, Comment, Calc, time_type, time, argument0, argument1, TextureID, coin }
public enum OPERA_SKILL_CSV { Id = 0, Name, AcuatePower, Category, AcuateType, DelayTime, AcuateTimeType, AcuateTime, Description, FuncID, Param1, Param2 }
public enum SKILL_SERIF_CSV { raceID = 0, opeSkillID, serif }
// OPERA_SKILL_DATA.AcuateTimeType: 0 at once, 1 time, 2 coin count (OperaSkills)
public enum OPERA_WAIT_TYPE { IMMDIATE = 0, TIME = 1, CONDITION = 2 }

namespace GrandObjects { internal class Placeholder {} }
namespace GrandNetwork { internal class Placeholder {} }
namespace CO { internal class Placeholder {} }
