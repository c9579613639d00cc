/*
 * Serializable map record of an ID and a name, zero and empty by default.
 */
using UnityEngine;

[System.Serializable]
public class MAP_DATA {
	public int MapID;
	public string MapName;
	public MAP_DATA()
	{
		MapID = 0;
		MapName = string.Empty;
	}
}
