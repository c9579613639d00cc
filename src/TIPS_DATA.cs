/*
 * Serializable tip record of an ID and a description, zero and empty by default.
 */
using UnityEngine;

[System.Serializable]
public class TIPS_DATA {

	public int tipsID;
	public string description;
	
	public TIPS_DATA()
	{
		tipsID = 0;
		description = string.Empty;
	}
}
