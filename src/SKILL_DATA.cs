/*
 * Serializable skill record with names and button text, a calculation code, a time value and its
 * type, two arguments, a texture ID and a coin value, all starting at zero or empty.
 */
using UnityEngine;

[System.Serializable]
public class SKILL_DATA {
	public int SkillID;
	public string Name;
	public string Comment;
	public int Calc;
	public int time_type; // 0:distance 1:time
	public int time; 
	public int argument0;///lot% or param1
	public int argument1;//range or param2
	public int TextureID;
	public string btnText;
	public int coin;
	public SKILL_DATA()
	{
		SkillID = 0;
		Name = string.Empty;
		Comment = string.Empty;
		Calc = 0;
		time_type = 0;
		time = 0;
		argument0 = 0;
		argument1 = 0;
		TextureID = 0;
		coin = 0;
		btnText = string.Empty;
	}
}
