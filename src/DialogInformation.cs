/*
 * Runs a two-tab popup that lists info messages and presents, and receives presents one at a time
 * or all at once. UpdateList rebuilds listInfo and listPresent from the shared Share.get().param
 * data, and ChangeTab then redraws the grid through CreateGridList. Tapping a row goes through
 * EventInfoOpen and EventDiaButton to a server request, and ResponseInfo or ResponseGifts applies
 * the reply to the user's values. Received ids are staged in listDeleteStok and removed from the
 * shared information list before the lists are rebuilt. objBlock is shared by every step as an
 * input blocker during tweens and sub-dialogs, and the receive-all menu keeps its own running
 * totals and monster pages until ButtonReceiveAllClose resets them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ダイアログ:インフォ
/// </summary>
public class DialogInformation : MonoBehaviour
{
	/// <summary>
	/// Tab indices stored in nowTab. Every choice between listInfo and listPresent is made by
	/// comparing nowTab against TAB_INFO.
	/// </summary>
	private const int TAB_INFO    = 0;
	private const int TAB_PRESENT = 1;
	private int nowTab;

	// 内容
	private GameObject   objListBase;
	/// <summary>
	/// Grid whose children are the visible rows. CreateGridList reuses them by child index and
	/// clones objListBase for any extra rows.
	/// </summary>
	private UIGrid       gridList;
	private UIDraggablePanel dragPanel;
	/// <summary>
	/// Set by CreateGridList after Reposition and cleared in Update, so the drag panel resets its
	/// position on the next frame.
	/// </summary>
	private bool             isUpdate;
	
	// 一覧
	private List <Information> listInfo        = new List <Information> (); // 内容
	private List <Information> listPresent     = new List <Information> (); // プレゼント
	private List <GameObject>  listInfoObj       = new List <GameObject>  (); // 並んでいるゲームオブジェクト
	/// <summary>
	/// infoIds to delete from the shared informationsList once the server reports success.
	/// EventDiaButton fills it with one id, and SetReceiveAllMenu fills it with every id it
	/// accepted.
	/// </summary>
	private List <int>   listDeleteStok = new List <int>   (); // 取得によって削除される内容のストック

	// ボタン
	private UIButtonMessage btnClose;    
	/// <summary>
	/// Receive-all button. ChangeTab shows it only on the present tab, and only when at least one
	/// present exists.
	/// </summary>
	private UIButton  btnReceive; 

	// 拡縮演出
	private TweenScale _tweenScale;

	// インフォの為に使用する
	private Information nowInfo;
	/// <summary>
	/// Common dialog reused for row details, stock warnings and network errors. The callback name
	/// passed to each open call decides which method handles its buttons.
	/// </summary>
	private Dialog       diaCommon;
	/// <summary>
	/// Collider raised while a tween or sub-dialog is running so the rows below cannot be tapped.
	/// opened, closed, ButtonDialog and EventDiaCommonClose lower it again.
	/// </summary>
	private GameObject   objBlock;
	private GameObject   objNotGift;

	#region late add title2013.04.1
	//全受け取りメニュー
	private GameObject _receiveMenu = null;
	private GameObject _dataGroup = null;
	private GameObject _cardGroup = null;
	private GameObject _pageWindow = null;
	private GameObject _connectingWindow = null;

	/// <summary>
	/// One page object per page index, from 0 to _maxPage - 1, each holding up to 10 monster cards.
	/// ButtonReceiveAllClose sets it back to null.
	/// </summary>
	private GameObject[] _cardPage = null;
	private UILabel _allTicket;
	private UILabel _allGold;
	private UILabel _allCrystal;
	private UILabel _allFriendPoint;
	private UILabel _allFeverKey;

	private UILabel _warningMonster;
	private UILabel _warningStone;

	private UILabel _allUpgrade1;
	private UILabel _allUpgrade2;
	private UILabel _allUpgrade3;
	private UILabel _allEvolution1;
	private UILabel _allEvolution2;
	private UILabel _allEvolution3;

	/// <summary>
	/// _currentPage is zero-based. SetPageLabel shows it plus one.
	/// </summary>
	private int _maxPage = 0;
	private int _currentPage = 0;

	/// <summary>
	/// Set while SetReceiveAllMenu filters presents, and read again in ResponseGifts to show the
	/// warnings. _isStoneFull is cleared only by ButtonReceiveAllClose.
	/// </summary>
	private bool _isMonsterBoxFull = false;
	private bool _isStoneFull = false;

	/// <summary>
	/// Monsters received through receive-all, used only to draw card thumbnails. Only
	/// ButtonReceiveAllClose empties it.
	/// </summary>
	private List <MonsterCard> _monsterIndex = new List <MonsterCard> ();
	#endregion

	#region MonoBehaviour methods.
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake ()
	{
		// Every child is looked up by a fixed name, so a renamed child in the hierarchy fails
		// here.
		dragPanel        = this.transform.Find ("panel").GetComponent <UIDraggablePanel> ();
		gridList         = this.dragPanel.transform.Find ("grid").GetComponent <UIGrid> ();
		this.objListBase = this.gridList.transform.Find ("Base").gameObject;
		btnReceive       = this.transform.Find ("btn_Accept").GetComponent <UIButton> ();
		this.btnReceive.transform.Find ("text_Accept").GetComponent <UILabel>().text = Share.get().dataTableManager.GetString ("DLG_HomeInfo_02");
		// Sets a fixed local scale on the accept label.
		this.btnReceive.transform.Find ("text_Accept").localScale = new Vector3(25f, 30f, 1f);
		this.btnClose = this.transform.Find ("btn_Close").GetComponent <UIButtonMessage> ();
		this.objBlock    = this.transform.Find ("BlockCollider").gameObject;
		this.objBlock.SetActive (false);
		this.objNotGift  = this.transform.Find ("text_nopresent").gameObject;
		this.objNotGift.GetComponent <UILabel>().text = Share.get().dataTableManager.GetString ("DLG_HomeInfo_01");
		this.objNotGift .SetActive (false);
		// Holds the same tween component that startScale configures, so it is added only if one is
		// not already present.
		this._tweenScale = RaldanoUtility.addComponentOnce <TweenScale>(this.gameObject);
		// The dialog starts hidden. OpenDialog activates it again.
		this.gameObject.SetActive (false);
		this.diaCommon   = Utility.dialog();

		// The receive-all menu is cached and hidden during Awake, so ReceiveAllItem can show it
		// later without a lookup.
		InitReceiveAllMenu();
		InitText_DialogInformation();
	}

	/// <summary>
	/// Fills the tab and close-button captions from the string table. The tab captions are skipped
	/// when TabBtn is missing, but the close label lookup has no such guard.
	/// </summary>
	void InitText_DialogInformation(){
		Transform TabBtn = this.gameObject.transform.FindChild("TabBtn");

		if(TabBtn != null )
		{
			((UILabel)TabBtn.FindChild("btn_Info").FindChild("title_information_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString("INFO_title_information");
			((UILabel)TabBtn.FindChild("btn_Present").FindChild("title_present_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString("INFO_title_present");
		}

		((UILabel)this.gameObject.transform.FindChild("btn_Close_text_Label").GetComponent<UILabel>()).text			= Share.get().dataTableManager.GetString("DIA_btn_text02");
	}
	#endregion

	#region private methods.

	/// <summary>
	/// Starts the scale.
	/// </summary>
	/// <param name='duration'>
	/// Duration.
	/// </param>
	/// <param name='from'>
	/// From.
	/// </param>
	/// <param name='to'>
	/// To.
	/// </param>
	/// <param name='tween'>
	/// Tween.
	/// </param>
	/// <param name='delegateObj'>
	/// Delegate object.
	/// </param>
	/// <param name='methodName'>
	/// Method name.
	/// </param>
	private void startScale (float duration, Vector3 from, Vector3 to, UITweener.Method tween, GameObject delegateObj, string methodName)
	{
		// The scale is set to from before the tween starts, so the animation always begins at that
		// size instead of the current one.
		this.transform.localScale            = from;
		TweenScale.Begin (this.gameObject, duration, to);
		// Easing, receiver and finish callback are applied to the tween component after Begin.
		// NGUI sends callWhenFinished by name to eventReceiver, which is how opened and closed
		// run.
		this._tweenScale.method         = tween;
		this._tweenScale.eventReceiver  = delegateObj;
		this._tweenScale.callWhenFinished = methodName;
	}

	/// <summary>
	/// 開き後の処理
	/// </summary>
	private void opened()
	{
		// Runs when the open tween finishes and lowers the blocker.
		this.objBlock.SetActive (false);
	}

	/// <summary>
	/// 閉じる処理
	/// </summary>
	public void close()
	{
		// The blocker goes up before the 0.3 s shrink so taps during the animation are ignored.
		// closed lowers it and deactivates the dialog.
		this.objBlock.SetActive (true);
		this.startScale (0.3f
		                 , new Vector3 (1.0f, 1.0f, 1.0f)
		                 , new Vector3 (0.001f, 0.001f, 1.0f)
		                 , UITweener.Method.EaseInOut
		                 , this.gameObject
		                 , "closed");

		// SE
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);	//戻る
	}
	
	/// <summary>
	/// 閉じた後の処理
	/// </summary>
	private void closed()
	{
		// Runs when the shrink tween finishes. The blocker must be lowered here, or the next
		// OpenDialog would start with input blocked.
		this.objBlock.SetActive (false);
		RaldanoHelper.setActive (this.gameObject, false);
	}
	#endregion

	#region interface methods.

	/// <summary>
	/// ダイアログを開く。
	/// </summary>
	/// <param name='delegete'>
	/// Delegete.
	/// </param>
	/// <param name='function'>
	/// Function.
	/// </param>
	public void OpenDialog (GameObject delegete, string function)
	{		
		// 表示
		this.gameObject.SetActive (true);
		// Grows from 0.001 to full size over 0.2 s. opened is called by name when the tween
		// finishes.
		this.startScale (0.2f
		                 , new Vector3 (0.001f, 0.001f, 1.0f)
		                 , new Vector3 (1.0f, 1.0f, 1.0f)
		                 , UITweener.Method.EaseIn
		                 , this.gameObject
		                 , "opened");
		
		// SE
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_008);	//開く

		// ボタンの設定
		this.btnClose.target      = delegete;
		// The close button sends function by name to the caller's delegete object, so the caller
		// decides what happens on close.
		this.btnClose.functionName = function;

		// 一覧の更新
		this.UpdateList ();

		// 先普遍と先頭一覧の表示
		this.ChangeTab (0);
	}

	#endregion
	
	#region private methods.

	/// <summary>
	/// Updates the list.
	/// </summary>
	/// <returns>
	/// The list.
	/// </returns>
	private void UpdateList ()
	{
		// リセット
		this.listInfo.Clear ();
		// Both lists are rebuilt from scratch on every call. The mission and friend entries are
		// generated here and are not part of informationsList.
		this.listPresent.Clear ();

		// Counts missions whose status is 1. When there is at least one, a type 3 info entry is
		// added that summarizes the count.
		int nNum   =  0;
		int nCount = Share.get().param.missionsList.Count;
		for (int nNo = 0; nNo < nCount; nNo ++) {
			if (((MissionList)Share.get().param.missionsList [nNo]).status == 1) {
				nNum ++;
			}
			
		}
		if (nNum > 0) {
			Information info = new Information ();
			info.type    = 3;
			// Singular wording for a count of 1: "missions" becomes "mission" in the suffix. For
			// nNum = 1 the message is mission1 + "1" + the singular suffix.
			string strEnd = (nNum < 2) ? Share.get().dataTableManager.GetString ("HOME_08000_info_mission2").Replace("missions", "mission") : Share.get().dataTableManager.GetString ("HOME_08000_info_mission2");
			info.message = Share.get().dataTableManager.GetString ("HOME_08000_info_mission1") + nNum + strEnd;
			this.listInfo.Add (info);
		}

		// Same counting for friend requests with status 1, producing a type 2 entry with the same
		// singular/plural handling.
		nNum    =  0;
		nCount = Share.get().param.RequestFriendsList.Count;
		for (int nNo = 0; nNo < nCount; nNo ++) {
			if (((Friend)Share.get().param.RequestFriendsList [nNo]).status == 1) {
				nNum ++;
			}
			
		}
		if (nNum > 0) {
			Information info = new Information ();
			info.type    = 2;
			string strEnd = (nNum < 2) ? Share.get().dataTableManager.GetString ("HOME_08000_info_friend2").Replace("requests", "request") : Share.get().dataTableManager.GetString ("HOME_08000_info_friend2");
			info.message = Share.get().dataTableManager.GetString ("HOME_08000_info_friend1") + nNum + strEnd;
			this.listInfo.Add (info);
		}

		// Entries with itemType 0 go to the info tab after the generated entries. Any other
		// itemType goes to the present tab.
		List <Information> list = Share.get().param.informationsList;
		nCount = list.Count;
		for (int nNo = 0; nNo < nCount; nNo ++) {
			if (list [nNo].itemType == 0) {
				this.listInfo.Add (list [nNo]);
			} else {
				this.listPresent.Add (list [nNo]);
			}
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update ()
	{
		// Runs one frame after CreateGridList so the draggable panel resets against the
		// repositioned grid.
		if (this.isUpdate) {
			this.dragPanel.ResetPosition ();
			this.isUpdate = false;
		}
	}

	/// <summary>
	/// グリッドリストに各インフォを並ばせる。
	/// </summary>
	private void CreateGridList ()
	{
		UIGrid grid       = this.gridList;
		GameObject objBase = this.objListBase;
		// Row count comes from the list of the current tab, so nowTab must be set before this
		// runs.
		int nCount         = (this.nowTab == TAB_INFO) ? this.listInfo.Count : this.listPresent.Count;
		this.listInfoObj.Clear();

		// All existing rows are hidden first, so rows beyond the new count stay hidden. The
		// template row under the grid is one of these children and can be reused as a row.
		int nChildCount = grid.transform.childCount;
		for (int i = 0; i < nChildCount; i ++) {
			((Transform)grid.transform.GetChild (i)).gameObject.SetActive (false);		
		}

		for (int i = 0; i < nCount; i ++) {
			Transform trans;
			// Existing children are reused by index and new ones are cloned only past the current
			// child count, so the grid never shrinks.
			if (i < nChildCount) {	//子供の数より少ない場合
				trans = (Transform)grid.transform.GetChild (i);
				trans.gameObject.SetActive (true);
			} else {
				trans = RaldanoUtility.clone (objBase, grid.transform, false).transform;
			}
			Information info = (this.nowTab == TAB_INFO) ? this.listInfo[i] : this.listPresent[i];
			// Only the first line of the message is shown as the row title.
			string[] strMsg = info.message.Split('\n');
			((UILabel)trans.Find ("Title").GetComponent <UILabel>()).text = (0 < strMsg.Length) ? strMsg[0] : string.Empty;
			// A row name such as "Info_03" for i = 3 is parsed back by EventInfoOpen to find the
			// list index, so this format must stay in step with that parser.
			trans.name         = string.Format ("Info_{0:D2}", i);
			this.listInfoObj.Add (trans.gameObject);
		}

		// Reposition lays out only the rows that are active. isUpdate defers the panel reset to
		// Update.
		grid.Reposition ();
		this.isUpdate = true;
	}

	/// <summary>
	/// 先頭と全体のタブ変更を行う。
	/// </summary>
	private void EventChangeTab(GameObject obj)
	{
		// Any sender not named btn_Info is treated as the present tab.
		int nTab = (obj.name == "btn_Info") ? TAB_INFO : TAB_PRESENT;

		// すでに同じタブを表示している場合は処理しない
		if (this.nowTab != nTab) {
			// Reselecting the tab already shown does nothing, which avoids rebuilding the grid.
			this.ChangeTab(nTab);
		}
	}

	/// <summary>
	/// Changes the tab.
	/// </summary>
	/// <param name='tab'>
	/// Tab.
	/// </param>
	private void ChangeTab (int tab)
	{
		this.nowTab = tab;
		// The button of the active tab is disabled and the other is enabled, so only the inactive
		// tab can be pressed.
		if (tab == TAB_INFO) {
			this.transform.Find ("TabBtn/btn_Present").GetComponent <UIImageButton>().isEnabled = true;
			this.transform.Find ("TabBtn/btn_Info").GetComponent <UIImageButton>().isEnabled = false;
			this.btnReceive.gameObject.SetActive (false);
			this.objNotGift.SetActive (false);
		} else {
			// On the present tab, either the receive button or the "no present" label is shown,
			// depending on whether listPresent has entries.
			bool bFlag = (0 < this.listPresent.Count) ? true : false;		// プレゼントがあるか
			this.transform.Find ("TabBtn/btn_Present").GetComponent <UIImageButton>().isEnabled = false;
			this.transform.Find ("TabBtn/btn_Info").GetComponent <UIImageButton>().isEnabled    = true;
			this.btnReceive.gameObject.SetActive (bFlag);
			this.objNotGift.SetActive (!bFlag);
		}

		// The grid is rebuilt after nowTab changes, because CreateGridList reads it.
		this.CreateGridList ();
	}
	
	/// <summary>
	/// 生成したゲームオブジェクトの特定の場所を押下したら一覧を生成して表示する。
	/// </summary>
	/// <param name='obj'>
	/// Object.
	/// </param>
	private void EventInfoOpen (GameObject obj)
	{
		// Gets the index from the row name. "Info_03" splits into "Info" and "03", which gives
		// index 3 in the current tab's list.
		string[] strName = obj.name.Split ('_');
		int nNo         = int.Parse(strName[1]);
		this.nowInfo    = (this.nowTab == TAB_INFO) ? this.listInfo[nNo] : this.listPresent[nNo];
		string strTitle      = string.Empty;
		string strMessage    = string.Empty;

		// nowInfo.type selects the detail text. Types 2 and 3 are the entries built by UpdateList,
		// and type 1 uses the message text itself.
		switch (this.nowInfo.type) {
		case 1:		// 内容
			// The first line becomes the title and the remaining lines are joined with newlines.
			// "A\nB\nC" gives title "A" and message "B\nC", while a single line "A" is used as
			// both title and message.
			string[] tempMessage = this.nowInfo.message.Split('\n');
			strTitle = (0 < tempMessage.Length) ? tempMessage[0] : string.Empty;
			if(1 < tempMessage.Length){
				for(int i=1; i<tempMessage.Length; i++){
					strMessage += tempMessage[i];
					if(i<tempMessage.Length-1){
						strMessage += "\n";
					}
				}
			}else{
				strMessage = (0 < tempMessage.Length) ? tempMessage[0] : string.Empty;
			}
			break;
		case 2:		// 友達情報
			strTitle   = Share.get().dataTableManager.GetString ("HOME_08005_info_friend1");
			// The message starts with the row's first UILabel text, which is the title set in
			// CreateGridList.
			strMessage = obj.GetComponentInChildren<UILabel>().text + "\n" + Share.get().dataTableManager.GetString ("HOME_08005_info_friend2");
			break;
		case 3:		// ミッション情報
			strTitle   = Share.get().dataTableManager.GetString ("HOME_08005_info_mission1");
			strMessage = obj.GetComponentInChildren<UILabel>().text + "\n" + Share.get().dataTableManager.GetString ("HOME_08005_info_mission2");
			break;
		}
		// Blocks the rows and turns off the footer colliders while the detail dialog is open. The
		// OK/Cancel result arrives in EventDiaButton.
		this.objBlock.SetActive (true);
		RaldanoNGUIUtility.setBoxColliderInChildren (Utility.tab().footer(), false);		// フッターのボタンを受け付けられないようにする。
		this.diaCommon.open (strTitle, strMessage, this.gameObject, "EventDiaButton", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
	}

	/// <summary>
	/// 一つ受け取る
	/// </summary>
	private void EventDiaButton(GameObject obj)
	{
		// nowInfo still holds the row chosen in EventInfoOpen, because only that method assigns
		// it.
		if (this.diaCommon.isOK(obj)) {
			switch (this.nowInfo.type){
			case 1:		// 内容
				// Exactly one id is staged, so ResponseInfo deletes only this entry on success.
				this.listDeleteStok.Clear();
				this.listDeleteStok.Add(this.nowInfo.infoId);
				
				switch (this.nowInfo.itemType){
				// itemType 0 is a plain info entry and sends a confirmation instead of a gift
				// request. Both requests answer to ResponseInfo.
				case 0:
					NetUtility.sendInfoConfirmation (this.gameObject, "ResponseInfo", this.nowInfo.infoId);
					break;
				case 9:
					// Each stone type is capped at 999. For example, 995 owned plus itemNum 5
					// gives 1000, so a warning opens instead of the request, and ButtonDialog
					// handles its OK.
					if(Share.get().param.user.upgradeStone1 + this.nowInfo.itemNum <= 999)
					{
						NetUtility.sendGetGift (this.gameObject, "ResponseInfo", this.nowInfo.infoId);
					}else{
						diaCommon.open("[FF0000](code)Warning[000000]", Share.get().dataTableManager.GetString ("POST_SINGLE_WARNING_STONE"), this.gameObject, "ButtonDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
					}
					break;
				case 10:
					if(Share.get().param.user.upgradeStone2 + this.nowInfo.itemNum <= 999)
					{
						NetUtility.sendGetGift (this.gameObject, "ResponseInfo", this.nowInfo.infoId);
					}else{
						diaCommon.open("(code)Warning", Share.get().dataTableManager.GetString ("POST_SINGLE_WARNING_STONE"), this.gameObject, "ButtonDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
					}
					break;
				case 11:
					if(Share.get().param.user.upgradeStone3 + this.nowInfo.itemNum <= 999)
					{
						NetUtility.sendGetGift (this.gameObject, "ResponseInfo", this.nowInfo.infoId);
					}else{
						diaCommon.open("(code)Warning", Share.get().dataTableManager.GetString ("POST_SINGLE_WARNING_STONE"), this.gameObject, "ButtonDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
					}
					break;
				case 12:
					if(Share.get().param.user.evolutionStone1 + this.nowInfo.itemNum <= 999)
					{
						NetUtility.sendGetGift (this.gameObject, "ResponseInfo", this.nowInfo.infoId);
					}else{
						diaCommon.open("(code)Warning", Share.get().dataTableManager.GetString ("POST_SINGLE_WARNING_STONE"), this.gameObject, "ButtonDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
					}
					break;
				case 13:
					if(Share.get().param.user.evolutionStone2 + this.nowInfo.itemNum <= 999)
					{
						NetUtility.sendGetGift (this.gameObject, "ResponseInfo", this.nowInfo.infoId);
					}else{
						diaCommon.open("(code)Warning", Share.get().dataTableManager.GetString ("POST_SINGLE_WARNING_STONE"), this.gameObject, "ButtonDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
					}
					break;
				case 14:
					if(Share.get().param.user.evolutionStone3 + this.nowInfo.itemNum <= 999)
					{
						NetUtility.sendGetGift (this.gameObject, "ResponseInfo", this.nowInfo.infoId);
					}else{
						diaCommon.open("[FF0000](code)Warning[000000]", Share.get().dataTableManager.GetString ("POST_SINGLE_WARNING_STONE"), this.gameObject, "ButtonDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
					}
					break;
				// Any itemType without a stone cap is requested with no stock check.
				default:
					NetUtility.sendGetGift (this.gameObject, "ResponseInfo", this.nowInfo.infoId);
					break;
				}

				break;
			case 2:		// 友達情報
				// Friend entries switch to main tab 5 and move the friend page, then close both
				// the detail dialog and this dialog.
				Utility.tab().changeTab(5);
				Utility.friend().pageMgr().moveLeft(2, 0);
				this.diaCommon.close(string.Empty);
				this.close();
				break;
			case 3:		// ミッション情報
				// Mission entries move the home page instead, then close the same way.
				Utility.home().pageMgr().moveLeft(1, 0);	// ホームの特定のページに移行する
				this.diaCommon.close(string.Empty);
				this.close();
				break;
			}
		} else {
			// Cancel closes only the detail dialog and lowers the blocker. The lists are left
			// untouched.
			this.diaCommon.close(string.Empty);
			this.objBlock.SetActive (false);
		}
	}

	/// <summary>
	/// 単受け取りで在庫限界の場合のダイアログ
	/// </summary>
	void ButtonDialog(GameObject obj){
		// Dismisses the stone warning and lowers the blocker. The staged id in listDeleteStok
		// stays but is not used until the next request.
		if(diaCommon.isOK(obj)){
			this.diaCommon.close(string.Empty);
			this.objBlock.SetActive (false);
		}
	}
	
	/// <summary>
	/// インフォレスポンスのコールバック
	/// </summary>
	private void ResponseInfo()
	{
		RaldanoNetwork network = Share.get().network;
		bool bError        = false;
		
		// The reply is parsed only when the network status is 1. Anything else goes to the error
		// dialog at the end.
		if (network.getStatus () == 1) {
			JSONObject json   = new JSONObject (network.textUTF8());
			int        status = NetUtility.getStatus (json);
			
			switch (status) {
			// Server status 0 is success. Each element of gifts carries a type and a gift value.
			case 0:
				JSONObject info;
				if (null != (info = json.GetField ("gifts"))) {
					foreach (JSONObject w in info.list) {
						int type = NetUtility.getFieldInt (w, "type");
						// Type 6 passes the gift object to Utility.addMonster. Every other type is
						// read as an integer and added to the matching user field.
						if (type == 6) {
							Utility.addMonster(w.GetField ("gift"));
						} else {
							int gift = NetUtility.getFieldInt (w, "gift");					
							// 現在所持している物に加算する。
							switch (type) {						
							case 1: Share.get().param.user.gold += gift; break;
							case 2: Share.get().param.user.friendPoint += gift; break;
							case 3: Share.get().param.user.crystal += gift; break;
							case 4: Share.get().param.user.pvpPoint += gift; break;
							case 5: Share.get().param.user.pvpTicket += gift; break;
							case 8: Share.get().param.user.feverKey += gift; break;
							case 9: Share.get().param.user.upgradeStone1 += gift; break;
							case 10: Share.get().param.user.upgradeStone2 += gift; break;
							case 11: Share.get().param.user.upgradeStone3 += gift; break;
							case 12: Share.get().param.user.evolutionStone1 += gift; break;
							case 13: Share.get().param.user.evolutionStone2 += gift; break;
							case 14: Share.get().param.user.evolutionStone3 += gift; break;
							default: bError = false; break;
							}
							
							// 全般を更新する。
							Utility.tab().headerParam();
						}
					}
				}

				// 取得したらインフォを削除で、削除をキック
				for (int i = 0; i < this.listDeleteStok.Count; i ++) {
					for (int j = 0; j < Share.get().param.informationsList.Count; j ++) {
						if (this.listDeleteStok[i] == (int)((Information)Share.get().param.informationsList[j]).infoId) {
							Share.get().param.informationsList.RemoveAt (j);
						}
					}
				}
				this.UpdateList();
				break;
			case 23:		// 精査
				this.diaCommon.open (Share.get().dataTableManager.GetString ("NET_title")
				                     , Share.get().dataTableManager.GetString ("NET_error")
				                     , this.gameObject, "EventDiaCommonClose"
				                     , BaseDialog.Label.ok, BaseDialog.Pivot.Center);			
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);	//エラー
				break;
			// These statuses go to the shared alert dialog and return early, so the
			// close-and-redraw step below does not run.
			case 2:
			case 3:
			case 22:
			case 25:
			case 99:
				Share.get().alertDialog (status);
				return;
			default:
				bError = true;
				break;
			}
		} else {
			bError = true;
		}

		// On success the common dialog closes, the blocker is lowered and the current tab is
		// redrawn. On error, the error dialog's OK leads to the same method.
		if (!bError) {
			this.EventDiaCommonClose ();
		} else {
			this.diaCommon.open (Share.get().dataTableManager.GetString ("NET_title")
			                     , Share.get().dataTableManager.GetString ("NET_error")
			                     , this.gameObject, "EventDiaCommonClose"
			                     , BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);	//エラー
		}
	}

	/// <summary>
	/// 処理中ダイアログの閉じるボタンを押した時の処理
	/// </summary>
	private void EventDiaCommonClose()
	{
		// Calling ChangeTab with the current tab redraws the grid, the receive button and the
		// no-present label from the rebuilt lists.
		this.diaCommon.close (string.Empty);
		this.objBlock.SetActive (false);
		this.ChangeTab (this.nowTab);
	}
	
	#endregion

	#region late add title2013.04.1

	/// <summary>
	/// 全て受け取る
	/// </summary>
	void ReceiveAllItem(){
		// Entry point for receive-all. It shows the menu and starts filtering and sending the
		// request.
		OpenReceiveAllMenu();
	}

	/// <summary>
	/// 全て受け取るメニューを閉じる
	/// </summary>
	void ButtonReceiveAllClose(){
		// Resets every total, the page state, the flags, the warnings and the monster list, so the
		// next receive-all starts from zero.
		_allTicket.text = "0";
		_allGold.text = "0";
		_allCrystal.text = "0";
		_allFriendPoint.text = "0";
		_allFeverKey.text = "0";

		_allUpgrade1.text = "0";
		_allUpgrade2.text = "0";
		_allUpgrade3.text = "0";
		_allEvolution1.text = "0";
		_allEvolution2.text = "0";
		_allEvolution3.text = "0";

		_maxPage = 0;
		_currentPage = 0;

		_isMonsterBoxFull = false;
		_isStoneFull = false;
		_warningMonster.gameObject.SetActive(false);
		_warningStone.gameObject.SetActive(false);

		_monsterIndex.Clear();

		// Pages are only hidden, not destroyed. SetReceiveMonster finds them again by their page_i
		// names and reuses them.
		if(_cardPage != null){
			foreach(GameObject page in _cardPage){
				page.SetActive(false);
			}
		}
		_cardGroup.SetActive(false);
		_cardPage = null;

		_receiveMenu.SetActive(false);
	}

	/// <summary>
	/// 全受け取りメニュー初期化
	/// </summary>
	void InitReceiveAllMenu(){
		// Caches the receive-all menu parts. Child names must match the hierarchy exactly, because
		// each lookup is a plain FindChild.
		_receiveMenu = this.gameObject.transform.FindChild("receive_all_window").gameObject;

		_dataGroup = _receiveMenu.transform.FindChild("receive_data_group").gameObject;
		_cardGroup = _receiveMenu.transform.FindChild("receive_monster_group").gameObject;
		_pageWindow = _receiveMenu.transform.FindChild("page_window").gameObject;
		_connectingWindow = _receiveMenu.transform.FindChild("connecting_window").gameObject;

		_allTicket = _dataGroup.transform.FindChild("label_value_ticket").GetComponent<UILabel>();
		_allGold = _dataGroup.transform.FindChild("label_value_gold").GetComponent<UILabel>();
		_allCrystal = _dataGroup.transform.FindChild("label_value_crystal").GetComponent<UILabel>();
		_allFriendPoint = _dataGroup.transform.FindChild("label_value_friendpoint").GetComponent<UILabel>();
		_allFeverKey = _dataGroup.transform.FindChild("label_value_feverkey").GetComponent<UILabel>();

		_allUpgrade1 = _dataGroup.transform.FindChild("label_value_upgrade01").GetComponent<UILabel>();
		_allUpgrade2 = _dataGroup.transform.FindChild("label_value_upgrade02").GetComponent<UILabel>();
		_allUpgrade3 = _dataGroup.transform.FindChild("label_value_upgrade03").GetComponent<UILabel>();
		_allEvolution1 = _dataGroup.transform.FindChild("label_value_evolution01").GetComponent<UILabel>();
		_allEvolution2 = _dataGroup.transform.FindChild("label_value_evolution02").GetComponent<UILabel>();
		_allEvolution3 = _dataGroup.transform.FindChild("label_value_evolution03").GetComponent<UILabel>();

		_warningStone = _dataGroup.transform.FindChild("lable_stone_warning").GetComponent<UILabel>();
		_warningMonster = _receiveMenu.transform.FindChild("lable_monster_warning").GetComponent<UILabel>();

		//初期化
		_allTicket.text = "0";
		_allGold.text = "0";
		_allCrystal.text = "0";
		_allFriendPoint.text = "0";
		_allFeverKey.text = "0";
		
		_allUpgrade1.text = "0";
		_allUpgrade2.text = "0";
		_allUpgrade3.text = "0";
		_allEvolution1.text = "0";
		_allEvolution2.text = "0";
		_allEvolution3.text = "0";

		InitConstText();
		
		// Every part starts hidden. OpenReceiveAllMenu, SetReceiveAllMenu and ResponseGifts decide
		// what to show later.
		_dataGroup.SetActive(false);
		_cardGroup.SetActive(false);
		_pageWindow.SetActive(false);
		_connectingWindow.SetActive(false);
		_warningMonster.gameObject.SetActive(false);
		_warningStone.gameObject.SetActive(false);

		_receiveMenu.SetActive(false);
	}

	/// <summary>
	/// 文章を設定
	/// </summary>
	void InitConstText(){
		// タイトル
		_receiveMenu.transform.FindChild("lable_const_title").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("INFO_title_present");
		// 閉じるボタン
		_receiveMenu.transform.FindChild("button_receive_close").FindChild("label_close").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("DIA_btn_text02");

		// Each caption is this prefix, a space, the item name and " : ". The value labels set
		// elsewhere hold only the numbers.
		string text_const = Share.get().dataTableManager.GetString("RANK_MAIN_CONST_GET");
		// 受け取るもの
		_dataGroup.transform.FindChild("label_const_ticket").GetComponent<UILabel>().text = text_const + " " + Share.get().dataTableManager.GetString("HOME_08002_missionTest9") + " : ";
		_dataGroup.transform.FindChild("label_const_gold").GetComponent<UILabel>().text = text_const + " " + Share.get().dataTableManager.GetString("HOME_08002_missionTest7") + " : ";
		_dataGroup.transform.FindChild("label_const_crystal").GetComponent<UILabel>().text = text_const + " " + Share.get().dataTableManager.GetString("HOME_08002_missionTest3") + " : ";
		_dataGroup.transform.FindChild("label_const_friendpoint").GetComponent<UILabel>().text = text_const + " " + "FP" + " : ";
		_dataGroup.transform.FindChild("label_const_feverkey").GetComponent<UILabel>().text = text_const + " " + "FEVER KEY" + " : ";
	}

	/// <summary>
	/// 通信開始
	/// </summary>
	void OpenReceiveAllMenu(){
		// The connecting window stays visible until SetReceiveAllMenu or ResponseGifts switches to
		// the result view.
		_receiveMenu.SetActive(true);
		_connectingWindow.SetActive(true);

		SetReceiveAllMenu();
	}

	/// <summary>
	/// プレゼントを検索して受け取るプレゼントのインフォIDを抽出
	/// </summary>
	void SetReceiveAllMenu(){
		// With no presents the method returns immediately and leaves the menu as
		// OpenReceiveAllMenu set it.
		if(listPresent.Count == 0)
			return;

		// Only presents accepted below are staged, so presents that were skipped stay in the list
		// after success.
		listDeleteStok.Clear();
		string idArray = string.Empty;

		int count = listPresent.Count;
		int totalMonster = 0;

		// Current card count and box capacity. A monster present is accepted only while the card
		// count plus the monsters counted so far stays within capacity.
		int cardCount = Utility.monsterCardCount();
		int boxMax = Share.get().param.user.box;

		int addUpgradeStone1 = 0;
		int addUpgradeStone2 = 0;
		int addUpgradeStone3 = 0;
		int addEvolutionStone1 = 0;
		int addEvolutionStone2 = 0;
		int addEvolutionStone3 = 0;

		// Cleared on every call, unlike _isStoneFull.
		_isMonsterBoxFull = false;

		for(int i=0; i<count; i++){
			switch(listPresent[i].itemType){
			case 6:
				// totalMonster counts every monster present, including skipped ones. With 48 cards
				// and a box of 50, the first two fit (49 and 50) and the third gives 51, so it is
				// skipped and the flag is set.
				totalMonster ++;
				if(cardCount + totalMonster > boxMax){
					_isMonsterBoxFull = true;
				}else{
					idArray = idArray + listPresent[i].infoId.ToString() + ",";
					listDeleteStok.Add(listPresent[i].infoId);
				}
				break;
			case 9:
				// Each stone present is added tentatively, checked against 999, and taken back if
				// it overflows. With 990 owned and presents of 5, 5 and 3, the first fits (995),
				// the second is rejected (1000), and the third still fits (998).
				addUpgradeStone1 += listPresent[i].itemNum;
				if(Share.get().param.user.upgradeStone1 + addUpgradeStone1 <= 999)
				{
					idArray = idArray + listPresent[i].infoId.ToString() + ",";
					listDeleteStok.Add(listPresent[i].infoId);
				}else{
					addUpgradeStone1 -= listPresent[i].itemNum;
					_isStoneFull = true;
				}
				break;
			case 10:
				addUpgradeStone2 += listPresent[i].itemNum;
				if(Share.get().param.user.upgradeStone2 + addUpgradeStone2 <= 999)
				{
					idArray = idArray + listPresent[i].infoId.ToString() + ",";
					listDeleteStok.Add(listPresent[i].infoId);
				}else{
					addUpgradeStone2 -= listPresent[i].itemNum;
					_isStoneFull = true;
				}
				break;
			case 11:
				addUpgradeStone3 += listPresent[i].itemNum;
				if(Share.get().param.user.upgradeStone3 + addUpgradeStone3 <= 999)
				{
					idArray = idArray + listPresent[i].infoId.ToString() + ",";
					listDeleteStok.Add(listPresent[i].infoId);
				}else{
					addUpgradeStone3 -= listPresent[i].itemNum;
					_isStoneFull = true;
				}
				break;
			case 12:
				addEvolutionStone1 += listPresent[i].itemNum;
				if(Share.get().param.user.evolutionStone1 + addEvolutionStone1 <= 999)
				{
					idArray = idArray + listPresent[i].infoId.ToString() + ",";
					listDeleteStok.Add(listPresent[i].infoId);
				}else{
					addEvolutionStone1 -= listPresent[i].itemNum;
					_isStoneFull = true;
				}
				break;
			case 13:
				addEvolutionStone2 += listPresent[i].itemNum;
				if(Share.get().param.user.evolutionStone2 + addEvolutionStone2 <= 999)
				{
					idArray = idArray + listPresent[i].infoId.ToString() + ",";
					listDeleteStok.Add(listPresent[i].infoId);
				}else{
					addEvolutionStone2 -= listPresent[i].itemNum;
					_isStoneFull = true;
				}
				break;
			case 14:
				addEvolutionStone3 += listPresent[i].itemNum;
				if(Share.get().param.user.evolutionStone3 + addEvolutionStone3 <= 999)
				{
					idArray = idArray + listPresent[i].infoId.ToString() + ",";
					listDeleteStok.Add(listPresent[i].infoId);
				}else{
					addEvolutionStone3 -= listPresent[i].itemNum;
					_isStoneFull = true;
				}
				break;
			// Types without a limit are always accepted.
			default:
				idArray = idArray + listPresent[i].infoId.ToString() + ",";
				listDeleteStok.Add(listPresent[i].infoId);
				break;
			}
		}

		if(idArray != string.Empty){
			// Removes the trailing comma: "12,15," becomes "12,15". The reply is handled by
			// ResponseGifts.
			idArray = idArray.Substring(0, idArray.Length - 1);
			NetUtility.sendGetGifts (this.gameObject, "ResponseGifts", idArray);
		}else{
			// When nothing was accepted, no request is sent. The totals stay at zero and only the
			// warnings explain why.
			_connectingWindow.SetActive(false);
			_dataGroup.SetActive(true);
			_cardGroup.SetActive(false);
			_pageWindow.SetActive(false);

			if(_isMonsterBoxFull == true){
				_warningMonster.gameObject.SetActive(true);
				_warningMonster.text = Share.get().dataTableManager.GetString("MONSTER_BOX_FULL");
			}

			if(_isStoneFull == true){
				_warningStone.gameObject.SetActive(true);
				_warningStone.text = Share.get().dataTableManager.GetString("POST_ALL_WARNING_STONE");
			}
		}
	}

	/// <summary>
	/// 一つのページに表示するモンスターの数と総数から、最大ページ数と現在のページを設定
	/// </summary>
	public void SetMaxPage(){
		// Ten cards per page. For example, 23 monsters give Ceiling(2.3) = 3 pages, and 0 monsters
		// give 0 pages with the page window hidden.
		_maxPage = (int)System.Math.Ceiling(_monsterIndex.Count/10f);
		_currentPage = 0;

		if(_maxPage <= 0){
			_pageWindow.SetActive(false);
		}
	}

	/// <summary>
	/// ページを設定する
	/// </summary>
	void SetPageLabel(int current, int max){
		// Shows the page as "current / max", with current given 1-based by UpdateCardPage.
		UILabel page = _pageWindow.transform.FindChild("label_page").GetComponent<UILabel>();
		page.text = current.ToString() + " / " + max.ToString();
	}

	/// <summary>
	/// モンスターカードのページの表示非表示を設定でページ送り
	/// </summary>
	void UpdateCardPage(){
		// Only the page at _currentPage is active, so changing _currentPage and calling this
		// method flips the page.
		for(int i=0; i<_maxPage; i++){
			if(i == _currentPage){
				_cardPage[i].SetActive(true);
			}else{
				_cardPage[i].SetActive(false);
			}
		}

		SetPageLabel(_currentPage + 1, _maxPage);
	}

	/// <summary>
	/// インデックスの総数からページ毎に表示、非表示するカードの設定
	/// </summary>
	void SetReceiveMonster(){
		// The template page is found by name and kept hidden. Real pages are clones of it placed
		// under the same parent.
		GameObject base_page = _cardGroup.transform.FindChild("page_origin").gameObject;
		int count = 0;

		// Sized from _maxPage, so SetMaxPage must run first. Zero pages gives an empty array.
		_cardPage = new GameObject[_maxPage];

		_cardGroup.SetActive(true);
		base_page.SetActive(false);

		for(int i=0; i<_maxPage; i++){
			//カードページが未生成か既存かを判定し、生成or取得
			if(_cardGroup.transform.FindChild("page_" + i) == null){
				_cardPage[i] = RaldanoUtility.clone(base_page, base_page.transform.parent, true);
				_cardPage[i].name = "page_" + i.ToString();
				_cardPage[i].SetActive(true);
			}else{
				_cardPage[i] = _cardGroup.transform.FindChild("page_" + i).gameObject;
			}

			// Each page has card_0 to card_9. count runs across pages, so page 1 shows monsters 10
			// to 19, and leftover slots on the last page are hidden.
			for(int j=0; j<10; j++){
				string cardName = "card_" + j.ToString();
				Transform card = _cardPage[i].transform.FindChild(cardName);

				if(count < _monsterIndex.Count){
					card.gameObject.SetActive(true);

					UITexture monster = card.GetComponent<UITexture>();
					// The card's scale is saved before the texture is set and written back
					// afterwards, so the card keeps its laid-out size.
					Vector3 pos = monster.transform.localScale;

					Utility.setCardTexture(monster, _monsterIndex[count].id);

					monster.transform.localScale = pos;

					count ++;

					card.gameObject.SetActive(true);
				}else{
					card.gameObject.SetActive(false);
				}
			}
		}

		UpdateCardPage();

		// Hides the template again after the pages are built from it.
		base_page.SetActive(false);
	}

	/// <summary>
	/// Builds a MonsterCard from the gift JSON fields and appends it to _monsterIndex. Only id is
	/// read later, by SetReceiveMonster.
	/// </summary>
	void AddMonsterIndex(JSONObject json){
		MonsterCard card = new MonsterCard();
		
		card.clear();
		card.serialId = NetUtility.GetFieldLong(json, "serial_id");
		card.id = NetUtility.getFieldInt(json, "monster_id");
		card.exp = NetUtility.getFieldInt(json, "exp");
		card.newFlg = NetUtility.getFieldInt(json, "new");

		_monsterIndex.Add(card);
	}

	/// <summary>
	/// 左矢印でページ送り
	/// </summary>
	public void ButtonLeftPage(){
		// Wraps backward: from page 0 it goes to the last page, _maxPage - 1.
		_currentPage --;
		_currentPage = (_currentPage < 0) ? _maxPage - 1 : _currentPage;

		UpdateCardPage();
	}

	/// <summary>
	/// 右矢印でページ送り
	/// </summary>
	public void ButtonRightPage(){
		// Wraps forward using the remainder. With 3 pages, page index 2 goes to 0.
		_currentPage = (_currentPage + 1) % _maxPage;

		UpdateCardPage();
	}

	/// <summary>
	/// プレゼントを渡すサーバーのレスポンス
	/// </summary>
	private void ResponseGifts()
	{
		// Handles the receive-all reply with the same status rules as ResponseInfo, plus running
		// totals and monster pages.
		RaldanoNetwork network = Share.get().network;
		bool bError        = false;
		
		if (network.getStatus () == 1) {
			JSONObject json   = new JSONObject (network.textUTF8());
			int        status = NetUtility.getStatus (json);

			switch (status) {
			case 0:
				// Switches from the connecting window to the result view, and shows the warnings
				// recorded by SetReceiveAllMenu.
				_connectingWindow.SetActive(false);
				_dataGroup.SetActive(true);
				_pageWindow.SetActive(true);

				if(_isMonsterBoxFull == true){
					_warningMonster.gameObject.SetActive(true);
					_warningMonster.text = Share.get().dataTableManager.GetString("MONSTER_BOX_FULL");
				}

				if(_isStoneFull == true){
					_warningStone.gameObject.SetActive(true);
					_warningStone.text = Share.get().dataTableManager.GetString("POST_ALL_WARNING_STONE");
				}

				JSONObject info;
				if (null != (info = json.GetField ("gifts"))) {
					// Totals cover only this response. Each value label is rewritten with the
					// running sum for its type after each gift.
					int nTicketCount = 0;
					int nGoldCount = 0;
					int nCrystalCount = 0;
					int nPointCount = 0;
					int nTokenCount = 0;
					int nFeverCount = 0;
					int totalUpgradeStone1 = 0;
					int totalUpgradeStone2 = 0;
					int totalUpgradeStone3 = 0;
					int totalEvolutionStone1 = 0;
					int totalEvolutionStone2 = 0;
					int totalEvolutionStone3 = 0;

					foreach(JSONObject w in info.list){
						int type = NetUtility.getFieldInt(w, "type");
						// Monster gifts go into the user's cards through Utility.addMonster and
						// are also recorded for the thumbnail pages.
						if(type == 6){
							Utility.addMonster(w.GetField("gift"));
							AddMonsterIndex(w.GetField("gift"));
						}else{
							int gift = NetUtility.getFieldInt (w, "gift");					
							// 現在所持している物に加算する。
							switch (type) {						
							case 1:
								Share.get().param.user.gold          += gift; 
								nGoldCount += gift;
								_allGold.text = nGoldCount.ToString();
								break;
							case 2:
								Share.get().param.user.friendPoint   += gift; 
								nPointCount += gift;
								_allFriendPoint.text = nPointCount.ToString();
								break;
							case 3:
								Share.get().param.user.crystal       += gift; 
								nCrystalCount += gift;
								_allCrystal.text = nCrystalCount.ToString();
								break;
							case 4:
								Share.get().param.user.pvpPoint      += gift; 
								nTicketCount += gift;
								break;
							case 5:
								Share.get().param.user.pvpTicket     += gift; 
								nTokenCount += gift;
								_allTicket.text = nTokenCount.ToString();
								break;
							case 8:
								Share.get().param.user.feverKey      += gift; 
								nFeverCount += gift;
								_allFeverKey.text = nFeverCount.ToString();
								break;
							case 9:
								Share.get().param.user.upgradeStone1 += gift; 
								totalUpgradeStone1 += gift;
								_allUpgrade1.text = totalUpgradeStone1.ToString();
								break;
							case 10:
								Share.get().param.user.upgradeStone2 += gift; 
								totalUpgradeStone2 += gift;
								_allUpgrade2.text = totalUpgradeStone2.ToString();
								break;
							case 11:
								Share.get().param.user.upgradeStone3 += gift; 
								totalUpgradeStone3 += gift;
								_allUpgrade3.text = totalUpgradeStone3.ToString();
								break;
							case 12:
								Share.get().param.user.evolutionStone1 += gift; 
								totalEvolutionStone1 += gift;
								_allEvolution1.text = totalEvolutionStone1.ToString();
								break;
							case 13:
								Share.get().param.user.evolutionStone2 += gift; 
								totalEvolutionStone2 += gift;
								_allEvolution2.text = totalEvolutionStone2.ToString();
								break;
							case 14:
								Share.get().param.user.evolutionStone3 += gift; 
								totalEvolutionStone3 += gift;
								_allEvolution3.text = totalEvolutionStone3.ToString();
								break;
							default: bError = false; break;
							}
							
							// 全般を更新する。
							Utility.tab().headerParam();
						}
					}

					// The page count comes from _monsterIndex, so it must be computed before the
					// pages are built.
					SetMaxPage();
					SetReceiveMonster();
				}
				
				// 取得したらインフォを削除で、削除をキック
				for (int i = 0; i < this.listDeleteStok.Count; i ++) {
					for (int j = 0; j < Share.get().param.informationsList.Count; j ++) {
						if (this.listDeleteStok[i] == (int)((Information)Share.get().param.informationsList[j]).infoId) {
							Share.get().param.informationsList.RemoveAt (j);
						}
					}
				}
				this.UpdateList();
				break;
			case 23:		// 精査
				this.diaCommon.open (Share.get().dataTableManager.GetString ("NET_title")
				                     , Share.get().dataTableManager.GetString ("NET_error")
				                     , this.gameObject, "EventDiaCommonClose"
				                     , BaseDialog.Label.ok, BaseDialog.Pivot.Center);			
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);	//エラー
				break;
			case 2:
			case 3:
			case 22:
			case 25:
			case 99:
				Share.get().alertDialog (status);
				return;
			default:
				bError = true;
				break;
			}
		} else {
			bError = true;
		}
		
		// On success, EventDiaCommonClose redraws the tab behind the menu. The receive-all menu
		// stays open until ButtonReceiveAllClose.
		if (!bError) {
			this.EventDiaCommonClose ();
		} else {
			this.diaCommon.open (Share.get().dataTableManager.GetString ("NET_title")
			                     , Share.get().dataTableManager.GetString ("NET_error")
			                     , this.gameObject, "EventDiaCommonClose"
			                     , BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);	//エラー
		}
	}

	#endregion
}
