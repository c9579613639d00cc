/*
 * Serializable text line tied to a race ID and an operator skill ID, empty by default.
 */
using UnityEngine;

[System.Serializable]
public class SKILL_SERIF_DATA {

	public int raceID;
	
	public int opeSkillID;

	public string serif;
	
	public SKILL_SERIF_DATA()
	{
		raceID = 0;
		opeSkillID = 0;
		serif = string.Empty;
	}
}
