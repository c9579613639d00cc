/*
 * Serializable mission record of an ID, a name, detail text and two acquisition fields; the ints
 * start at zero and the strings empty.
 */
using UnityEngine;

[System.Serializable]
public class MISSION_DATA {
	public int MissionID;
	public string MissionName;
	public string MissionDitail;
	public int AcquisitionType;
	public int AcquisitonNum;

	public MISSION_DATA()
	{
		MissionID = 0;
		MissionName = string.Empty;
		MissionDitail = string.Empty;
		AcquisitionType = 0;
		AcquisitonNum = 0;
	}
}
