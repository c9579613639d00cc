/*
 * Serializable text row of a table ID, a text ID string and a description.
 */
using UnityEngine;

[System.Serializable]
public class TEXT_DATA {
	public int tableID;
	public string textID;
	public string desc;
	public TEXT_DATA()
	{
		tableID = 0;
		textID = string.Empty;
		desc = string.Empty;
	}
}
