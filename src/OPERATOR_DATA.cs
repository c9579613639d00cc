/*
 * Serializable operator record of an ID and a name, zero and empty by default.
 */
using UnityEngine;

[System.Serializable]
public class OPERATOR_DATA {
	public int OperatorID;
	public string OperatorName;
	public OPERATOR_DATA()
	{
		OperatorID = 0;
		OperatorName = string.Empty;
	}
}
