/*
 * Drives one reward row of the race ranking screen. awake caches the claim button, cleared flag,
 * title label and five item boxes by child name, then hides every box's icon and count.
 * SetRewardBox_Item fills the boxes left to right through the _posIndex cursor. The
 * SetRewardButton methods decide from points or rank whether the row shows a disabled button, a
 * claimable button or the cleared flag, and they share SetRewardButton_IsClear as their final
 * step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CellRace_rank_reward : BaseCell
{
	//--------------------------------------------------------
	//variable
	//--------------------------------------------------------
	private static Dictionary<string, int> rl = new Dictionary<string, int>
	{
		{"Button_Reward", 0},
		{"Label_RewardName", 1},
		{"Sprite_Cleared", 2},
		{"Reward_Box0", 3},
		{"Reward_Box1", 4},
		{"Reward_Box2", 5},
		{"Reward_Box3", 6},
		{"Reward_Box4", 7},
	};
	private GameObject _rewardButton; 
	private GameObject _clearedFlag;
	/// <summary>
	/// Index n holds Reward_Box n. SetRewardBox_IsActive indexes this array without a range check,
	/// so only 0 to 4 are valid.
	/// </summary>
	private GameObject[] _rewardBox = new GameObject[5]; 
	private UILabel _rewardName;
	
	/// <summary>
	/// NONE is 0 and the other values follow as 1 to 9. SetRewardBox_Item maps each of them to a
	/// sprite name.
	/// </summary>
	public enum ICON_TYPE
	{
		NONE = 0,
		PVP_TICKET,
		FRIENDLY_POINT,
		COIN,
		FEVER,
		CRYSTAL,
		GRADE1_MONSTER_CNT,
		GRADE2_MONSTER_CNT,
		GRADE3_MONSTER_CNT,
		GRADE4_MONSTER_CNT
	};	
	/// <summary>
	/// This is the next free item box. Only awake resets it, so once five items are placed, further
	/// calls are ignored.
	/// </summary>
	private int _posIndex = 0;		
	private int _cellIndex = 0;
	//--------------------------------------------------------
	//Basic Unity Functions
	//--------------------------------------------------------
	public override void awake()
	{
		foreach (Transform tf in base.gameObject.GetComponentsInChildren<Transform>())
		{
			switch (tf.name)
			{
				case "Button_Reward":
					_rewardButton = tf.gameObject;
					break;
				case "Label_RewardName":
					_rewardName = tf.GetComponent<UILabel>();
					break;
				case "Sprite_Cleared":
					_clearedFlag = tf.gameObject;
					break;
				case "Reward_Box0":
					_rewardBox[0] = tf.gameObject;
					break;				
				case "Reward_Box1":
					_rewardBox[1] = tf.gameObject;
					break;
				case "Reward_Box2":
					_rewardBox[2] = tf.gameObject;
					break;
				case "Reward_Box3":
					_rewardBox[3] = tf.gameObject;
					break;
				case "Reward_Box4":
					_rewardBox[4] = tf.gameObject;
					break;	
			}
		}
		for(int i = 0; i < _rewardBox.Length; i++)
		{
			SetRewardBox_IsActive(i, false);
		}
		_cellIndex = 0;
		_posIndex = 0;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	//--------------------------------------------------------
	//Public Functions
	//--------------------------------------------------------
	public void SetCellIndex(int setIndex){_cellIndex = setIndex;}
	public int GetCellIndex(){return _cellIndex;}
	public void SetRewardBox_Title(string titleText)
	{
		_rewardName.text = titleText;
	}
	public void SetRewardBox_Item(ICON_TYPE iconType, int count)
	{
		String spriteName = String.Empty;
		// A count below 1 uses no box, and an item that arrives when the cursor is past 4 is
		// dropped.
		if(count < 1 || _posIndex > 4)
			return;
		switch (iconType)
		{
			// NONE and unlisted values leave the sprite name empty but still fill a box with the
			// count.
			case ICON_TYPE.NONE:					break;
			case ICON_TYPE.PVP_TICKET:				spriteName = "HOME_icon_vs";	break;					
			case ICON_TYPE.FRIENDLY_POINT:			spriteName = "LoginFP";			break;
			case ICON_TYPE.FEVER:					spriteName = "fever_key_icon";	break;
			case ICON_TYPE.CRYSTAL:					spriteName = "HOME_icon_crystal"; break;
			case ICON_TYPE.COIN:					spriteName = "HOME_icon_gold"; break;
			// Grades 1 to 4 map to RESULT_cap1, RESULT_cap0, RESULT_cap2 and RESULT_cap3, in that
			// order.
			case ICON_TYPE.GRADE1_MONSTER_CNT: 		spriteName = "RESULT_cap1"; break;
			case ICON_TYPE.GRADE2_MONSTER_CNT: 		spriteName = "RESULT_cap0"; break;
			case ICON_TYPE.GRADE3_MONSTER_CNT: 		spriteName = "RESULT_cap2"; break;
			case ICON_TYPE.GRADE4_MONSTER_CNT: 		spriteName = "RESULT_cap3"; break;
			default:						break;
		}	
		SetRewardBox_IsActive(_posIndex, true);
		_rewardBox[_posIndex].transform.FindChild("Sprite_ItemIcon").GetComponent<UISprite>().spriteName = spriteName;
		_rewardBox[_posIndex].transform.FindChild("Label_ItemCount").GetComponent<UILabel>().text = count.ToString();

		// Example: items with counts 3, 0 and 5 fill box 0 and box 1. The zero count is skipped,
		// and the cursor ends at 2.
		_posIndex++;
	}
	public void SetRewardBox_IsActive(int index, bool isActive)
	{
		_rewardBox[index].transform.FindChild("Sprite_ItemIcon").gameObject.SetActive(isActive);
		_rewardBox[index].transform.FindChild("Label_ItemCount").gameObject.SetActive(isActive);
	}
	public void SetRewardButton_ConditionPoint(int conditionPoint, int currentPoint, bool isGet)
	{
		GameObject _buttonSpirte = _rewardButton.transform.FindChild("Button_Reward_BG").gameObject;

		// Meeting the threshold hands the row over to SetRewardButton_IsClear. Below it, for
		// example a condition of 100 with 80 points, the button shows the not-met text with its
		// collider off, so it cannot be pressed.
		if(conditionPoint <= currentPoint)
		{
			SetRewardButton_IsClear(isGet);
		}
		else
		{
			_buttonSpirte.GetComponent<UISprite>().spriteName = "MISSION_btn_clear01";
			_rewardButton.SetActive(true);
			_rewardButton.transform.FindChild("Label_Reward").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RANK_REWARD_NOT_CONDITION");
			_rewardButton.GetComponent<BoxCollider>().enabled = false;		
			_clearedFlag.SetActive(false);
		}
	}
	public void SetRewardButton_ConditionRanking(int rankFrom, int rankTo, int myRank, bool isGet, int pvpState)
	{
		// Outside the RESULT state of LeaguePvpState, the row shows neither the button nor the
		// flag, whatever the rank.
		if(pvpState != (int)LeaguePvpState.STATE.RESULT)
		{
			_rewardButton.SetActive(false);
			_clearedFlag.SetActive(false);
			return;
		}

		// The range includes both ends: with rankFrom 4 and rankTo 10, ranks 4 to 10 qualify and
		// rank 11 hides the button.
		if(rankFrom <= myRank && rankTo >= myRank)
		{
			SetRewardButton_IsClear(isGet);
		}
		else
		{
			_rewardButton.SetActive(false);
			_clearedFlag.SetActive(false);
		}
	}
	public void SetRewardButton_IsClear(bool isGet)
	{
		GameObject _buttonSpirte = _rewardButton.transform.FindChild("Button_Reward_BG").gameObject;

		// When isGet is true the button is hidden and the cleared flag shown. Otherwise the button
		// comes back enabled with the claim text and MISSION_btn_clear00, which undoes the
		// disabled look that SetRewardButton_ConditionPoint sets.
		if(isGet)
		{
			_rewardButton.SetActive(false);
			_clearedFlag.SetActive(true);
		}
		else
		{
			_rewardButton.SetActive(true);
			_clearedFlag.SetActive(false);

			_buttonSpirte.GetComponent<UISprite>().spriteName = "MISSION_btn_clear00";
			_rewardButton.GetComponent<BoxCollider>().enabled = true;	
			_rewardButton.transform.FindChild("Label_Reward").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RANK_REWARD_GET");		
		}
	}
	public void ButtonGetReward()
	{

	}
}
