/*
 * An ID-search page in the friend menu. searchButton parses the typed ID and sends a search
 * request, and responseFriendSearch shows the found user's name in an OK/Cancel dialog. On OK,
 * dialogButton sends the friend request, and responseFriendRequest reports the result. The _msg
 * field records which dialog is currently open, so the single "dialogButton" callback knows how to
 * react. _targetUserID and _targetUserName carry the searched user between the two network round
 * trips. Touch input is switched off while a dialog or request is pending and switched back on
 * when dialogButton closes a dialog.
 */
using UnityEngine;
using System;

public class MenuFriend_idsearch : BasePage
{
	// Msg
	private class Msg
	{
		/// <summary>
		/// Values stored in _msg right before each dialog opens, so dialogButton can tell which
		/// dialog sent the press.
		/// </summary>
		public const int Id_error	  = 0;
		public const int Friend		  = 50;
		public const int FriendRequest	 = 51;
		public const int NetConnect	 = 100;
		public const int NetError		= 101;
		public const int NetErrorCode	= 102;
	};

	private RaldanoBackButton _backButton;
	private MenuFriend _friend;
	private CellFriend_idsearch _cellIdsearch;
	private Dialog _dialog;

	private int _msg;

	private int _targetUserID;
	private string _targetUserName;
	
	// ----------------------------------------------------------------
	// 初期化
	// ----------------------------------------------------------------
	private void Awake()
	{
		// The cell component lives on this same GameObject and gets its awake call here, before
		// idLabel or searchBtn are read in init.
		_cellIdsearch = gameObject.GetComponent<CellFriend_idsearch>();
		_cellIdsearch.awake();
		
		_backButton = Utility.addBackButton(gameObject);
	}

	private void Start()
	{
		InitText_MenuFriend_idsearch ();
	}
	
	/// <summary>
	/// Debounce flag. It is set when Escape cancels a dialog and cleared 0.5 s later by
	/// AndroidBackKeyInit, so further Escape releases inside that window are ignored.
	/// </summary>
	private bool androidBackKey;
	
	private void Update()
	{
		//Android戻るキーの用意
		if( Application.platform  == RuntimePlatform.Android )
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				if(androidBackKey == false)
				{
					// Escape is ignored unless this is the current friend page and the tutorial
					// has finished.
					if (Utility.friend().pageMgr().getPage() != (int)MenuFriend.Page.idsearch)
					{
						return;
					}
					
					if(Share.get().save.tutorialFlg != Defines.TUTORIAL_END)
					{
						return;
					}
					
					// With no dialog showing, Escape does nothing here. With one showing, its
					// cancel button object is passed straight into dialogButton as if it had been
					// pressed.
					if (_dialog != null && _dialog.gameObject.activeSelf)
					{
						androidBackKey = true;
						Invoke ("AndroidBackKeyInit",0.5f);
						
						dialogButton (_dialog.cancel ());
					}
				}
			}
		}
	}
	
	// ----------------------------------------------------------------
	// 初期化
	// ----------------------------------------------------------------
	private void AndroidBackKeyInit()
	{
		androidBackKey = false;
	}
	
	// ----------------------------------------------------------------
	// 初期化
	// ----------------------------------------------------------------
	public override void init()
	{
		// Runs each time the page is shown: it clears back-button state, refetches the shared
		// dialog and friend menu, and wires the menu's back button to backButton.
		_backButton.clear();

		_dialog = Utility.dialog();
		
		_friend = Utility.friend();
		_friend.setPageTitleName(true, (int)MenuFriend.Page.idsearch);
		_friend.setBackButton(true, gameObject, "backButton");
		
		_friend.backButtonMoveIn();

		//初期化
		_cellIdsearch.idLabel.text = string.Empty;
		// The previous input is cleared, and the player's own user ID from save data is displayed.
		_cellIdsearch.setMyID(Share.get().save.userID);

		//ボタンメッセージ
		RaldanoNGUIUtility.setButtonMessage(_cellIdsearch.searchBtn, gameObject, "searchButton");
	}
	
	public override void didInit()
	{
		// Touch on this page, the footer and the friend menu buttons is enabled only once
		// initialization has finished.
		setBoxCollider(true);
	}
	
	// ----------------------------------------------------------------
	// 終了
	// ----------------------------------------------------------------
	public override void exit()
	{
	}
	
	// -------------------------------------------------------------
    // 一部ダイアログ指定部分の文言読み込み
    // -------------------------------------------------------------
    private  void InitText_MenuFriend_idsearch()
    {
		// ダイアログ指定部分
        Transform dialog_IDsearchObj = this.gameObject.transform.FindChild("dialog_IDsearch");

        // ●「マイID」
        Transform title_myID_LabelObj = dialog_IDsearchObj.FindChild("title_myID_Label");
        // Label texts come from the data table by key. The FindChild names must match the prefab
        // hierarchy, because a missing child gives a null Transform and the GetComponent call then
        // throws.
        UILabel title_myID_Label = title_myID_LabelObj.GetComponent<UILabel>();
        title_myID_Label.text = Share.get().dataTableManager.GetString("DIA_title_myID2");

		// ●「IDで検索」
        Transform title_IDsearch_LabelObj = dialog_IDsearchObj.FindChild("title_IDsearch_Label");
        UILabel title_IDsearch_Label = title_IDsearch_LabelObj.GetComponent<UILabel>();
        title_IDsearch_Label.text = Share.get().dataTableManager.GetString("DIA_title_IDsearch2");

		// ●「検　　索」
		Transform btn_search = dialog_IDsearchObj.FindChild("btn_search");
		Transform title_search_LabelObj = btn_search.FindChild("title_search_Label");
        UILabel title_search_Label = title_search_LabelObj.GetComponent<UILabel>();
        title_search_Label.text = Share.get().dataTableManager.GetString("DIA_title_search2");
    }

	// ----------------------------------------------------------------
	// 戻る
	// ----------------------------------------------------------------
	private void backButton()
	{
		// While either dialog is open, the press only clears back-button state. Otherwise the page
		// slides back to top and the friend menu buttons are disabled for the move.
		if (Utility.dialog().isOpen() || Utility.dialogMonster().isOpen()) 
		{
			_backButton.clear();
			return;
		}
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
		_friend.pageMgr().moveRight((int)MenuFriend.Page.top, (int)MenuFriend.Page.idsearch);
		_friend.setButtonCollider(false);
	}
	
	// ----------------------------------------------------------------
	// 検索
	// ----------------------------------------------------------------
	private void searchButton()
	{
		//Invitation_Work
		EventInvitationCheck();
		
		// EventInvitationCheck has just blanked the input field unless its text parses as an int.
		// The target is reset here so a failed parse never leaves the previous user in place.
		_targetUserID = -1;
		_targetUserName = string.Empty;
		
		// Input is locked before any branch. Every dialog opened from here relies on dialogButton
		// to unlock it on close.
		setBoxCollider(false);

		// 不整数値なら警告ダイアログ
		try
		{
			// Convert.ToInt32 throws FormatException for "" or "abc" and OverflowException for
			// "3000000000". Both land in the catch and show the invalid-ID dialog.
			_targetUserID = Convert.ToInt32(_cellIdsearch.idLabel.text);
		}
		catch (Exception)
		{
			_msg =  Msg.Id_error;
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("FRIEND_06100_id_ng"), gameObject, "dialogButton"
				, BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			return;
		}
		
		// The connecting dialog has no buttons (Label.none) and stays up until
		// responseFriendSearch closes it.
		_msg =  Msg.NetConnect;
		_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"),
				gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);

		// The server reply is delivered by method name to responseFriendSearch on this GameObject.
		NetUtility.sendFriendSearch(gameObject, "responseFriendSearch", _targetUserID);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
	}

	// ----------------------------------------------------------------
	// レスポンスメッセージ
	// ----------------------------------------------------------------
	private void responseFriendSearch()
	{
		RaldanoNetwork work = Share.get().network;
		
		// The connecting dialog is closed first on every outcome, before any result dialog is
		// opened.
		_dialog.close(string.Empty);

		// レスポンスの共通処理
		// -- ここから --
		if(work.getStatus() == RaldanoNetwork.OK){

			// JSONの読み込み
			JSONObject jsonObj = new JSONObject(work.textUTF8());
			
			int status = NetUtility.getStatus(jsonObj);
			
			switch(status){
			// 成功
			case (int)NetUtility.Status.ok:
				// 相手のユーザー名達
				JSONObject friend = jsonObj.GetField("friend");
				
				// 相手のユーザー名
				_targetUserName = NetUtility.getFieldStrDec(friend,"name");
				
				// Msg.Friend makes dialogButton treat OK as "send the friend request" and Cancel
				// as close.
				_msg = Msg.Friend;
				_dialog.open(string.Empty, _targetUserName + Share.get().dataTableManager.GetString("FRIEND_06100_friend_sinsei"), 
					gameObject, "dialogButton",
					BaseDialog.Label.ok,
					BaseDialog.Label.cancel,
					BaseDialog.Pivot.Center);
				break;
				
			// 不正なＩＤ
			case (int)NetUtility.Status.id_ng:
				_msg = Msg.Id_error;
				_dialog.open(string.Empty,  Share.get().dataTableManager.GetString("FRIEND_06014_id_ng"),
						gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
				
				break;
				
			// その他エラー
			case (int)NetUtility.Status.param_err 	:
			case (int)NetUtility.Status.auth_fail 	:
			case (int)NetUtility.Status.maintenance	:
			case (int)NetUtility.Status.force_update:
			case (int)NetUtility.Status.other		:
				// These statuses go to the shared alert dialog and return without setting _msg or
				// re-enabling this page's colliders.
				Share.get().alertDialog(status);
				return;
				
			// 上記以外
			default :
				// Any other status shows its raw number. For example, status 7 displays "code=7"
				// followed by a newline.
				_msg = Msg.NetError;
				
				string mes = string.Empty;
				mes += "code=" + status +"\n";
				
				_dialog.open(string.Empty,  mes,
						gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				break;
			}
		}else{
			
			// Reached when the transport itself failed, that is, the network status is not OK.
			_msg = Msg.NetError;
			
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_error"),
					gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
		// -- ここまで --
	}

	// ----------------------------------------------------------------
	// レスポンスメッセージ
	// ----------------------------------------------------------------
	private void responseFriendRequest()
	{
		RaldanoNetwork work = Share.get().network;
		
		// retry gathers transport failures and unrecognised statuses, so both end in the same
		// network-error dialog below.
		bool retry = false;

		_dialog.close(string.Empty);

		// レスポンスの共通処理
		// -- ここから --
		if(work.getStatus() == RaldanoNetwork.OK){

			// JSONの読み込み
			JSONObject jsonObj = new JSONObject(work.textUTF8());
			
			int status = NetUtility.getStatus(jsonObj);

			switch(status){
			// 成功
			case (int)NetUtility.Status.ok:
				
				_msg = Msg.FriendRequest;
				// The success text reuses _targetUserName, saved earlier by responseFriendSearch.
				_dialog.open(string.Empty, _targetUserName + Share.get().dataTableManager.GetString("FRIEND_06012_frined"), 
					gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				break;
				
			// リクエスト件数オーバー
			case (int)NetUtility.Status.friend_accept_over:
				// 申請相手の上限件数を超えた時
				_msg = Msg.NetError;

				// 該当の友達キー入力できないようにする
				_dialog.open(string.Empty,  Share.get().dataTableManager.GetString("FRIEND_LimitOver2"),
						gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);

				setBoxCollider (false);

				break;
				
			// リクエスト件数オーバー
			case (int)NetUtility.Status.friend_request_over:
				// 友達申請の送信上限件数を超えた時
				_msg = Msg.NetError;
				
				_dialog.open(string.Empty,  Share.get().dataTableManager.GetString("FRIEND_LimitOver"),
						gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				break;

			// その他エラー
			default :
				// default sits before the named cases, but C# switch order does not affect
				// matching, so those five statuses still reach alertDialog.
				retry = true;
				break;
			case (int)NetUtility.Status.param_err 	:
			case (int)NetUtility.Status.auth_fail 	:
			case (int)NetUtility.Status.maintenance	:
			case (int)NetUtility.Status.force_update:
			case (int)NetUtility.Status.other		:
				Share.get().alertDialog(status);
				return;
			}
		}else{
			retry = true;
		}
		
		if(retry){
			_msg = Msg.NetError;
			
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_error"),
					gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
		// -- ここまで --
	}

	/// <summary>
	/// The single callback for every dialog this page opens. It branches on _msg, and setting close
	/// closes the dialog and re-enables input.
	/// </summary>
	private void dialogButton(GameObject obj)
	{
		bool close = false;
		
		switch (_msg) {
			
			// 友達申請OKorCANCEL
			case Msg.Friend:
				// 友達申請
				if(_dialog.isOK(obj))
				{
					_msg =  Msg.NetConnect;
					_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"),
							gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
					
					NetUtility.sendFriendRequest(gameObject, "responseFriendRequest", _targetUserID);
					Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				}else if(_dialog.isCancel(obj))
				{
					//友達の申請しませんよ。
					Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
					close = true;
				}


				break;
				
			// 友達申請OK
			case Msg.FriendRequest:
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				close = true;
				break;
				
			// errorOK
			case Msg.Id_error:
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				close = true;
				break;
				
			case Msg.NetConnect:
				close = true;
				break;
				
			case Msg.NetError:
				close = true;
				break;
		}
		

		if(close) {
			_dialog.close(string.Empty);
			setBoxCollider(true);
		}
	}

	// ----------------------------------------------------------------
	// コリジョン切り替え
	// ----------------------------------------------------------------
	private void setBoxCollider (bool flag)
	{
		// Colliders on this page, the tab footer and the friend menu buttons are toggled together,
		// so nothing outside the dialog can be tapped while it is locked.
		RaldanoNGUIUtility.setBoxColliderInChildren (gameObject, flag);
		RaldanoNGUIUtility.setBoxColliderInChildren (Utility.tab ().footer (), flag);
		Utility.friend ().setButtonCollider (flag);
	}

	//Invitation_Work
	private void EventInvitationCheck()
	{
		// The input field is found at child path "IDsearch/form_IDsearch". Text that int.TryParse
		// accepts, such as "123" or "-5", is kept (ToLower leaves digits unchanged). Anything
		// else, such as "12a", is cleared to empty.
		UIInput _textUIInput = transform.Find("IDsearch/form_IDsearch").GetComponent<UIInput>();
		
		int input;
		if(int.TryParse(_textUIInput.text,out input))
		{
			_textUIInput.text = _textUIInput.text.ToLower();
			return;
		}
		_textUIInput.text = string.Empty;
	}
}
