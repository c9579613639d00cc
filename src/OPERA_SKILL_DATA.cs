/*
 * Serializable record for one operator skill: an ID, a name and a description, power, category and
 * timing fields, and a function ID with two int parameters. Every field starts at zero or empty.
 */
using UnityEngine;

[System.Serializable]
public class OPERA_SKILL_DATA {
	public int OperaSkillID;
	public string Name;
	public int AcuatePower;
	public int Category;
	public int AcuateType;
	public int DelayTime;
	public int AcuateTimeType;
	public int AcuateTime;
	public string Description;
	public int FuncID;
	public int Param1;
	public int Param2;
	public OPERA_SKILL_DATA()
	{
		OperaSkillID = 0;
		Name = string.Empty;
		AcuatePower = 0;
		Category = 0;
		AcuateType = 0;
		DelayTime = 0;
		AcuateTimeType = 0;
		AcuateTime = 0;
		Description = string.Empty;
		FuncID = 0;
		Param1 = 0;
		Param2 = 0;
	}
}
