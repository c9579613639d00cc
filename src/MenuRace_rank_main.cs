/*
 * Drives the ranking hub page. It shows the chosen PvP team's four cards, the team name, points,
 * rank and an event text that depends on the ranking state, and it moves to sub-pages through
 * _rankManager. Awake collects labels and card textures by object name and saves the two event
 * labels' starting positions. init puts those labels back, resets their tweens, refreshes the text
 * and the sub-menu button, and draws the deck. The ranking and reward buttons open a connecting
 * dialog, turn off input and send a request; the response handler fills the shared PvP data and
 * moves to page 3 or 4.
 */
using UnityEngine;

public class MenuRace_rank_main : BasePage
{
	/// <summary>
	/// Holds a saved local position. Awake records the event labels' positions here so that
	/// SetDataValue can restore them before their tweens restart.
	/// </summary>
	public struct Origin
	{
		public Vector3 pos;
	}

	public MenuRace_rank _rankManager;
	public GameObject _pvpDeckWindow; // 현재 pvp 팀 덱 보여주는 창
	/// <summary>
	/// Four slots, filled in Awake from Texture_Card0 to Texture_Card3 under _pvpDeckWindow.
	/// SetDeck indexes them by deck position.
	/// </summary>
	private UITexture[] _cardTexture = new UITexture[4];

	private Dialog _dialog;
	private UILabel _labelTeam, _labelEventInfo1, _labelEventInfo2, _labelRanking, _labelPoint, _labelSubMenu;
	private Origin _labelEventInfoPos1, _labelEventInfoPos2;
	private bool _initAwake;

	void Awake()
	{
		// _pvpDeckWindow is an assigned reference and must be set before Awake runs, because Awake
		// searches it here.
		foreach (Transform t in this._pvpDeckWindow.GetComponentsInChildren<Transform>())
		{
			switch (t.name)
			{
			case "Texture_Card0":
				this._cardTexture[0] = t.gameObject.GetComponent<UITexture>();
				break;
			case "Texture_Card1":
				this._cardTexture[1] = t.gameObject.GetComponent<UITexture>();
				break;
			case "Texture_Card2":
				this._cardTexture[2] = t.gameObject.GetComponent<UITexture>();
				break;
			case "Texture_Card3":
				this._cardTexture[3] = t.gameObject.GetComponent<UITexture>();
				break;
			}
		}
		// InitDataText assigns the event labels, so it must run before the positions below are
		// read.
		this.InitConstText();
		this.InitDataText();

		_labelEventInfoPos1.pos = _labelEventInfo1.gameObject.transform.localPosition;
		_labelEventInfoPos2.pos = _labelEventInfo2.gameObject.transform.localPosition;
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		if (base.gameObject.name == "Main")
		{
		}
	}
	
	/// <summary>
	/// The event labels are restored and their tweens reset before SetDataText writes new text.
	/// SetDeck(true) shows the PvP team, not the normal team.
	/// </summary>
	public override void init()
	{
		SetDataValue ();
		SetDataText ();
		SetSubMenuButton ();

		SetDeck(true);
	}
	
	/// <summary>
	/// When offline points are waiting, this blocks the page and the back button and shows them.
	/// ButtonDialog then sets them to zero and rewrites the point label.
	/// </summary>
	public override void didInit()
	{
		// Offline PvP POINT 표시를 안했을 때
		if (Share.get().param.pvpData.PvpOffLinePoint > 0)
		{
			string msg1 = Share.get().dataTableManager.GetString("RANK_MAIN_OFFLINE1");
			string msg2 = Share.get().dataTableManager.GetString("RANK_MAIN_OFFLINE2");
	
			RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, false);
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.race().GetBackButton(), false);
			this._dialog = Utility.dialog();
			this._dialog.open("PvP POINT", msg1 + Share.get().param.pvpData.PvpOffLinePoint.ToString() + msg2, base.gameObject, "ButtonDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
		}
	}
	
	public override void exit()
	{
	}

	// 정해지는 텍스트를 수정합니다)
	private void InitConstText()
	{
		if (base.gameObject == null)
		{
			return;
		}

		// Sets fixed captions from the data table by label name. Labels with other names keep
		// their text.
		UILabel[] labels = base.gameObject.GetComponentsInChildren<UILabel>();
		foreach (UILabel l in labels)
		{
			switch (l.name)
			{
			case "Label_ConstEvent":
				l.text = Share.get().dataTableManager.GetString("RANK_MAIN_CONST_EVENT");
				break;
			case "Label_ConstRankList":
				l.text = Share.get().dataTableManager.GetString("RANK_MAIN_CONST_RANKLIST");
				break;
			case "Label_ConstReward":
				l.text = Share.get().dataTableManager.GetString("RANK_MAIN_CONST_REWARD");
				break;
			case "Label_ConstLeader":
				l.text = Share.get().dataTableManager.GetString("RACE_order_reader");
				break; 
			case "Label_ConstPoint":
				l.text = Share.get().dataTableManager.GetString("RANK_MAIN_CONST_GET");
				break;
			case "Label_ConstPP":
				l.text = Share.get().dataTableManager.GetString("RANK_MAIN_CONST_PP");
				break;
			case "Label_ConstRanking":
				l.text = Share.get().dataTableManager.GetString("RANK_MAIN_CONST_RANKING");
				break;
			case "Label_ConstRankNumber":
				l.text = Share.get().dataTableManager.GetString("RANK_REWARD_RANK");
				break;
			}
		}
	}

	// 정해지지 않은 텍스트를 수정합니다.
	private void InitDataText()
	{
		// Caches the labels that SetDataText and SetDataValue rewrite later. A label missing from
		// the page leaves its field null.
		UILabel[] labels = base.gameObject.GetComponentsInChildren<UILabel>();
		foreach (UILabel label in labels)
		{
			switch (label.name)
			{
			case "Label_Team":
				this._labelTeam = label;
				break;
			case "Label_EventInformation1":
				this._labelEventInfo1 = label;
				break;
			case "Label_EventInformation2":
				this._labelEventInfo2 = label;
				break;
			case "Label_PlayerPoint":
				this._labelPoint = label;
				break;
			case "Label_PlayerRanking":
				this._labelRanking = label;
				break;
			case "Label_SubMenu":
				this._labelSubMenu = label;
				break;
			}
		}
	}

	/// <summary>
	/// Returns both event labels to their saved start positions and restarts their tweens, so each
	/// init begins the motion from the same place.
	/// </summary>
	private void SetDataValue()
	{
		_labelEventInfo1.gameObject.transform.localPosition = _labelEventInfoPos1.pos;
		_labelEventInfo2.gameObject.transform.localPosition = _labelEventInfoPos2.pos;

		_labelEventInfo1.gameObject.GetComponent<TweenPosition>().Reset ();
		_labelEventInfo2.gameObject.GetComponent<TweenPosition>().Reset ();
	}

	/// <summary>
	/// The rank is stored as a string. int.Parse throws on text that is not a number, and a value
	/// of zero or less is shown as a dash. The team array is indexed directly by
	/// PvpSelectTeamIndex, so 1 to 5 give teams A to E and 0 gives empty text. The points shown are
	/// pvpPoint minus PvpOffLinePoint: 120 with 20 offline shows 100 until ButtonDialog clears the
	/// offline part.
	/// </summary>
	private void SetDataText()
	{
		int rank = int.Parse(Share.get ().param.pvpData.GetRanking_Player (PvpData.RANKING_DATA_TYPE.RANK));
		string[] Team = { string.Empty, "PvP TEAM A", "PvP TEAM B", "PvP TEAM C", "PvP TEAM D", "PvP TEAM E" };
		
		this._labelTeam.text = Team [Share.get ().param.pvpData.PvpSelectTeamIndex];
		this._labelPoint.text = (Share.get().param.user.pvpPoint - Share.get().param.pvpData.PvpOffLinePoint).ToString();
		this._labelRanking.text = (rank > 0) ? rank.ToString() : "-";
		
		// Both event labels get the same text. Any state other than PVP, FEVER or RATE leaves the
		// earlier text in place.
		switch ((MenuRace.PvpState)Share.get ().param.pvpData.PvpRankingState)
		{
		case MenuRace.PvpState.PVP:
			this._labelSubMenu.text = Share.get ().dataTableManager.GetString ("RANK_MAIN_PVPRACE");
			this._labelEventInfo1.text = Share.get ().dataTableManager.GetString ("RANK_MAIN_PVPRACE") + " " + Share.get().dataTableManager.GetString("RANK_MAIN_ING");
			this._labelEventInfo2.text = this._labelEventInfo1.text;
			break;
		case MenuRace.PvpState.FEVER:
			this._labelSubMenu.text = Share.get ().dataTableManager.GetString ("RANK_MAIN_FEVER");
			this._labelEventInfo1.text = Share.get ().dataTableManager.GetString ("RANK_MAIN_FEVER") + " " + Share.get().dataTableManager.GetString("RANK_MAIN_ING");
			this._labelEventInfo2.text = this._labelEventInfo1.text;
			break;
		case MenuRace.PvpState.RATE:
			this._labelSubMenu.text = Share.get ().dataTableManager.GetString ("RANK_MAIN_PVPRACE");
			this._labelEventInfo1.text = Share.get().dataTableManager.GetString("RANKING_COUNTING");
			this._labelEventInfo2.text = this._labelEventInfo1.text;
			break;
		}
	}

	//OFF LINE PVP POINT 초기화
	private void ClearOffLinePoint()
	{
		Share.get().param.pvpData.PvpOffLinePoint = 0;
	}

	public void ButtonEventSchedule()
	{
		// 대회 일정
		string path = "prefab/RankingSchedule";
		// Clones the schedule prefab loaded from Resources under this page's transform.
		GameObject prefab = Resources.Load (path) as GameObject;
		RaldanoUtility.clone (prefab, base.gameObject.transform, true);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
	}

	//대회 테스트 Rate 계산은 관리자 opration으로 진행
	public void TestPvpRace()
	{
		// Needs at least four monster cards. With fewer, it turns off input and shows a notice
		// whose OK gives input back; with enough, it moves to page 1 and sets state 1.
		if (Utility.monsterCardCount() < 4)
		{
			if (this._dialog == null)
			{
				this._dialog = Utility.dialog();
			}

			string title = string.Empty;
			string msg = "Not Enough Monster Count";
			
			Utility.race().setButtonCollider(false);
			RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, false);
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
			
			this._dialog.open(title, msg, base.gameObject, "CallBackCheckPvpDeckDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);			
		}
		else
		{
			_rankManager.MovePage_Left(1);
			_rankManager.SetCurrentState(1);
		}
	}

	// 현재 진행상태에 따른 버튼 상태를 변환합니다.
	public void SetSubMenuButton()
	{
		// Each call starts from the enabled button and start sprite, so a RATE look from an
		// earlier call does not carry over. Only RATE turns the button and its scale effect off
		// and changes the sprite.
		GameObject button =base.gameObject.transform.FindChild ("Button_SubMenu").gameObject;
		UISprite sprite_BackGround = button.transform.FindChild ("Sprite_BG").GetComponent<UISprite> ();

		button.GetComponent<UIButton> ().enabled = true;
		button.GetComponent<UIButtonScale> ().enabled = true;
		sprite_BackGround.spriteName = "race_start_btn";

		switch ((MenuRace.PvpState)Share.get ().param.pvpData.PvpRankingState)
		{
		case MenuRace.PvpState.NONE:
			break;
		case MenuRace.PvpState.RATE:
			button.GetComponent<UIButton> ().enabled = false;
			button.GetComponent<UIButtonScale> ().enabled = false;
			sprite_BackGround.spriteName = "race_rest_btn";
			break;
		case MenuRace.PvpState.PVP:
		case MenuRace.PvpState.FEVER:
			break;
		case MenuRace.PvpState.CLOSE:
			break;
		}
	}

	// 현재 진행중인 대회의 메뉴로 이동
	public void ButtonSubMenu()
	{
		// PVP moves to page 1 after the same four-card check as TestPvpRace, and FEVER moves to
		// page 2. The other states do nothing, but the sound plays on every path.
		switch ((MenuRace.PvpState)Share.get ().param.pvpData.PvpRankingState)
		{
		case MenuRace.PvpState.NONE:
			break;
		case MenuRace.PvpState.RATE: //대회 가능 시간이 아닌경우
			break;
		case MenuRace.PvpState.PVP:
		{
			if (Utility.monsterCardCount() < 4)
			{
				if (this._dialog == null)
				{
					this._dialog = Utility.dialog();
				}
				
				string title = string.Empty;
				string msg = "Not Enough Monster Count";
				
				Utility.race().setButtonCollider(false);
				RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, false);
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
				
				this._dialog.open(title, msg, base.gameObject, "CallBackCheckPvpDeckDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);			
			}
			else
			{
				_rankManager.MovePage_Left(1);
				_rankManager.SetCurrentState(1);
			}
			break;
		}
		case MenuRace.PvpState.FEVER:
			_rankManager.MovePage_Left(2);
			_rankManager.SetCurrentState(2);
			break;
		case MenuRace.PvpState.CLOSE:
			break;
		}

		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
	}

	public void CallBackCheckPvpDeckDialog(GameObject obj)
	{
		// Only OK closes the notice and turns the race buttons, this page and the footer back on.
		if (this._dialog.isOK(obj))
			{
			this._dialog.close(string.Empty);

			Utility.race().setButtonCollider(true);
			RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
		}
	}

	// 현재 랭킹 리스트를 요청하고 이동
	public void ButtonRankingList()
	{
		// The dialog is fetched on first use, because the dialog from didInit exists only when
		// offline points were shown.
		if( this._dialog == null )
		{
			this._dialog = Utility.dialog();
		}

		//1. 서버에서 랭킹 데이터를 불러온다.

		this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
		// ResponsePvpRank, named here by string, handles the reply. Input on this page and the
		// footer is turned off just after sending and stays off until that handler runs.
		NetUtility.sendGetPvpRank (base.gameObject, "ResponsePvpRank", 50, 0);

		RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, false);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);

		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
	}

	//1-2. 랭킹 리스트를 불러온다.
	public void ResponsePvpRank()
	{
		// Status 0 clears and reloads the player's rank, the list and the page count, then opens
		// page 3. Status 1 and unlisted codes only close the dialog and give input back. Codes 2,
		// 3, 22, 25 and 99 go to the shared alert and return early, which skips the sound and
		// leaves this page's input off.
		RaldanoNetwork network = Share.get().network;
		if (network.getStatus() == 1)
		{
			JSONObject jSONObject = new JSONObject(network.textUTF8());
			int status = NetUtility.getStatus(jSONObject);
			int num = status;
			
			switch (num)
			{
			case 0:
			{
				//각 랭킹 정보를 불러온다.
				Share.get().param.pvpData.RankingDataClear();
				Share.get().param.pvpData.SetRanking_Player(jSONObject.GetField("myRankInfo"));
				Share.get().param.pvpData.SetRanking_List(jSONObject.GetField("rank_info"));
				Share.get ().param.pvpData.SetRanking_MaxPage (NetUtility.getFieldInt(jSONObject, "maxPage"));

				//팝업창, 뒤로가기 버튼 막음 해제
				this._dialog.close(string.Empty);
				RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);

				// .. 서버로 부터 불러온 정보로 랭킹 리스트를 초기화한다.
				_rankManager.MovePage_Left(3);
				_rankManager.SetCurrentState(3);

				break;
			}
			case 1://error
				this._dialog.close(string.Empty);
				RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
				break;
			case 2:
			case 3:
			case 22:
			case 25:
			case 99:
				this._dialog.close(string.Empty);
				Share.get().alertDialog(status);
				return;
			default:
				this._dialog.close(string.Empty);
				RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
				break;
			}
		}

		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
	}

	// 현재 대회의 보상 페이지로 이동
	public void ButtonReward()
	{
		if( this._dialog == null )
		{
			this._dialog = Utility.dialog();
		}

		//1. 서버에서 보상 데이터를 불러온다.

		this._dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), base.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
		RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, false);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);

		// Both reward stores are cleared before the request, so a failed reply leaves them empty.
		Share.get().param.pvpData.RewardDataClear_Ranking();
		Share.get().param.pvpData.RewardDataClear_Point();

		NetUtility.sendGetPvpRankReward(base.gameObject, "ResponseRankingReward");
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
	}

	//1-2. 보상 정보를 불러온다.
	public void ResponseRankingReward()
	{
		// Status 0 reloads the ranking reward ids and the list, writes the returned rank into the
		// player's ranking data, and moves to page 4; point rewards are not filled here. A network
		// status other than 1 leaves the dialog open and input off.
		RaldanoNetwork network = Share.get().network;
		if (network.getStatus() == 1)
		{
			JSONObject jSONObject = new JSONObject(network.textUTF8());
			int status = NetUtility.getStatus(jSONObject);
			
			switch (status)
			{
			case 0:
			{
				Share.get().param.pvpData.RewardDataClear_Ranking();
				Share.get().param.pvpData.SetRewardId_Ranking(jSONObject.GetField("pvp_reward_log"));
				Share.get().param.pvpData.SetReward_Rankings(jSONObject.GetField("pvp_rank_reward"));
				// The rank is stored as the decimal text of an int, because SetDataText later
				// reads it back with int.Parse.
				Share.get ().param.pvpData.UpdateRanking_Player (PvpData.RANKING_DATA_TYPE.RANK, NetUtility.getFieldInt(jSONObject, "rank").ToString());

				//팝업창, 뒤로가기 버튼 막음 해제
				this._dialog.close(string.Empty);
				RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);

				// .. 서버로 부터 불러온 정보로 랭킹 보상 리스트를 초기화한다.
				_rankManager.MovePage_Left(4);
				_rankManager.SetCurrentState(4);

				this._dialog.close(string.Empty);
				break;
			}		
			default:
				this._dialog.close(string.Empty);
				RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
				break;
			}
		}
		else
		{}
	}

	/// <summary>
	/// Clearing the offline points first makes SetDataText show the full pvpPoint. Input is then
	/// given back to this page and the back button, the same two that didInit turned off.
	/// </summary>
	public void ButtonDialog()
	{
		ClearOffLinePoint ();
		SetDataText();

		RaldanoNGUIUtility.setBoxColliderInChildren(base.gameObject, true);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.race().GetBackButton(), true);
		this._dialog.close(string.Empty);
	}

	//현재 PVP 팀 덱을 화면에 출력한다.
	public void SetDeck(bool isPvp)
	{
		long[] array = new long[5];
		int num = -1;
		int index = 0;
		if( isPvp )
		{
			index = Share.get().param.pvpData.PvpSelectTeamIndex - 1 > 0 ? Share.get().param.pvpData.PvpSelectTeamIndex - 1 : 0;
			array [0] = Utility.getPvpTeamDeck(index).serialId1;
			array [1] = Utility.getPvpTeamDeck(index).serialId2;
			array [2] = Utility.getPvpTeamDeck(index).serialId3;
			array [3] = Utility.getPvpTeamDeck(index).serialId4;
		}
		else
		{
			index = Share.get().save.team;
			array [0] = Utility.getTeamDeck (index).serialId1;
			array [1] = Utility.getTeamDeck (index).serialId2;
			array [2] = Utility.getTeamDeck (index).serialId3;
			array [3] = Utility.getTeamDeck (index).serialId4;
		}

		for (int i = 0; i < 4; i++)
		{
			// A serial id of 0 marks an empty slot and becomes -1, which hides that texture. Any
			// other id is looked up to get the card id.
			num = array [i] == 0L ? -1 : Utility.findMonsterCard (array [i]).id;
			this.setCardTexture (this._cardTexture[i], num);
		}
	}

	/// <summary>
	/// An id of -1 hides the texture. Any other id loads CARD_a plus the id padded to three digits,
	/// so 7 gives CARD_a007, then shows the texture and sizes it to its pixel dimensions.
	/// </summary>
	public void setCardTexture(UITexture texture, int id)
	{
		if( id == -1 )
		{
			texture.enabled = false;
		}
		else if ((texture != null))
		{
			texture.mainTexture = (Texture2D)Share.get ().dataTableManager.texCard.Load (string.Format ("CARD_a{0:D3}", (object)id));
			texture.enabled = true;
			texture.MakePixelPerfect();
		}
	}
}
