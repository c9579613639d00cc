/*
 * Serializable race record: map, group and race IDs, a name, an RP cost, an operator ID with three
 * operator skill IDs, skill pattern fields, distance and milestone, three star values, background
 * and pusher IDs, and condition fields.
 */
using UnityEngine;

[System.Serializable]
public class RACE_DATA {
	public int MapID;
	public int RaceGroupID;
	public int RaceID;
	public string RaceName;
	public int UseRP;
	public int OperatorID;
	public int OperaSkillID1;
	public int OperaSkillID2;
	public int OperaSkillID3;
	public int skillPattern;//skill pattern
	public int skillNum; //skill pattern num
	public int TotalDistance;
	public int MileStone;
	public int Star1;
	public int Star2;
	public int Star3;
	public int BGID1;
	public int BGID2;
	public int BGID3;
	public int PusherID;
	/// <summary>
	/// The constructor does not set these four fields, so they keep the int default of zero like
	/// the rest.
	/// </summary>
	public int ConditionType;
	public int Condition1;
	public int Condition2;
	public int Condition3;

	public RACE_DATA()
	{
		MapID = 0;
		RaceGroupID = 0;
		RaceID = 0;
		RaceName = string.Empty;
		UseRP = 0;
		OperatorID = 0;
		OperaSkillID1 = 0;
		OperaSkillID2 = 0;
		OperaSkillID3 = 0;
		skillPattern = 0;
		skillNum = 0;
		TotalDistance = 0;
		MileStone = 0;
		Star1 = 0;
		Star2 = 0;
		Star3 = 0;
		BGID1 = 0;
		BGID2 = 0;
		BGID3 = 0;
		PusherID = 0;
	}
}
