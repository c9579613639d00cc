/*
 * Drives one row of the race ranking list. awake caches the row's child widgets by their exact
 * names, and the public setters then fill and show them for one entry. SetUserName also shows the
 * two constant point captions again and gives them localized text through InitConstText.
 * SetAddLoad switches the row between a normal entry and a bare arrow row. The setters use the
 * cached fields without null checks, so awake must have run on a row whose children carry the
 * expected names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CellRace_rank_ranking : BaseCell
{
	//--------------------------------------------------------
	//variable
	//--------------------------------------------------------
	private static Dictionary<string, int> rk = new Dictionary<string, int>
	{
		{"Ranking_Num",  0},
		{"Label_Const_Load", 1},
		{"Label_UserName", 2},
		{"Label_Value_DayPoint", 3},
		{"Label_Value_WeekPoint", 4},
		{"Texture_Leader_Monster", 5},
		{"Sprite_arrow", 6},
		{"Sprite_arrow1", 7},
		{"Sprite_Window", 8},
	};
	/// <summary>
	/// These widget fields stay null unless awake finds a child with the matching name, and every
	/// setter dereferences them directly.
	/// </summary>
	private UILabel _userName;

	private UILabel _dayPoint;
	private UILabel _weekPoint;
	private UILabel _addLoad;

	private GameObject _rankingNumber;
	/// <summary>
	/// Slots 0 to 2 hold the medal sprites for ranks 1 to 3, and slot 3 holds the generic number
	/// holder. SetRanking and SetAddLoad rely on exactly four entries.
	/// </summary>
	private GameObject[] _rankingNumber_child = new GameObject[4];

	private GameObject _window;
	private UITexture _monsterTexture;

	private UISprite _arrow0;
	private UISprite _arrow1;
	
	private int _cellIndex;
	//--------------------------------------------------------
	//Basic Unity Functions
	//--------------------------------------------------------
	public override void awake()
	{
		// GetComponentsInChildren also returns this object's own Transform and, by default, only
		// active objects, so a widget that is inactive at this point is not cached.
		foreach (Transform tf in base.gameObject.GetComponentsInChildren<Transform>())
		{
			switch (tf.name)
			{
				case "Ranking_Num":
					_rankingNumber = tf.gameObject;
					// FindChild looks only at direct children of Ranking_Num, so the four number
					// objects must sit one level below it.
					_rankingNumber_child[0] = _rankingNumber.transform.FindChild("Sprite_Number_1").gameObject;
					_rankingNumber_child[1] = _rankingNumber.transform.FindChild("Sprite_Number_2").gameObject;
					_rankingNumber_child[2] = _rankingNumber.transform.FindChild("Sprite_Number_3").gameObject;
					_rankingNumber_child[3] = _rankingNumber.transform.FindChild("Number_Etc").gameObject;
					break;

				case "Label_Const_Load":
					_addLoad = tf.gameObject.GetComponent<UILabel>();
					break;
				case "Label_UserName":
					_userName = tf.gameObject.GetComponent<UILabel>();
					break;
				case "Label_Value_DayPoint":
					_dayPoint = tf.gameObject.GetComponent<UILabel>();
					break;
				case "Label_Value_WeekPoint":
					_weekPoint = tf.gameObject.GetComponent<UILabel>();
					break;
				case "Texture_Leader_Monster":
					_monsterTexture = tf.gameObject.GetComponent<UITexture>();
					break;
				case "Sprite_arrow":
					_arrow0 = tf.gameObject.GetComponent<UISprite>();
					break;
				case "Sprite_arrow1":
					_arrow1 = tf.gameObject.GetComponent<UISprite>();
					break;

				case "Sprite_Window":
					_window = tf.gameObject;
					break;
			}
		}
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	//--------------------------------------------------------
	//Private Functions
	//--------------------------------------------------------
	private void InitConstText()
	{
		// The captions are activated before their text is set so that captions hidden by
		// SetAddLoad(true) appear again.
		base.gameObject.transform.FindChild("Label_Const_DayPoint").gameObject.SetActive(true);
		base.gameObject.transform.FindChild("Label_Const_WeekPoint").gameObject.SetActive(true);

		base.gameObject.transform.FindChild("Label_Const_DayPoint").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RANK_RANKING_TODAY");
		base.gameObject.transform.FindChild("Label_Const_WeekPoint").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RANK_RANKING_TOTAL");
	}
	//--------------------------------------------------------
	//Public Functions
	//--------------------------------------------------------
	public void SetCellIndex(int setIndex){_cellIndex = setIndex;}
	public int GetCellIndex(){return _cellIndex;}
	public void SetUserName(string stageName)
	{
		if (!_userName.gameObject.activeSelf)
		{
			_userName.gameObject.SetActive(true);
		}
		// This runs on every name change, so it also undoes the caption hiding that
		// SetAddLoad(true) applied to those two labels.
		InitConstText();
		_userName.text = stageName;
	}
	public void SetDayPoint(string dayPoint)
	{
		if (!_dayPoint.gameObject.activeSelf)
		{
			_dayPoint.gameObject.SetActive(true);
		}
		// int.Parse throws on text that is not a whole number. "0" or "-5" shows "-", and "150"
		// shows "150".
		if (int.Parse(dayPoint) <= 0)
			_dayPoint.text = "-";
		else
			_dayPoint.text = dayPoint;
	}
	public void SetWeekPoint(string weekPoint)
	{
		if (!_weekPoint.gameObject.activeSelf)
		{
			_weekPoint.gameObject.SetActive(true);
		}
		if (int.Parse(weekPoint) <= 0)
			_weekPoint.text = "-";
		else
			_weekPoint.text = weekPoint;
	}
	public void SetRanking(int ranking)
	{
		// All four slots are cleared first so that exactly one shows after the switch, even when a
		// reused row had a different rank.
		for (int i = 0; i < _rankingNumber_child.Length; ++i)
		{
			_rankingNumber_child[i].SetActive(false);
		}

		switch (ranking)
		{
			case 1:
				_rankingNumber_child[0].SetActive(true);
				break;
			case 2:
				_rankingNumber_child[1].SetActive(true);
				break;
			case 3:
				_rankingNumber_child[2].SetActive(true);
				break;
			// Ranks above 3 and ranks of zero or below use the generic slot. Ranking 7 shows "7",
			// and ranking 0 or -1 shows "-".
			default:
				_rankingNumber_child[3].SetActive(true);
				_rankingNumber_child[3].transform.FindChild("Lable_Ranking_number").GetComponent<UILabel>().text = (ranking > 0) ? ranking.ToString() : "-";
				break;
		}
	}
	public void SetMonsterTexture(int monsterId)
	{
		if (!_monsterTexture.gameObject.activeSelf)
		{
			_monsterTexture.gameObject.SetActive(true);
		}
		// A non-positive id keeps the object active but disables the texture component, so the
		// previous texture stays assigned but is not drawn.
		if (monsterId <= 0)
		{
			_monsterTexture.enabled = false;
			return;
		}
		// The id is padded to at least three digits: id 7 gives CARD_a007 and id 1234 gives
		// CARD_a1234.
		var cardName = System.String.Format("CARD_a{0:D3}", monsterId);
		_monsterTexture.mainTexture = (Texture2D)Share.get().dataTableManager.texCard.Load(cardName);
		_monsterTexture.enabled = true;
		// MakePixelPerfect resizes the widget to the texture just loaded, so it has to follow the
		// assignment.
		_monsterTexture.MakePixelPerfect();
	}
	public void SetAddLoad(bool isActive)
	{
		// True turns the row into an arrow-only placeholder by hiding the medals, captions, name,
		// points, texture and window and showing both arrows.
		if (isActive)
		{
			for (int i = 0; i < _rankingNumber_child.Length; ++i)
			{
				_rankingNumber_child[i].SetActive(false);
			}

			base.gameObject.transform.FindChild("Label_Const_DayPoint").gameObject.SetActive(false);
			base.gameObject.transform.FindChild("Label_Const_WeekPoint").gameObject.SetActive(false);

			_userName.gameObject.SetActive(false);
			_dayPoint.gameObject.SetActive(false);
			_weekPoint.gameObject.SetActive(false);
			_monsterTexture.gameObject.SetActive(false);

			_window.SetActive(false);

			_arrow0.gameObject.SetActive(true);
			_arrow1.gameObject.SetActive(true);

			_addLoad.gameObject.SetActive(false);
		}
		else
		{
			// False restores the normal row and hides the arrows. The medal slots are not touched
			// here, so SetRanking has to follow to show one.
			base.gameObject.transform.FindChild("Label_Const_DayPoint").gameObject.SetActive(true);
			base.gameObject.transform.FindChild("Label_Const_WeekPoint").gameObject.SetActive(true);

			_userName.gameObject.SetActive(true);
			_dayPoint.gameObject.SetActive(true);
			_weekPoint.gameObject.SetActive(true);
			_monsterTexture.gameObject.SetActive(true);

			_window.SetActive(true);

			_arrow0.gameObject.SetActive(false);
			_arrow1.gameObject.SetActive(false);

			_addLoad.gameObject.SetActive(false);
		}
	}
}
