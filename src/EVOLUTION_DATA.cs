/*
 * Serializable record of a base monster ID and an evolved monster ID, a gold amount, five recipe
 * fields and three evolution fields, all starting at zero.
 */
using UnityEngine;

[System.Serializable]
public class EVOLUTION_DATA {
	public int BaseMonterID;
	public int EvolMonsterID;
	public int Gold;
	public int Recipe1;
	public int Recipe2;
	public int Recipe3;
	public int Recipe4;
	public int Recipe5;
	public int evolution_01;
	public int evolution_02;
	public int evolution_03;
	public EVOLUTION_DATA()
	{
		BaseMonterID = 0;
		EvolMonsterID = 0;
		Gold = 0;
		Recipe1 = 0;
		Recipe2 = 0;
		Recipe3 = 0;
		Recipe4 = 0;
		Recipe5 = 0;
		evolution_01 = 0;
		evolution_02 = 0;
		evolution_03 = 0;
	}
}
