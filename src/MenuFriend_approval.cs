/*
 * Shows pending friend requests and lets the player approve or refuse each one. init opens a
 * connecting dialog and requests the friend list. responseUserFriend fills _friendsList, and
 * makeList clones one CellFriend_btn row per request from a hidden template. Row buttons route to
 * approvalButton, refusalButton and cardTap, and the shared dialogButton handler uses _msg to tell
 * which dialog it is answering. A confirmed choice goes out through sendFriendCommit, and
 * responseFriendCommit moves approved friends into the shared friend list and rebuilds the rows.
 */
using UnityEngine;
using System.Collections;

public class MenuFriend_approval : BasePage
{
	/// <summary>
	/// Values for _msg. dialogButton has no NetConnect case, so presses on the connecting dialog do
	/// nothing.
	/// </summary>
	private class Msg
	{
		public const int FriendApproval = 0;
		public const int FriendApproval_ok = 1;
		public const int FriendApproval_none = 2;
		public const int FriendRefusal = 3;
		public const int FriendRefusal_ok = 4;
		public const int NetConnect = 100;
		public const int NetError = 101;
	}

	private RaldanoBackButton _backButton;
	private MenuFriend _friend;
	/// <summary>
	/// Hidden template row; makeList activates it only while cloning.
	/// </summary>
	private CellFriend_btn _cellBtn;
	private CellFriend_btn[] _cell;
	private Scroll _scroll;
	private System.Collections.ArrayList _friendsList = new System.Collections.ArrayList ();
	private Dialog _dialog;
	private DialogMonster _dialogMonster;
	/// <summary>
	/// Frame step after init. Values 1 and 2 delay the scroll reset in Update, while 0 and -1 leave
	/// Update with nothing to do there.
	/// </summary>
	private int _init;
	private int _msg;
	private int _targetUserID;
	private string _targetUserName;
	/// <summary>
	/// 1 for approve and 2 for refuse. It is sent with the commit request and read back in
	/// responseFriendCommit to choose the result dialog.
	/// </summary>
	private int _commitMode;
	/// <summary>
	/// Blocks repeated back-key handling until AndroidBackKeyInit clears it 0.5 seconds later.
	/// </summary>
	private bool androidBackKey;

	void Awake()
	{
		UIGrid grid = null;
		UIScrollBar sbar = null;

		foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
		{
			switch (child.name)
			{
				case "list":
					_scroll = child.gameObject.GetComponent<Scroll>();
					break;
				case "grid":
					grid = child.gameObject.GetComponent<UIGrid>();
					break;
				case "scr_friend":
					sbar = child.gameObject.GetComponent<UIScrollBar>();
					break;
				case "btn_a01":
					_cellBtn = child.gameObject.GetComponent<CellFriend_btn>();
					break;
			}
		}

		_backButton = Utility.addBackButton(gameObject);
		_scroll.attachComponent(grid, sbar);
		_cell = null;
		_init = 0;
		// The template stays hidden so only its clones are visible.
		RaldanoNGUIUtility.setActive(_cellBtn.gameObject, false);
	}

	// BasePageクラスからのオーバーライド用メソッド
	// ページに遷移した際に呼ばれるメソッド
	public override void init()
	{
		_backButton.clear();
		_friend = Utility.friend();
		_friend.setPageTitleName(true, MenuFriend.Page.approval);
		_friend.setBackButton(true, gameObject, "backButton");
		_friend.backButtonMoveIn();
		_dialog = Utility.dialog();
		_dialogMonster = Utility.dialogMonster();
		_scroll.init();

		// The connecting dialog stays up until responseUserFriend closes or replaces it.
		_msg = Msg.NetConnect;
		_dialog.open("", Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center );
		NetUtility.sendUserFriend(gameObject, "responseUserFriend");
		// Input stays blocked until a response arrives.
		setBoxCollider(false);
		_init = 1;
	}
	
	public override void didInit(){
	}

	// ページから遷移した際に呼ばれるメソッド
	public override void exit()
	{
		_init = 0;
	}

	private void Update()
	{
		// The scroll reset runs on the second Update after init, and setting _init to -1 stops it
		// from repeating.
		if (_init == 1) {
			_init++;
			return;
		}
		else if (_init == 2) {
			_scroll.init();
			_scroll.reposition();
			_init = -1;
		}

		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)) {
			// ページ遷移中は処理を行わない
			if (Utility.friend ().pageMgr ().getPage () != MenuFriend.Page.approval) {
				return;
			}
			if(androidBackKey){
				return;
			}
			// The back key is handled only when tutorialFlg equals 100.
			if (Share.get().save.tutorialFlg != 100) {
				return;
			}

			// The back key presses the open dialog's cancel button by sending that button's
			// configured message to its target, with the button as the argument.
			if ( _dialog != null && _dialog.gameObject.activeSelf) {
				androidBackKey=true;
				Invoke("AndroidBackKeyInit",0.5f);
				GameObject btnObj = _dialog.cancel ().GetComponent<UIButtonMessage> ().target;
				string methodname = _dialog.cancel ().GetComponent<UIButtonMessage> ().functionName;
				if( btnObj != null )
				{
					btnObj.SendMessage (methodname, _dialog.cancel ());
				}
			}
			else if (_dialogMonster != null && _dialogMonster.gameObject.activeSelf) {
				androidBackKey=true;
				Invoke("AndroidBackKeyInit",0.5f);
				GameObject btnObj = _dialogMonster.cancel ().GetComponent<UIButtonMessage> ().target;
				string methodname = _dialogMonster.cancel ().GetComponent<UIButtonMessage> ().functionName;
				if( btnObj != null )
				{
					btnObj.SendMessage (methodname, _dialogMonster.cancel ());
				}
			}
		}

	}

	private void AndroidBackKeyInit()
	{
		androidBackKey=false;
	}

	private void backButton()
	{
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);

		// While either dialog is open, the back press only clears _backButton and stays on the
		// page.
		if (_dialog.isOpen() || _dialogMonster.isOpen()) {
			_backButton.clear();
			return;
		}

		_friend.pageMgr().moveRight(MenuFriend.Page.top, MenuFriend.Page.approval);
		_friend.setButtonCollider(false);
	}

	private void approvalButton(GameObject obj)
	{
		// The pressed button is a direct child of its row. cell.no holds the user id that makeList
		// assigned.
		CellFriend_btn cell = obj.transform.parent.gameObject.GetComponent<CellFriend_btn>();
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
		_msg = Msg.FriendApproval;
		_targetUserName = cell.nameLabel.text;
		_targetUserID = cell.no;
		setBoxCollider(false);
		_dialog.open("", _targetUserName + Share.get().dataTableManager.GetString("FRIEND_06007_approval"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
	}

	private void refusalButton(GameObject obj)
	{
		CellFriend_btn cell = obj.transform.parent.gameObject.GetComponent<CellFriend_btn>();
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
		_msg = Msg.FriendRefusal;
		_targetUserName = cell.nameLabel.text;
		_targetUserID = cell.no;
		setBoxCollider(false);
		_dialog.open("", _targetUserName + Share.get().dataTableManager.GetString("FRIEND_06009_refusal"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
	}

	// ダイアログボタン(共通)
	private void dialogButton(GameObject obj)
	{
		// Cases that end a dialog set isClose, which closes it and restores input. OK on a
		// confirmation instead swaps in the connecting dialog and keeps input blocked.
		bool isClose = false;
		switch (_msg) {
			// フレンド承認ダイアログ
			case Msg.FriendApproval:
				if (_dialog.isOK(obj)) {
					_msg = Msg.NetConnect;
					_dialog.open("", Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center );
					_commitMode = 1;
					NetUtility.sendFriendCommit(gameObject, "responseFriendCommit" , _targetUserID, _commitMode);
					Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				}
				else if (_dialog.isCancel(obj)) {
					isClose = true;
					Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
				}
				break;

			// フレンド承認結果ダイアログ 搭乗者がいない
			case Msg.FriendApproval_none:
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				isClose = true;
				break;

			// フレンド承認結果ダイアログ 成功
			case Msg.FriendApproval_ok:
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				isClose = true;
				break;

			// フレンド承認拒否ダイアログ
			case Msg.FriendRefusal:
				if (_dialog.isOK(obj)) {
					_msg = Msg.NetConnect;
					_dialog.open("", Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center );
					_commitMode = 2;
					NetUtility.sendFriendCommit(gameObject, "responseFriendCommit" , _targetUserID, _commitMode);
					Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				}
				else if (_dialog.isCancel(obj)) {
					Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
					isClose = true;
				}
				break;

			// フレンド承認拒否結果ダイアログ
			case Msg.FriendRefusal_ok:
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				isClose = true;
				break;
		
			// Also used for the friend-limit result, so OK there just closes the dialog.
			case Msg.NetError:
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				isClose = true;
				break;
		}

		if (isClose) {
			_dialog.close("");
			setBoxCollider(true);
		}
	}
	
	// ダイアログボタン(ダイアログモンスター)
	private void dialogMonsterButton(GameObject obj)
	{
		_dialogMonster.close("");
		setBoxCollider(true);
	}

	private void cardTap(GameObject obj)
	{
		if (_dialogMonster.isOpen()) {
			return;
		}
		
		// The card button sits two levels below its row, hence parent.parent.
		CellFriend_btn cell = obj.transform.parent.parent.gameObject.GetComponent<CellFriend_btn>();
		setBoxCollider(false);
		_dialogMonster.open("", "", gameObject, "dialogMonsterButton");

		// The row's monster id and displayed rank value fill the dialog.
		Utility.monsterDialogParam (_dialogMonster, cell.monseterId, cell.rank.Value);
	}

	private void setBoxCollider(bool flag)
	{
		// Toggles the page, the footer and the menu's back button together while a dialog is
		// shown.
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, flag);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
		Utility.friend().setButtonCollider(flag);
	}

	private void makeList()
	{
		// Old clones are removed before the array is replaced; an empty list produces zero cells.
		BaseCell[] oldCells = _cell;
		Utility.removeCell(ref oldCells);

		_cell = new CellFriend_btn[_friendsList.Count];
		// The template is active only while cloning, so the clones start active, and it is hidden
		// again afterwards.
		RaldanoNGUIUtility.setActive(_cellBtn.gameObject, true);
		_scroll.cloneCell(_cellBtn.gameObject, _cell, new Vector3(0, 0, 0));
		for (int i = 0; i < _cell.Length; i++) {
			// Each row's buttons send to this page, and the handlers find the row again through
			// the pressed object's parents.
			RaldanoNGUIUtility.setButtonMessage(_cell[i].approvalBtn, gameObject, "approvalButton");
			RaldanoNGUIUtility.setButtonMessage(_cell[i].refusalBtn, gameObject, "refusalButton");
			RaldanoNGUIUtility.setButtonMessage(_cell[i].card.gameObject, gameObject, "cardTap");
			Friend list = (Friend)_friendsList[i];
			_cell[i].no = list.userId;
			_cell[i].monseterId = list.monsterId;
			_cell[i].setCard(_cell[i].monseterId);
			_cell[i].setRank (list.level);
			_cell[i].nameLabel.text = list.name;
			_cell[i].setTime(list.login_d);
			_cell[i].setLabel();
		}
		RaldanoNGUIUtility.setActive(_cellBtn.gameObject, false);
	}

	// 申請一覧のレスポンス
	private void responseUserFriend()
	{
		RaldanoNetwork network = Share.get().network;

		// Network status 1 means a response was received; any other value falls through to the
		// error dialog below.
		if (network.getStatus() == 1) {
			JSONObject jsonObj = new JSONObject(network.textUTF8());
			int status = NetUtility.getStatus(jsonObj);

			switch (status) {
				case 0:
					// This page's own list holds the requests (status 1).
					_friendsList.Clear();
					JSONObject friends = jsonObj.GetField("friends");
					if (friends != null) {
						foreach (JSONObject m in friends.list) {
							// Entries equal to Config.NET_NULL are skipped.
							if (m.ToString() != Config.NET_NULL) {
								Utility.addFriend(_friendsList, m, 1);
							}
						}
					}
					// Rows are rebuilt even when the list is empty, which clears earlier rows.
					makeList();
					if (_friendsList.Count == 0) {
						_msg = Msg.FriendApproval_none;
						_dialog.open("", Share.get().dataTableManager.GetString("FRIEND_06100_approval_none"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
					}
					else {
						_dialog.close("");
						setBoxCollider(true);
					}
					return;

				// These server statuses go to the shared alert, and the method returns without
				// closing the connecting dialog here.
				case 2:
				case 3:
				case 22:
				case 25:
				case 99:
					Share.get().alertDialog(status);
					return;
			}
		}

		// Reached on network failure or on any status not handled above.
		_dialog.close("");
		_msg = Msg.NetError;
		_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
	}

	private void responseFriendCommit()
	{
		RaldanoNetwork network = Share.get().network;
		bool throwErrorDialog = false;
		Friend addFriend;

		if (network.getStatus() == 1) {
			JSONObject jsonObj = new JSONObject(network.textUTF8());
			int status = NetUtility.getStatus(jsonObj);
			
			switch (status) {
				// 承認成功
				case 0:
					if (_commitMode == 1) {
						_msg = Msg.FriendApproval_ok;
						_dialog.open("", Share.get().dataTableManager.GetString("FRIEND_06008_approval_ok"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center );
						// The approved request is looked up by user id, given status 2 and added
						// to the shared friend list, whose new count updates the menu's number.
						addFriend = Utility.SearchFriendList(_friendsList, _targetUserID);
						if( addFriend != null ){
							addFriend.status = 2;
							Share.get().param.friendsList.Add(addFriend);
						}
						_friend.SetFriendNum( Share.get().param.friendsList.Count );
					}
					else {
						_msg = Msg.FriendRefusal_ok;
						_dialog.open("", Share.get().dataTableManager.GetString("FRIEND_06010_refusal_ok"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center );
					}
					// Both outcomes drop the request from this page's list and rebuild the rows.
					Utility.removeFriendList(_friendsList, _targetUserID);
					makeList();
					break;

				// フレンド上限超え
				case 17:
					_msg = Msg.NetError;
					_dialog.open("", Share.get().dataTableManager.GetString("FRIEND_LimitOver") , gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
					Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_011);
					break;

				case 2:
				case 3:
				case 22:
				case 25:
				case 99:
					Share.get().alertDialog(status);
					return;

				// Unknown statuses and failed requests share the generic network error dialog.
				default:
					throwErrorDialog = true;
					break;
			}
		}
		else {
			throwErrorDialog = true;
		}

		if (throwErrorDialog) {
			_dialog.close ("");
			_msg=Msg.NetError;
			_dialog.open (Share.get().dataTableManager.GetString ("NET_title"), Share.get().dataTableManager.GetString ("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}
}
