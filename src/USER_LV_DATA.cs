/*
 * Serializable row of per-level user values: level, next EXP, deck cost, race points, a friend
 * value, and two rewards each given by type, ID and quantity. All fields start at zero.
 */
using UnityEngine;

[System.Serializable]
public class USER_LV_DATA {
	public int UserLv;
	public int NextEXP;
	public int DeckCost;
	public int RacePoint;
	public int Friend;
	public int RewardType1;
	public int RewardID1;
	public int RewardQty1;
	public int RewardType2;
	public int RewardID2;
	public int RewardQty2;
	public USER_LV_DATA()
	{
		UserLv = 0;
		NextEXP = 0;
		DeckCost = 0;
		RacePoint = 0;
		Friend = 0;
		RewardType1 = 0;
		RewardID1 = 0;
		RewardQty1 = 0;
		RewardType2 = 0;
		RewardID2 = 0;
		RewardQty2 = 0;
	}
}
