/*
 * Serializable pattern holding an ID and two three-slot int arrays, zeroed on creation.
 */
using UnityEngine;

[System.Serializable]
public class SKILL_PATTERN_DATA {

	public int skillPtnID;
	
	public int[] firstSkill;
	public int[] secondSkill;
	
	public SKILL_PATTERN_DATA()
	{
		skillPtnID = 0;
		firstSkill = new int[3];
		secondSkill = new int[3];
	}
}
