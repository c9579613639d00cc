/*
 * Copies the five battle values of one monster into a flat object, taking them from either a
 * MONSTER_DATA row or a MonsterCard.
 */
using UnityEngine;


//--------------------------------------------------------
public class CARD_BATTLE_DATA
{
	public int MonsterID;			/// バトルキャラクターのＩＤ
	public int Speed;
	public int Life;
	public int Element;		/// 属性
	public int SkillID;
	public CARD_BATTLE_DATA(MONSTER_DATA arg)
	{
		MonsterID = arg.MonsterID;
		// From a MONSTER_DATA row, only the minimum speed and life are used, never SpeedMax or
		// LifeMax.
		Speed = arg.SpeedMin;
		Life = arg.LifeMin;
		Element = arg.Element;
		SkillID = arg.SkillID;
	}
	public CARD_BATTLE_DATA(MonsterCard arg)
	{
		MonsterID = arg.id;
		Speed = arg.speed;
		Life = arg.life;
		Element = arg.attr;
		SkillID = arg.skillId;
	}
}
//--------------------------------------------------------
