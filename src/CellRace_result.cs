/*
 * Drives the race result cell. awake resolves each named child into the public fields, which are
 * hidden from the inspector and so are filled only here. It then hides the clear-bonus and rank-up
 * groups and the ten card-open effects, and records the first card's scale. clearStar shows the
 * bonus group with the big star for the earned count and schedules the star1 to star3 callbacks
 * with Invoke. Each callback lights one star through setStar and one clear mark through
 * setClearMark. The times, marks, stars, capsules, cards, boxes and effects arrays line up by
 * index with the numbered child names.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 원정결과 창 셀
/// </summary>
public class CellRace_result : BaseCell
{
	//--------------------------------------------------------
	//variable
	//--------------------------------------------------------
	private static Dictionary<string, int> rm = new Dictionary<string, int>
	{
		{"race_title", 0},
		{"num_time_now", 1},
		{"num_time_s1", 2},
		{"num_time_s2", 3},
		{"num_time_s3", 4},
		{"Clear_s1", 5},
		{"Clear_s2", 6},
		{"Clear_s3", 7},
		{"Star_s1", 8},
		{"Star_s2", 9},
		{"Star_s3", 10},
		{"Star1", 11},
		{"Star2", 12},
		{"Star3", 13},
		{"_cap0", 14},
		{"_cap1", 15},
		{"_cap2", 16},
		{"_cap3", 17},
		{"_cap4", 18},
		{"_cap5", 19},
		{"_cap6", 20},
		{"_cap7", 21},
		{"_cap8", 22},
		{"_cap9", 23},
		{"_card00", 24},
		{"_card01", 25},
		{"_card02", 26},
		{"_card03", 27},
		{"_card04", 28},
		{"_card05", 29},
		{"_card06", 30},
		{"_card07", 31},
		{"_card08", 32},
		{"_card09", 33},
		{"_box00", 34},
		{"_box01", 35},
		{"_box02", 36},
		{"_box03", 37},
		{"_box04", 38},
		{"_box05", 39},
		{"_box06", 40},
		{"_box07", 41},
		{"_box08", 42},
		{"_box09", 43},
		{"eff_card_open", 44},
		{"btn_open", 45},
		{"num_gold", 46},
		{"num_exp", 47},
		{"Clearbonus", 48},
		{"bigstar1", 49},
		{"bigstar2", 50},
		{"bigstar3", 51},
		{"Rankup", 52},
		{"num_ticket", 53},
		{"group_get_stone", 54},
	};
#region resource
	[HideInInspector]
	public UILabel raceNameLabel;

	/// <summary>
	/// time[0] to time[2] come from num_time_s1 to num_time_s3, while clearTime comes from
	/// num_time_now.
	/// </summary>
	[HideInInspector]
	public NumberFont[] time = new NumberFont[3];
	[HideInInspector]
	public NumberFont clearTime;
	[HideInInspector]
	public GameObject effOpenRoot;

	/// <summary>
	/// clearMark[i] comes from Clear_s(i+1). awake nulls these slots first, so a slot whose child
	/// is missing stays null and setClearMark skips it.
	/// </summary>
	[HideInInspector]
	public UISprite[] clearMark = new UISprite[3];
	[HideInInspector]
	public UISprite[] starMark = new UISprite[3];
	
	/// <summary>
	/// These are the three small stars, Star1 to Star3, which setStar switches between the lit and
	/// unlit sprite.
	/// </summary>
	[HideInInspector]
	public UISprite[] star = new UISprite[3];
	/// <summary>
	/// Index i matches the child's number: capsule[3] is _cap3, card[3] is _card03 and box[3] is
	/// _box03.
	/// </summary>
	[HideInInspector]
	public UISprite[] capsule = new UISprite[10];
	[HideInInspector]
	public UITexture[] card = new UITexture[10];
	[HideInInspector]
	public BoxCollider[] box = new BoxCollider[10];
	[HideInInspector]
	public NumberFont gold;
	[HideInInspector]
	public NumberFont exp;

	/// <summary>
	/// These are filled from eff_card_open/_00 to _09 at the end of awake, not by the name switch.
	/// </summary>
	[HideInInspector]
	public GameObject[] effOpen = new GameObject[10];
	[HideInInspector]
	public GameObject openBtn;

#endregion

	/// <summary>
	/// This holds the local scale of card[0] as it was during awake.
	/// </summary>
	[HideInInspector]
	public Vector3 scale;
	[HideInInspector]
	public GameObject clearbonus;
	/// <summary>
	/// bigStar[i] is bigstar(i+1), and clearStar shows exactly one of them for a star count of 1 to
	/// 3.
	/// </summary>
	[HideInInspector]
	public GameObject[] bigStar = new GameObject[3];

#region Rankup
	[HideInInspector]
	public GameObject rankup;
	/// <summary>
	/// The ticket counter and the six stone counters belong to the rank-up display. The stone
	/// counters must be direct children of group_get_stone.
	/// </summary>
	[HideInInspector]
	public NumberFont _pvpTicket;	
	[HideInInspector]
	public NumberFont _upgradeStone1;
	[HideInInspector]
	public NumberFont _upgradeStone2;
	[HideInInspector]
	public NumberFont _upgradeStone3;
	[HideInInspector]
	public NumberFont _evolutionStone1;
	[HideInInspector]
	public NumberFont _evolutionStone2;
	[HideInInspector]
	public NumberFont _evolutionStone3;
#endregion
	
	//--------------------------------------------------------
	//Basic Unity Functions
	//--------------------------------------------------------
	public override void awake()
	{
		// Nulling first means that, once the switch has run, a null slot shows that its child was
		// not found, whatever the array held before.
		for (int i = 0; i < clearMark.Length; i++)
		{
			clearMark[i] = null;
		}
		for (int i = 0; i < bigStar.Length; i++)
		{
			bigStar[i] = null;
		}
		
		// Only objects that GetComponentsInChildren returns at this point are cached, and by
		// default that means active ones.
		foreach (Transform tf in base.gameObject.GetComponentsInChildren<Transform>())
		{
			switch (tf.name)
			{
				case "race_title":
					raceNameLabel = tf.gameObject.GetComponent<UILabel>();
					break;
				case "num_time_now":
					clearTime = tf.gameObject.GetComponent<NumberFont>();
					break;
				case "num_time_s1":
					time[0] = tf.gameObject.GetComponent<NumberFont>();
					break;
				case "num_time_s2":
					time[1] = tf.gameObject.GetComponent<NumberFont>();
					break;
				case "num_time_s3":
					time[2] = tf.gameObject.GetComponent<NumberFont>();
					break;
				
				case "Clear_s1":
					clearMark[0] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "Clear_s2":
					clearMark[1] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "Clear_s3":
					clearMark[2] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "Star_s1":
					starMark[0] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "Star_s2":
					starMark[1] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "Star_s3":
					starMark[2] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "Star1":
					star[0] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "Star2":
					star[1] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "Star3":
					star[2] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_cap0":
					capsule[0] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_cap1":
					capsule[1] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_cap2":
					capsule[2] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_cap3":
					capsule[3] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_cap4":
					capsule[4] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_cap5":
					capsule[5] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_cap6":
					capsule[6] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_cap7":
					capsule[7] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_cap8":
					capsule[8] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_cap9":
					capsule[9] = tf.gameObject.GetComponent<UISprite>();
					break;

				case "_card00":
					card[0] = tf.gameObject.GetComponent<UITexture>();
					break;

				case "_card01":
					card[1] = tf.gameObject.GetComponent<UITexture>();
					break;

				case "_card02":
					card[2] = tf.gameObject.GetComponent<UITexture>();
					break;

				case "_card03":
					card[3] = tf.gameObject.GetComponent<UITexture>();
					break;

				case "_card04":
					card[4] = tf.gameObject.GetComponent<UITexture>();
					break;

				case "_card05":
					card[5] = tf.gameObject.GetComponent<UITexture>();
					break;

				case "_card06":
					card[6] = tf.gameObject.GetComponent<UITexture>();
					break;

				case "_card07":
					card[7] = tf.gameObject.GetComponent<UITexture>();
					break;

				case "_card08":
					card[8] = tf.gameObject.GetComponent<UITexture>();
					break;

				case "_card09":
					card[9] = tf.gameObject.GetComponent<UITexture>();
					break;

				case "_box00":
					box[0] = tf.gameObject.GetComponent<BoxCollider>();
					break;

				case "_box01":
					box[1] = tf.gameObject.GetComponent<BoxCollider>();
					break;

				case "_box02":
					box[2] = tf.gameObject.GetComponent<BoxCollider>();
					break;

				case "_box03":
					box[3] = tf.gameObject.GetComponent<BoxCollider>();
					break;

				case "_box04":
					box[4] = tf.gameObject.GetComponent<BoxCollider>();
					break;

				case "_box05":
					box[5] = tf.gameObject.GetComponent<BoxCollider>();
					break;

				case "_box06":
					box[6] = tf.gameObject.GetComponent<BoxCollider>();
					break;

				case "_box07":
					box[7] = tf.gameObject.GetComponent<BoxCollider>();
					break;

				case "_box08":
					box[8] = tf.gameObject.GetComponent<BoxCollider>();
					break;

				case "_box09":
					box[9] = tf.gameObject.GetComponent<BoxCollider>();
					break;

				case "eff_card_open":
					effOpenRoot = tf.gameObject;
					break;
				case "btn_open":
					openBtn = tf.gameObject;
					break;
				
				case "num_gold":
					gold = tf.gameObject.GetComponent<NumberFont>();
					break;
				case "num_exp":
					exp = tf.gameObject.GetComponent<NumberFont>();
					break;
				case "Clearbonus":
					clearbonus = tf.gameObject;
					break;
				case "bigstar1":
					bigStar[0] = tf.gameObject;
					break;
				case "bigstar2":
					bigStar[1] = tf.gameObject;
					break;
				case "bigstar3":
					bigStar[2] = tf.gameObject;
					break;
				case "Rankup":
					rankup = tf.gameObject;
					break;
				case "num_ticket":
					_pvpTicket = tf.gameObject.GetComponent<NumberFont>();
					break;
				case "group_get_stone":
					// FindChild searches direct children only, and each result is dereferenced at
					// once, so all six counters must exist under group_get_stone.
					_upgradeStone1 = tf.FindChild("num_upgradestone01").gameObject.GetComponent<NumberFont>();
					_upgradeStone2 = tf.FindChild("num_upgradestone02").gameObject.GetComponent<NumberFont>();
					_upgradeStone3 = tf.FindChild("num_upgradestone03").gameObject.GetComponent<NumberFont>();
					_evolutionStone1 = tf.FindChild("num_evolutionstone01").gameObject.GetComponent<NumberFont>();
					_evolutionStone2 = tf.FindChild("num_evolutionstone02").gameObject.GetComponent<NumberFont>();
					_evolutionStone3 = tf.FindChild("num_evolutionstone03").gameObject.GetComponent<NumberFont>();
					break;
			}
		}
		// Both groups start hidden, and clearStar later reveals clearbonus.
		if(clearbonus != null)
		{
			RaldanoNGUIUtility.setActive(clearbonus, false);
		}
		if(rankup != null)
		{
			RaldanoNGUIUtility.setActive(rankup, false);
		}
		
		for (int i = 0; i < effOpen.Length; ++i)
		{
			// The effect is found by a path relative to this object; for example, i = 3 gives
			// eff_card_open/_03. Find returns null for a missing path, so each of _00 to _09 must
			// exist.
			effOpen[i] = transform.Find("eff_card_open/_" + string.Format("{0:D2}", i)).gameObject;                        
			RaldanoNGUIUtility.setActive(effOpen[i], false);
		}
		
		// 카드 버튼을 누르면 현재 배율이 x0.8로 반영이 되버린다. 그것을 막기 위한 꼼수.
		scale = card[0].transform.localScale;
	}

	/// <summary>
	///클리어 갯수표시
	/// </summary>
	/// <param name="idx">Index.</param>
	/// <param name="mark">Mark.</param>
	public void setClearMark(int idx, bool mark)
	{
		// An idx outside 0 to 2 throws on the array access before the null check is reached.
		if (clearMark[idx] != null)
		{
			RaldanoNGUIUtility.setActive(clearMark[idx].gameObject, mark);
		}
	}

	public void setStar(int idx, bool clear)
	{
		if (star[idx] != null)
		{
			// This changes only the sprite. The star is neither hidden nor shown here.
			star[idx].spriteName = clear ? "RACE_star_on" : "RACE_star";
		}
	}

	/// <summary>
	/// Inside this method the int parameter star hides the star sprite array field.
	/// </summary>
	public void clearStar(int star)
	{
		// Without a Clearbonus child nothing happens here, and no star lights are scheduled
		// either.
		if(clearbonus != null)
		{
			RaldanoNGUIUtility.setActive(clearbonus, true);
			
			// Example: star = 2 shows bigStar[1] alone, then lights star and clear mark 0 at 3.6 s
			// and star and clear mark 1 at 3.75 s. Values other than 1 to 3 show the bonus group
			// but change no big star and schedule nothing.
			switch(star)
			{
			case 1:
				RaldanoNGUIUtility.setActive(bigStar[0], true);
				RaldanoNGUIUtility.setActive(bigStar[1], false);
				RaldanoNGUIUtility.setActive(bigStar[2], false);
				
				// Invoke calls methods by name, so renaming star1, star2 or star3 breaks these
				// calls without a compile error.
				Invoke ("star1", 3.6f);
				break;
			case 2:
				RaldanoNGUIUtility.setActive(bigStar[0], false);
				RaldanoNGUIUtility.setActive(bigStar[1], true);
				RaldanoNGUIUtility.setActive(bigStar[2], false);
				
				Invoke ("star1", 3.6f);
				Invoke ("star2", 3.75f);
				break;
			case 3:
				RaldanoNGUIUtility.setActive(bigStar[0], false);
				RaldanoNGUIUtility.setActive(bigStar[1], false);
				RaldanoNGUIUtility.setActive(bigStar[2], true);
				
				Invoke ("star1", 3.6f);
				Invoke ("star2", 3.75f);
				Invoke ("star3", 3.92f);
				break;
			}
		}
	}

	/// <summary>
	/// Each callback lights star sprite i and clear mark i together, for the same index.
	/// </summary>
	private void star1(){
		setStar(0, true );
		setClearMark(0, true);
	}
	private void star2(){
		setStar(1, true );
		setClearMark(1, true);
	}
	private void star3(){
		setStar(2, true );
		setClearMark(2, true);
	}
}
