/*
 * The friend list page. Each init asks the server for the player's friends, refills the shared
 * friend list from the reply, and builds one cloned cell per friend in a scroll view. A cell's
 * release button asks for confirmation and sends a delete request; on success, the entry is
 * removed from the list and the cells are rebuilt. Tapping a cell's card opens a monster detail
 * dialog. _msg names the open dialog so dialogButton can react, and input stays locked while any
 * dialog or request is pending. _init drives a short per-frame sequence in Update that lays out
 * the scroll again two frames after init.
 */
using UnityEngine;
using System.Collections;

public class MenuFriend_list : BasePage
{
	// Msg
	private class Msg
	{
		public const int FriendDelete	 = 0;
		public const int FriendDelete_ok	 = 1;
		public const int FriendAapproval	 = 2;
		public const int FriendAapproval_ok  = 3;
		public const int FriendList_none	 = 4;
		public const int NetConnect	 = 100;
		public const int NetError		= 101;
	};
    private RaldanoBackButton _backButton;
    private MenuFriend _friend;
    private CellFriend_btn _cellBtn;
    /// <summary>
    /// Clones of the hidden template _cellBtn, one per friend, replaced on every makeList call.
    /// </summary>
    private CellFriend_btn[] _cell;
    private Scroll _scroll;
    private Dialog _dialog;
    private DialogMonster _dialogMonster;
	/// <summary>
	/// 0 means idle (also set by exit), 1 is set by init, 2 comes after the first Update, and -1
	/// follows the scroll relayout.
	/// </summary>
	private int _init;
	private int _msg;
	private int _targetUserID;
	private string _targetUserName;
    /// <summary>
    /// The same ArrayList object as Share.get().param.friendsList, so clearing, adding or removing
    /// here changes the shared list; makeList casts each element to Friend.
    /// </summary>
    private ArrayList _friendsList;

	private bool androidBackKey;

    // ----------------------------------------------------------------
    // 初期化
    // ----------------------------------------------------------------
    private void Awake()
    {
        UIGrid _uiGrid = null;
        UIScrollBar _uiScrollBar = null;
		// ----------------------------------------------------------------
		// ここは通信から取得
		// ----------------------------------------------------------------
	    _friendsList = Share.get().param.friendsList;

        // Children are matched by exact name, and if several share a name the last one visited
        // wins. A missing "list" or "btn_f01" leaves _scroll or _cellBtn null, and the calls just
        // below would then throw.
        foreach (Transform transform in this.gameObject.GetComponentsInChildren<Transform>())
        {
            switch (transform.name)
            {
                case "list":
                    _scroll = transform.gameObject.GetComponent<Scroll>();
                    break;
                case "grid":
                    _uiGrid = transform.gameObject.GetComponent<UIGrid>();
                    break;
                case "scr_friend":
                    _uiScrollBar = transform.gameObject.GetComponent<UIScrollBar>();
                    break;
               	case "btn_f01":
                    _cellBtn = transform.gameObject.GetComponent<CellFriend_btn>();
                    break;
            }
        }

        _backButton = Utility.addBackButton(gameObject);

        _scroll.attachComponent(_uiGrid, _uiScrollBar);

        _cell = null;
		_init = 0;

        // The template cell stays hidden and is shown only briefly while makeList clones it.
        RaldanoNGUIUtility.setActive(_cellBtn.gameObject, false);
    }

	// ----------------------------------------------------------------
	// 初期化
	// ----------------------------------------------------------------
	public override void init()
	{
		_backButton.clear();

        _friend = Utility.friend();
        _friend.setPageTitleName(true, (int)MenuFriend.Page.list);
        _friend.setBackButton(true, gameObject, "backButton");
        
        _friend.backButtonMoveIn();

		_dialog = Utility.dialog();
		_dialogMonster = Utility.dialogMonster();

		// リスト初期化
        _scroll.init();

		// Every init refetches the list. The buttonless connecting dialog and the locked input
		// remain until responseUserFriend runs.
		_msg = Msg.NetConnect;
		_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"),
					gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);

		// サーバへの問い合わせを開始
		NetUtility.sendUserFriend(gameObject, "responseUserFriend");
		setBoxCollider(false);

		_init = 1;
	}

	public override void didInit()
	{
	}

	// ----------------------------------------------------------------
	// 終了
	// ----------------------------------------------------------------
	public override void exit()
	{
		_init = 0;
	}

	private void Update()
	{
		// The first Update after init only moves _init to 2 and returns, which also skips the
		// Escape check for that frame. The next Update initializes and repositions the scroll
		// once, and -1 then stops the sequence.
		if (_init == 1) {
			_init = 2;
			return;
		} else if (_init == 2) {
			_scroll.init ();
			_scroll.reposition ();
			
			_init = -1;
		}

		//Android戻るキーの用意
        if( Application.platform  == RuntimePlatform.Android )
		{
            if(Input.GetKeyUp(KeyCode.Escape))
			{
                if (androidBackKey == false)
                {
                    if (Utility.friend().pageMgr().getPage() != (int)MenuFriend.Page.list)
                    {
                        return;
                    }

                    if (Share.get().save.tutorialFlg != Defines.TUTORIAL_END)
                    {
                        return;
                    }

                    // The regular dialog is checked before the monster dialog. Instead of calling
                    // dialogButton directly, the cancel button's UIButtonMessage target and
                    // function name are read and that message is sent with the button. This
                    // reaches whichever handler the dialog was opened with, such as
                    // dialogMonsterButton. A null target sends nothing, but the 0.5 s debounce
                    // still starts.
                    if (_dialog != null && _dialog.gameObject.activeSelf)
                    {
                        androidBackKey = true;
                        Invoke("AndroidBackKeyInit", 0.5f);

                        GameObject yesObj = _dialog.cancel();

                        string func = yesObj.GetComponent<UIButtonMessage>().functionName;
                        GameObject target = yesObj.GetComponent<UIButtonMessage>().target;

                        if (target != null)
                        {
                            target.SendMessage(func, yesObj);
                        }
                    }
                    else if (_dialogMonster != null && _dialogMonster.gameObject.activeSelf)
                    {
                        androidBackKey = true;
                        Invoke("AndroidBackKeyInit", 0.5f);

                        GameObject yesObj = _dialogMonster.cancel();

                        string func = yesObj.GetComponent<UIButtonMessage>().functionName;
                        GameObject target = yesObj.GetComponent<UIButtonMessage>().target;

                        if (target != null)
                        {
                            target.SendMessage(func, yesObj);
                        }
                    }
                }
			}
		}
	}
    
    private void AndroidBackKeyInit()
    {
        androidBackKey = false;
    }

    // ----------------------------------------------------------------
    // 戻る
    // ----------------------------------------------------------------
    private void backButton()
    {
		// The cancel sound plays even when an open dialog blocks the move back.
		Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_005);

        if (_dialog.isOpen () || _dialogMonster.isOpen ()) 
        {
            _backButton.clear();
            return;
        }

        _friend.pageMgr().moveRight((int)MenuFriend.Page.top, (int)MenuFriend.Page.list);
        _friend.setButtonCollider(false);
    }

    // ----------------------------------------------------------------
    // 解除
    // ----------------------------------------------------------------
    private void kaijoButton(GameObject obj)
    {
        // The release button must be a direct child of its CellFriend_btn object. Its name and
        // user ID (cell.no) are kept for the confirm text, for dialogButton and for
        // responseDelete.
        CellFriend_btn cell = obj.transform.parent.gameObject.GetComponent<CellFriend_btn>();

		_msg = Msg.FriendDelete;

		_targetUserName = cell.nameLabel.text;
		_targetUserID = cell.no;

		setBoxCollider (false);

		_dialog.open(string.Empty, _targetUserName + Share.get().dataTableManager.GetString("FRIEND_06005_kaijo"), 
			gameObject, "dialogButton",
			BaseDialog.Label.ok,
			BaseDialog.Label.cancel,
			BaseDialog.Pivot.Center);
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
    }

	// ----------------------------------------------------------------
	// dialogButton
	// ----------------------------------------------------------------
	private void dialogButton(GameObject obj)
	{
		bool close = false;

		switch (_msg) {
			// 削除
			case Msg.FriendDelete:
				// OK swaps in a connecting dialog and sends the delete request for _targetUserID;
				// input stays locked until responseDelete's result dialog is dismissed. Cancel
				// closes the dialog and unlocks input.
				if(_dialog.isOK(obj)){
					_msg =  Msg.NetConnect;
					_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"),
							gameObject, "dialogButton",
							BaseDialog.Label.none, BaseDialog.Pivot.Center);

					NetUtility.sendFriendDelete(gameObject, "responseDelete", _targetUserID);

					Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				//cancel
				}else if(_dialog.isCancel(obj)){
					Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
					close = true;
				}
				
				break;
				
			// 削除 OK
			case Msg.FriendDelete_ok:
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				close = true;
				break;
			
			// 一人もいない
			case Msg.FriendList_none:
				Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_004);
				close = true;
				break;
				
			// ネット通信エラー
			case Msg.NetError:
				Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_004);
				close = true;
				break;
				
		}
		
		// Only the listed cases unlock input. NetConnect has no case here, so a callback arriving
		// while connecting changes nothing.
		if(close == true){
			_dialog.close (string.Empty);
			setBoxCollider (true);
		}
	}

	// ----------------------------------------------------------------
	// dialogMonsterButton
	// ----------------------------------------------------------------
	private void dialogMonsterButton(GameObject obj)
	{
		// Any button on the monster dialog closes it and unlocks input.
		_dialogMonster.close (string.Empty);

		setBoxCollider(true);
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
	}
	
	// ----------------------------------------------------------------
	// カードをタップ
	// ----------------------------------------------------------------
	private void cardTap(GameObject obj)
	{
		// A card tap is ignored while the detail dialog is already open. The card button sits two
		// levels below its cell object.
		if(_dialogMonster.isOpen())
		{
			return;
		}
		
		CellFriend_btn cell = obj.transform.parent.parent.gameObject.GetComponent<CellFriend_btn>();

		setBoxCollider(false);

		// 詳細表示
		_dialogMonster.open(string.Empty, string.Empty, gameObject, "dialogMonsterButton");

		// 描画内容を更新～
		Utility.monsterDialogParam(_dialogMonster, cell.monseterId, cell.rank.Value);
	}

	// ----------------------------------------------------------------
	// コリジョン切り替え
	// ----------------------------------------------------------------
	private void setBoxCollider (bool flag)
	{
		RaldanoNGUIUtility.setBoxColliderInChildren (gameObject, flag);
		RaldanoNGUIUtility.setBoxColliderInChildren (Utility.tab ().footer (), flag);
		Utility.friend ().setButtonCollider (flag);
	}

	// ----------------------------------------------------------------
	// リスト作成
	// ----------------------------------------------------------------
    private void makeList( )
    {
		// 一度消して初期化！
		BaseCell[] oldCells = this._cell;
		// The local copy is passed by ref, so whatever removeCell assigns to it leaves _cell
		// untouched; _cell is replaced on the next line.
		Utility.removeCell(ref oldCells);

		// クローン作成
        _cell = new CellFriend_btn[_friendsList.Count];

        // The template is activated so the clones come out active, and it is hidden again after
        // the loop.
        RaldanoNGUIUtility.setActive(_cellBtn.gameObject, true);
		
        _scroll.cloneCell(_cellBtn.gameObject, _cell, new Vector3(0f, 0f, 0f));
       
        // Cell i is wired to both callbacks and filled from _friendsList[i]. With zero friends the
        // array is empty and the loop is skipped.
        for(int i=0; i<_cell.Length; i++){	// メッセージ作成
			RaldanoNGUIUtility.setButtonMessage(_cell[i].kaijoBtn, gameObject, "kaijoButton");
			RaldanoNGUIUtility.setButtonMessage(_cell[i].card.gameObject, gameObject, "cardTap");

			Friend data = (Friend)_friendsList[i];
						
            // no holds the friend's user ID, which kaijoButton later reads back as the delete
            // target.
            _cell[i].no = data.userId;
            _cell[i].monseterId  = data.monsterId;

			_cell[i].setCard(_cell[i].monseterId);
			_cell[i].setRank(data.level);
            _cell[i].nameLabel.text = data.name;
			_cell[i].setTime(data.login_d);	// ラベル↓
            _cell[i].setLabel();
        }
		
        RaldanoNGUIUtility.setActive(_cellBtn.gameObject, false);
    }

	// ----------------------------------------------------------------
	// レスポンスメッセージ（お友達一覧）
	// ----------------------------------------------------------------
	private void responseUserFriend()
	{
		RaldanoNetwork work = Share.get().network;

		if(work.getStatus() == RaldanoNetwork.OK){
			JSONObject jsonObj = new JSONObject(work.textUTF8());
			int status = NetUtility.getStatus(jsonObj);

			switch(status){
			case (int)NetUtility.Status.ok:
				// _friendsList is param.friendsList: refilled in place with the friends (status 2)
				_friendsList.Clear();
				JSONObject friends = jsonObj.GetField("friends");
				if(friends != null){
					foreach(JSONObject m in friends.list){
						// Entries whose text equals Config.NET_NULL are skipped.
						if(m.ToString() != Config.NET_NULL){
							Utility.addFriend(_friendsList, m, 2);
						}
					}
				}
				// The friend count in the menu is updated before the cells are rebuilt.
				_friend.SetFriendNum(_friendsList.Count);
				makeList();

				// An empty list shows the "no friends" dialog, whose FriendList_none case in
				// dialogButton closes it and unlocks input. Otherwise the connecting dialog is
				// closed directly here.
				if(_friendsList.Count == 0){
					_msg = Msg.FriendList_none;
					_dialog.open(string.Empty, Share.get().dataTableManager.GetString("FRIEND_06100_friend_none"), gameObject, "dialogButton",
						BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				}else{
					_dialog.close(string.Empty);
					setBoxCollider(true);
				}
				return;

			case (int)NetUtility.Status.param_err 	:
			case (int)NetUtility.Status.auth_fail 	:
			case (int)NetUtility.Status.maintenance	:
			case (int)NetUtility.Status.force_update:
			case (int)NetUtility.Status.other		:
				Share.get().alertDialog(status);
				return;
			}
		}

		// 通信エラー
		_dialog.close(string.Empty);
		// Reached on transport failure and also on any status other than ok and the five alert
		// statuses, because those cases return.
		_msg = Msg.NetError;
		_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"),
			gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
	}

	// ----------------------------------------------------------------
	// レスポンスメッセージ
	// ----------------------------------------------------------------
	private void responseDelete()
	{
		RaldanoNetwork work = Share.get().network;

		bool retry = false;
		
		// レスポンスの共通処理
		// -- ここから --
		if(work.getStatus() == RaldanoNetwork.OK){
			// json読み込み
			JSONObject jsonObj = new JSONObject(work.textUTF8());

			int status = NetUtility.getStatus(jsonObj);

			switch(status){
			// 成功
			case (int)NetUtility.Status.ok:
				_msg = Msg.FriendDelete_ok;

				// On success, the confirmation opens, the user is removed from the shared list by
				// ID, the count is updated and the cells are rebuilt. Input stays locked until
				// this dialog is dismissed.
				_dialog.open (string.Empty, _targetUserName + Share.get().dataTableManager.GetString ("FRIEND_06006_kaijo_ok"), gameObject, "dialogButton",
					BaseDialog.Label.ok, BaseDialog.Pivot.Center);

				// friendListから対象のID削除
				Utility.removeFriendList(_friendsList, _targetUserID);

				// 今のリストから友達数を設定
				_friend.SetFriendNum(_friendsList.Count);

				// リスト再作成
				makeList ();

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
			// 通信エラー
			_dialog.close(string.Empty);		// 一回閉じて
			
			_msg = Msg.NetError;
			
			_dialog.open(Share.get().dataTableManager.GetString("NET_title"), 
				Share.get().dataTableManager.GetString("NET_error"),
					gameObject, "dialogButton", 
					BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
		// -- ここまで --
	}
}
