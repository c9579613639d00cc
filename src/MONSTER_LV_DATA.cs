/*
 * Serializable row of an EXP type, a level and a total EXP, all starting at zero.
 */
using UnityEngine;

[System.Serializable]
public class MONSTER_LV_DATA {
	public int EXPType;
	public int MonsterLv;
	public int TotalEXP;

	public MONSTER_LV_DATA()
	{
		EXPType = 0;
		MonsterLv = 0;
		TotalEXP = 0;
	}
}
