/*
 * Serializable record of area values; the constructor sets every int field to zero and both
 * strings to string.Empty, so no field is null before a loader fills it.
 */
using UnityEngine;

[System.Serializable]
public class AREA_DATA {
	public int MapID;
	public int AreaID;
	public int RaceGroupID;
	public string RaceGroupIcon;
	public string AreaName;
	public int ConditonType;
	public int Conditon1;
	public int Conditon2;
	public int Conditon3;
	public int AreaType;
	public int WeekType;
	public AREA_DATA()
	{
		MapID = 0;
		AreaID = 0;
		RaceGroupID = 0;
		RaceGroupIcon = string.Empty;
		AreaName = string.Empty;
		ConditonType = 0;
		Conditon1 = 0;
		Conditon2 = 0;
		Conditon3 = 0;
		AreaType = 0;
		WeekType = 0;
	}
}
