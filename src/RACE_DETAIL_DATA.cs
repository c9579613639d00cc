/*
 * Serializable per-race detail holding a race ID and type, gold and EXP awards, and five monster
 * IDs. It also holds four RaceAdjustment sets, each with a coefficient and two five-slot float
 * arrays, and a lot array with one int for each CHACKER entry.
 */
using UnityEngine;

[System.Serializable]
public class RACE_DETAIL_DATA {

	public class RaceAdjustment
	{
		public float    RaceCoefficient; //calculate value
		public float[]     ElementBonus; //calculate value
		public float[]     ChangeBonus; //calculate value
		
		public RaceAdjustment()
		{
			RaceCoefficient = 0f;
			ElementBonus = new float[5];
			ChangeBonus = new float[5];
		}
	}

	public int RaceID;
	public int RaceType;
	public int AcquisitionGold;
	public int AcquisitionEXP;
	public int[]  MonsterID;
	public RaceAdjustment[] RaceAdjust;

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
		TICKET,
		UPGRADE1,
		UPGRADE2,
		UPGRADE3,
		EVOLUTION1,
		EVOLUTION2,
		EVOLUTION3,
		MAX,
	}
	public int[]     ChuckerLot; //calculate value

	public RACE_DETAIL_DATA()
	{
		RaceID = 0;
		RaceType = 0;
		AcquisitionGold = 0;
		AcquisitionEXP = 0;
		MonsterID = new int[5];
		// Has 18 slots. The first eleven CHACKER names and values match PVP_DATA.CHACKER, and
		// TICKET through EVOLUTION3 take indexes 11 to 17.
		ChuckerLot = new int[(int)CHACKER.MAX];
		RaceAdjust = new RaceAdjustment[]{ new RaceAdjustment(),new RaceAdjustment(),new RaceAdjustment(),new RaceAdjustment()};
	}
}
