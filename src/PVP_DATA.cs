/*
 * Serializable PvP race record holding distance and point values, background and pusher IDs, a
 * race coefficient, and a lot array indexed by the CHACKER enum.
 */
using UnityEngine;

[System.Serializable]
public class PVP_DATA {
	public int RaceID;
	/// <summary>
	/// Names the slots of ChuckerLot; MAX equals 11, the slot count.
	/// </summary>
	public enum CHACKER
	{
		COIN_01,
		COIN_02,
		COIN_03,
		COIN_04,
		COIN_05,
		CUBE_01,
		CUBE_02,
		CUBE_03,
		CAPSULE,
		SKILL,
		FEVER,
		MAX,
	}
	public int Title;
	public int Distance;
	public int Milestone;
	public int Point;
	public int BGID1;
	public int BGID2;
	public int BGID3;
	public int PusherID;
	public float RaceCoefficient;
	public int[]     ChuckerLot; //calculate value

	public PVP_DATA()
	{
		RaceID = 0;
		Title = 0;
		Distance = 0;
		Milestone = 0;
		Point = 0;
		BGID1 = 0;
		BGID2 = 0;
		BGID3 = 0;
		PusherID = 0;
		RaceCoefficient = 0f;
		// Gives one int for each CHACKER entry before MAX, so index it with (int)CHACKER values 0
		// to 10.
		ChuckerLot = new int[(int)CHACKER.MAX];
	}
}
