/*
 * Binds one friend-list row and fills it with data. awake finds the row's child widgets by name. A
 * list page then fills the row through setCard, setRank, setTime and setLabel, and stores the
 * friend's user id in no and the monster id in monseterId. setLabel writes localized captions onto
 * whichever of the row's buttons were found.
 */
using UnityEngine;

public class CellFriend_btn : BaseCell
{
	[HideInInspector]
	public UITexture card;
	[HideInInspector]
	public UIButtonMessage approvalBtn;
	[HideInInspector]
	public UIButtonMessage refusalBtn;
	[HideInInspector]
	public UIButtonMessage kaijoBtn;
	[HideInInspector]
	public UILabel        nameLabel;
	[HideInInspector]
	public NumberFont	  rank;
	[HideInInspector]
	public NumberFont	  time;
	/// <summary>
	/// Monster id shown on the card; cardTap in the approval page reads it back to fill the monster
	/// dialog.
	/// </summary>
	[HideInInspector]
	public int            monseterId;

    /// <summary>
    /// Unit sprite beside the time number; setTime swaps its spriteName.
    /// </summary>
    UISprite sprTime;
    /// <summary>
    /// Card scale captured in awake so setCard can restore it after the texture is set.
    /// </summary>
    Vector3 _scale;

	/// <summary>
	/// User id of the friend in this row; -1 until a list page assigns it.
	/// </summary>
	[HideInInspector]
	public int            no = -1;

    public override void awake()
	{
		// Children are matched by exact name, and any name that is absent leaves its field null.
		foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
		{
			switch (child.name)
			{
				case "card01":
					card = child.gameObject.GetComponent<UITexture>();
					break;
				case "btn_approval":
					approvalBtn = child.gameObject.GetComponent<UIButtonMessage>();
					break;
				case "btn_refusal":
					refusalBtn = child.gameObject.GetComponent<UIButtonMessage>();
					break;
				case "btn_kaijo":
					kaijoBtn = child.gameObject.GetComponent<UIButtonMessage>();
					break;
				case "telop_nickname":
					nameLabel = child.gameObject.GetComponent<UILabel>();
					break;
				case "num_rank":
					rank = child.gameObject.GetComponent<NumberFont>();
					break;
				case "num_time":
					time = child.gameObject.GetComponent<NumberFont>();
					break;
				case "_num_am1":
					sprTime = child.gameObject.GetComponent<UISprite>();
					break;
			}
		}
        // Needs a child named card01, otherwise card is null here.
        _scale = card.transform.localScale;
    }

	public void setLabel()
	{
		InitText_CellFriend_btn();
	}

	public void setCard(int id)
	{
        Utility.setCardTexture(card,id);
        // Reapplies the scale recorded in awake, so the card keeps that size after its texture is
        // replaced.
        card.transform.localScale = _scale;
    }

	public void setRank(int rank)
	{
		this.rank.SetValue(rank);
	}

	public void setTime(int unixTime)
	{
		// Seconds elapsed since unixTime, measured against the current Unix time minus the user's
		// diffTime.
		int dispTime = (int)(RaldanoDate.getUnixTime() - Share.get().param.user.diffTime) - unixTime;
		int dispMin = dispTime / 60;
		int dispHour = dispMin / 60;
		int dispDay = dispHour / 24;
		int dispWeek = dispDay / 7;
		int dispMonth = dispDay / 30;
		int dispYear = dispDay / 365;
		int dispNum;
		int dispType;

		// The largest non-zero unit wins, with months counted as 30 days and years as 365. For
		// example, 200000 seconds gives 3333 minutes, 55 hours, 2 days and 0 weeks, so dispNum is
		// 2 and dispType is 4.
		if (0 < dispYear) {
			dispNum = dispYear;
			dispType = 7;
		}
		else if (0 < dispMonth) {
			dispNum = dispMonth;
			dispType = 6;
		}
		else if (0 < dispWeek) {
			dispNum = dispWeek;
			dispType = 5;
		}
		else if (0 < dispDay) {
			dispNum = dispDay;
			dispType = 4;
		}
		else if (0 < dispHour) {
			dispNum = dispHour;
			dispType = 3;
		}
		else if (0 < dispMin) {
			dispNum = dispMin;
			dispType = 2;
		}
		else {
			dispNum = dispTime;
			dispType = 1;
		}
		time.SetValue(dispNum);
		// dispType runs from 1 for seconds to 7 for years and selects the matching unit sprite,
		// e.g. FRIEND_num_am4 for days.
		sprTime.spriteName = "FRIEND_num_am" + dispType.ToString();
	}

	void InitText_CellFriend_btn()
	{
		// Each caption is written only if its object exists, since awake may have left any button
		// field null.
		if (gameObject.transform.FindChild ("btn_friend") != null) {
			gameObject.transform.FindChild ("btn_friend").FindChild ("Latest_play_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("FRIEND_btn_base_list");
		}
		
		if (approvalBtn != null) {
			approvalBtn.transform.FindChild ("btn_approval_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("FRIEND_btn_Approval");
		}
		if (refusalBtn != null) {
			refusalBtn.transform.FindChild ("btn_refusal_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("FRIEND_btn_Refusal");
		}

		if( kaijoBtn != null )
		{
			kaijoBtn.transform.FindChild( "btn_kaijo_Label" ).GetComponent<UILabel>().text= Share.get().dataTableManager.GetString( "FRIEND_btn_kaijo" );
		}
	}
}
