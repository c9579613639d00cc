/*
 * Runs a monster screen where the player drags one card into a target drop root and up to ten
 * cards into material slots, then pays gold to send them to the server as one grow request. The
 * material slots are shown five at a time. Awake finds the child components by name, and init
 * wires the buttons and resets both selections to -1. After each drag, dragEnd reads the drop
 * roots back into _kyoukaTargetIdx and _kyoukaIdx. setKyoukaParam derives the price and preview
 * from those fields, CheckButtonEnable and gouseiButton gate the request, and dialogButton sends
 * it. responseGrow applies the reply, removes the used materials, then fades into a prefab whose
 * controller calls AfterGacha and then DeleteGathaObj.
 */
using UnityEngine;

//-----------------------------------------
/// <summary>
/// 強化
/// </summary>
//-----------------------------------------
public class MenuMonster_kyouka : BasePage
{
    //-----------------------------------------
    /// <summary>
    /// ダイアログに渡すメッセージ情報
    /// </summary>
    //-----------------------------------------
    class Msg
    {
        /// <summary>
        /// Values stored in _msg so dialogButton knows what the shared system dialog is showing
        /// when its button message arrives. NetConnect has no case in dialogButton, so a message in
        /// that state leaves the dialog open.
        /// </summary>
        public const int KyoukaKakunin = 0;	//強化確認
        public const int KyoukaOK = 1;		//強化OK
        public const int KyoukaNG = 2;		//強化失敗
        public const int NetConnect = 100;	//通信メッセージダイアログ
        public const int NetError = 101;	//通信エラー
    }

    /// <summary>
    /// Paging of the material slots, not of the owned-card list. current is zero-based, and max is
    /// the slot count divided by five.
    /// </summary>
    struct Page
    {
        public int current;				//現在ページ
        public int max;					//最大ページ
    }

    RaldanoBackButton _backButton;			//戻るボタン
    MenuMonster _monster;
    UserDrag _userDrag;					//モンDディスプレイ
    CellMonster_kyouka _kyouka;			//モンスター強化
    PageDrop _pageDrop;					//モンスター強化リストデッキ
    Page _page;							//ページの状態
    Dialog _dialog;						//システムダイアログ
    DialogMonster _dialogMonster;		//Ｄ詳細ダイアログ
	/// <summary>
	/// Serial of the card in the target drop root, or -1 when empty. dragEnd sets it from the
	/// dropped card's tagZ, and it is sent as the target of the grow request.
	/// </summary>
	long _kyoukaTargetIdx;
	/// <summary>
	/// Ten material slots holding card serials, with -1 meaning empty. Slot page p covers indices
	/// p*5 to p*5+4, and the array length sets _page.max.
	/// </summary>
	long [] _kyoukaIdx = new long[10];
	/// <summary>
	/// Selects the branch dialogButton takes; it is set before every _dialog.open on this page.
	/// </summary>
	int _msg;							//ダイアログ用のメッセージ情報
	/// <summary>
	/// Gold cost set by setKyoukaParam as target level × 100 × material count. responseGrow
	/// subtracts it from the user's gold after a successful reply.
	/// </summary>
	int _price;							//強化料金

	/// <summary>
	/// Instance created in KyoukaObjLoad and destroyed in DeleteGathaObj.
	/// </summary>
	GameObject kyoukaObj;				//ガチャ演出ゲームオブジェクト
	/// <summary>
	/// Found in responseGrow and reused by AfterGacha for the fade back out.
	/// </summary>
	FadeOut fo;							//フェードアウト

	/// <summary>
	/// Lets the one-time setup at the top of init run only on the first call; later init calls skip
	/// it.
	/// </summary>
	bool _initAwake = false;

    void Awake()
    {
        // Children are matched by GameObject name across the whole hierarchy, and a later match
        // overwrites an earlier one. If a name is absent, that field stays null and its awake call
        // below throws.
        Transform[] array = gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform child in array)
        {
            switch (child.name)
            {
            case "_KYOUKA":
                _kyouka = child.gameObject.GetComponent<CellMonster_kyouka>();
                break;
            case "UserDrag":
                _userDrag = child.gameObject.GetComponent<UserDrag>();
                break;
            case "Card_sozai":
                _pageDrop = child.gameObject.GetComponent<PageDrop>();
                break;
            }
        }
        _kyouka.awake();
        _userDrag.awake();
        _pageDrop.awake();
        _backButton = Utility.addBackButton(gameObject);
    }

	/// <summary>
	/// Set for half a second after a back press is handled, so that a second press in that window
	/// returns early. AndroidBackKeyInit clears it.
	/// </summary>
	bool androidBackKey = false;
	//-----------------------------------------
	/// <summary>
	/// 毎フレーム呼ばれる。
	/// </summary>
	//-----------------------------------------
	void Update()
	{
		// アンドロイドのバックキー設定
		if( Application.platform == RuntimePlatform.Android && Input.GetKeyUp( KeyCode.Escape ) )
		{
			if( androidBackKey ){
				return;
			}
			// The back key is handled only while the monster page manager reports page 1 and
			// tutorialFlg equals 100; otherwise this method ignores the press.
			if( Utility.monster().pageMgr().getPage() != 1 || Share.get().save.tutorialFlg != 100 ){
				return;
			}

			// 他のページアクティブ時呼ばれないように
			// ダイアログチェック
			if( _dialog != null && _dialog.gameObject.activeSelf ) {
				// The object returned by cancel() is passed to dialogButton, the same handler the
				// system dialog's buttons call. The 0.5 s Invoke releases the latch.
				androidBackKey = true;
				Invoke( "AndroidBackKeyInit", 0.5f );
				dialogButton( _dialog.cancel() );
				return;
			} else if( _dialogMonster != null && _dialogMonster.gameObject.activeSelf ) {
				androidBackKey = true;
				Invoke( "AndroidBackKeyInit", 0.5f );
				// dialogMonsterButton closes the detail dialog whatever object it receives, and
				// then restores input.
				dialogMonsterButton( _dialogMonster.cancel() );
				return;
			}
		}
	}

	//-----------------------------------------
	/// <summary>
	/// アンドロイドバックキーされたてのタイミングで抑制
	/// </summary>
	//-----------------------------------------
	void AndroidBackKeyInit()
	{
		androidBackKey = false;
	}

    void Start()
    {
		// Fills the static labels once from the data table.
		InitText_MenuMonster_kyouka();
    }

	public override void init()
	{

		// First call only: builds the card list, hides dropRoot5 and routes the grow button to
		// gouseiButton.
		if (! _initAwake ) {
			_userDrag.create();
			_pageDrop.dropRoot5.setEnable(false);
			RaldanoNGUIUtility.setActive(_pageDrop.dropRoot5.gameObject, false);
			RaldanoNGUIUtility.setButtonMessage(_kyouka.gouseiBtn, gameObject, "gouseiButton");
			_initAwake = true;
		}
		_backButton.clear();

		//
		// 初期化順序大事
		//
		
		_monster = Utility.monster();
		
		// フッターを下に移動
		_monster.dispObjMoveDown();
		
		// ヘッダを上に移動
		Utility.tab().headerMoveUp();
		
		// 戻るボタンセット
		_monster.setBackButton(true, gameObject, "backButton");
		
		// ソートボタンセット
		_monster.setSortButton(true, gameObject, "sortButton");
		
		// シートに表示するモンDを作成
		_monster.setPageTitleName(true, 1);
		
		// カードリストセットアップ
		_userDrag.setUp(gameObject);
		
		// システムダイアログ
		_dialog = Utility.dialog();
		
		// Ｄダイアログ
		_dialogMonster = Utility.dialogMonster();
		
		// ボタン設定
		RaldanoNGUIUtility.setButtonMessage(_kyouka.leftBtn, gameObject, "leftButton");
		RaldanoNGUIUtility.setButtonMessage(_kyouka.rightBtn, gameObject, "rightButton");
		RaldanoNGUIUtility.setButtonMessage(_userDrag.leftBtn(), gameObject, "pageLeftButton");
		RaldanoNGUIUtility.setButtonMessage(_userDrag.rightBtn(), gameObject, "pageRightButton");
		
		// モンDリストをセットし、ソート、カード情報更新
		_userDrag.setMaxPage((Utility.monsterCardCount() / _userDrag.cardList().getCount()) + (((Utility.monsterCardCount() % _userDrag.cardList().getCount()) != 0) ? 1 : 0));
		_userDrag.monsterList();
		sort();
		_monster.setSortLabel();
		
		// 素材選択リストの初期化
		for (int i = 0; i < _kyoukaIdx.Length; ++i) {
			// Every material slot starts empty on each init, so selections never survive leaving
			// the page.
			_kyoukaIdx[i] = -1;
		}
		// 強化対象リストの初期化
		_kyoukaTargetIdx = -1;
		
		// ドロップルート設定
		_kyouka.dropRootKyouka.setCard(false);
		// Each _dropAttrNG is rebuilt as a bit mask. The target root gets 2, each material root
		// gets 4, and the owned-card list gets 1 and 4, a value of 5. What each bit blocks is
		// decided inside the drop classes.
		_kyouka.dropRootKyouka._dropAttrNG = 0;
		_kyouka.dropRootKyouka._dropAttrNG |= 2;
		for (int i = 0; i < _pageDrop.dropRoot.Length; ++i) {
			_pageDrop.dropRoot[i]._dropAttrNG = 0;
			_pageDrop.dropRoot[i]._dropAttrNG |= 4;
		}
		_userDrag.move = 2;
		_userDrag.dropAttrNG = 0;
		_userDrag.dropAttrNG |= 1;
		_userDrag.dropAttrNG |= 4;
		_userDrag.setPage(0);
		_userDrag.cardList().setTouch(true);
		_userDrag.pageUpdate(_monster.getLabel(), true);
		
		// ボタンのテクスチャを非表示（透明）になるよう設定
		_userDrag.cardList().setTexEnabledHide();
		
		// Gold is set before CheckButtonEnable runs below, because that method compares the values
		// shown in _kyouka.
		_kyouka.setPrice(0);
		// 所持金
		_kyouka.setGold(Share.get().param.user.gold);
		// 進化
		_kyouka.setLevelUp(false, 0);
		// ゲージリセット
		_kyouka.setExpBarReset();
		// 選択ステータスリセット
		setKyoukaParam(-1);
		
		// ページ設定
		_page.current = 0;
		// 10 slots / 5 per page gives 2 slot pages.
		_page.max = _kyoukaIdx.Length / 5;
		_kyouka.setPage(_page.current + 1, _page.max);
		// ページ毎のリスト更新
		pageUpdate();
		// オマケ
		CheckButtonEnable();
	}

	public override void didInit()
	{
		// Turns on the card textures, monster buttons and footer colliders that stay hidden or
		// disabled while init runs.
		_userDrag.cardList().setTexEnabledShow();
		_monster.setButtonCollider(true);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
	}

    public override void exit()
    {
        _monster.dispObjMoveDown();
        _monster.setBackButton(false, gameObject, "backButton");
        _monster.setSortButton(false, gameObject, "sortButton");
    }

	/// <summary>
	/// Each label is reached by a fixed FindChild path. If the prefab hierarchy differs, the
	/// chained call throws.
	/// </summary>
	void InitText_MenuMonster_kyouka(){


		((_kyouka).transform.FindChild("btn_kyouka").FindChild("btn_kyouka_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString("MONS_btn_kyouka"); 
		((_kyouka).transform.FindChild("_FIELD_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString ("RACE_num_a_field");
		((_kyouka).transform.FindChild("_LV_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString ("RACE_num_a_lv");
		((_kyouka).transform.FindChild("_MAXLV_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString ("RACE_num_a_maxlv");
		((_kyouka).transform.FindChild("_SPEED_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString ("RACE_friend_base");
		((_kyouka).transform.FindChild("text_exp_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString ("RACE_num_a_exp");
		((_kyouka).transform.FindChild("text_kyouka_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString ("MONS_text00");
		((_kyouka).transform.FindChild("text_sozai_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString ("MONS_text01");
		((_kyouka).transform.FindChild("kyouka_G").FindChild("ownedG_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString ("MONS_text_ownedG");
		((_kyouka).transform.FindChild("kyouka_G").FindChild("requiedG_Label").GetComponent<UILabel>()).text = Share.get().dataTableManager.GetString ("MONS_text_requiedG");
	}


    //-----------------------------------------
    /// <summary>
    /// 戻るボタンが押された
    /// </summary>
    //-----------------------------------------
    void backButton()
    {
        // While either dialog is open, the back press is swallowed and the page stays.
        if (Utility.dialog().isOpen() || Utility.dialogMonster().isOpen())
        {
            _backButton.clear();
            return;
        }
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
        _monster.pageMgr().moveRight(0, 1);
        // Disables the monster buttons' colliders after starting the page move. didInit is where
        // this page turns them back on.
        _monster.setButtonCollider(false);
    }

    //-----------------------------------------
    /// <summary>
    /// 強化ボタンが押された
    /// </summary>
    //-----------------------------------------
    void gouseiButton()
    {
		// モンスターの選択がない場合は強化ボタンを押しても何も反応なし
		if( _kyoukaTargetIdx == -1 ){
			// Returns before any card lookup, because the level checks below look up the card by
			// _kyoukaTargetIdx.
			return;
		}
		// Gチェック
		if( Share.get().param.user.gold < _price ){
			// Checks run in a fixed order: gold, a MaxLv of 1, level at MaxLv, then materials. The
			// first failure opens a single OK dialog with KyoukaNG, which dialogButton simply
			// closes while restoring input.
			_msg = Msg.KyoukaNG;
			setBoxCollider(false);
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03018_grow_ng_money"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			return;
		}
		// 強化可能チェック 進化後で!
		if( isMonsterLevelMax1() ){
			_msg = Msg.KyoukaNG;
			setBoxCollider(false);
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03018_grow_ng_sinka"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			return;
		}
		// Lvチェック
		if( isMonsterLevelMax() ){
			_msg = Msg.KyoukaNG;
			setBoxCollider(false);
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03018_grow_ng_limit"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			return;
		}
		// 素材Ｄチェック
		if( isKyoukaList() == false ){
			_msg = Msg.KyoukaNG;
			setBoxCollider(false);
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03018_grow_ng_sozai"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			return;
		}
		// 強化確認ダイアログ
		_msg = Msg.KyoukaKakunin;
		setBoxCollider(false);
		_dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03018_grow_kakunin"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
    }

    //-----------------------------------------
    /// <summary>
    /// ソートボタンが押された
    /// </summary>
    //-----------------------------------------
    void sortButton()
    {
        _monster.sortButton();
        // sort redraws both lists and the slots after the label changes.
        sort();
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
    }

    //-----------------------------------------
    /// <summary>
    /// ページ左矢印ボタンが押された
    /// </summary>
    //-----------------------------------------
    void leftButton()
	{
		_page.current--;
		if (_page.current < 0)
		{
			// Wraps around. With max 2, pressing left on page 0 goes to page 1.
			_page.current = _page.max - 1;
		}
		_kyouka.setPage(_page.current + 1, _page.max);
		// Every redraw path on this page repeats this call before calling pageUpdate and
		// deckUpdate.
		_userDrag.cardMessagedragEnd(gameObject, "dragEnd", "dragStart");

		_userDrag.pageUpdate(_monster.getLabel(), true);
		
		// Shows the five slots of the new slot page.
		deckUpdate();
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
	}

    //-----------------------------------------
    /// <summary>
    /// ページ右矢印ボタンが押された
    /// </summary>
    //-----------------------------------------
    void rightButton()
	{
		_page.current++;
		if (_page.current > _page.max - 1)
		{
			// From the last slot page, pressing right wraps to page 0.
			_page.current = 0;
		}
		_kyouka.setPage(_page.current + 1, _page.max);
		_userDrag.cardMessagedragEnd(gameObject, "dragEnd", "dragStart");

		_userDrag.pageUpdate(_monster.getLabel(), true);
		
		deckUpdate();
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
	}

    //-----------------------------------------
    /// <summary>
    /// ユーザーデッキページ左矢印ボタンが押された
    /// </summary>
    //-----------------------------------------
    void pageLeftButton(GameObject obj)
    {
        // With one page or fewer, the owned-card list cannot scroll, so the press is ignored.
        if (_userDrag.getMaxPage() <= 1)
            return;

        _userDrag.leftButton();
        _userDrag.pageUpdate(_monster.getLabel(), true);
		// Unlike the other redraws, pageUpdate passes false to _userDrag.pageUpdate.
		pageUpdate();
    }

    //-----------------------------------------
    /// <summary>
    /// ユーザーデッキページ右矢印ボタンが押された
    /// </summary>
    //-----------------------------------------
    void pageRightButton(GameObject obj)
    {
        if (_userDrag.getMaxPage() <= 1)
            return;

        _userDrag.rightButton();
        _userDrag.pageUpdate(_monster.getLabel(), true);
		pageUpdate();
    }

    //-----------------------------------------
    /// <summary>
    /// シスダイボタンが押された
    /// </summary>
    //-----------------------------------------
	void dialogButton(GameObject obj)
	{
		bool close = false;
		
        // ダイアログのメッセージによって処理振り分け
    	switch (_msg) {
    	case Msg.KyoukaKakunin:
    		if(_dialog.isOK(obj)){
    			// Serials of the filled slots are joined with commas. For example, slots {12, -1,
    			// 40, -1…} give "12,40,", and the Trim below makes it "12,40".
    			string strSozai = string.Empty;
    			// 選択中の強化素材取得
    			for (int i = 0; i < _kyoukaIdx.Length; ++i) {
    				if( _kyoukaIdx[i] != -1 ){
    					strSozai = strSozai + string.Empty + _kyoukaIdx[i] + ",";
    				}
    			}
				// 通信メッセージダイアログ
				_msg = Msg.NetConnect;
                // This dialog has no buttons. It stays until responseGrow closes it on success or
                // reopens the dialog with another message.
                _dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
				strSozai = strSozai.Trim( new char[] {','} );
                // The reply is handled by responseGrow on this object.
                NetUtility.sendMonsterGrow(gameObject, "responseGrow", _kyoukaTargetIdx, strSozai);
				// Input stays off for the whole request and the effect that follows; it is
				// restored only through a dialog close or DeleteGathaObj.
				setBoxCollider(false);
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
    		}
    		else if (_dialog.isCancel(obj))
    		{
    			close = true;
    		}
    		break;

    	case Msg.KyoukaOK:
    		close = true;
    		break;

    	case Msg.KyoukaNG:
    		close = true;
    		break;

    	case Msg.NetError:
    		close = true;
    		break;
    	}
    	
    	// ダイアログを閉じる
    	if (close)
    	{
    		// Closing restores input, which also re-evaluates the grow button.
    		_dialog.close(string.Empty);
			setBoxCollider(true);
    	}
	}

	void dialogMonsterButton(GameObject obj)
	{
		_dialogMonster.close(string.Empty);
		setBoxCollider(true);
	}
	
	//-----------------------------------------
	/// <summary>
	/// カードボタンコライダーセット
	/// </summary>
	//-----------------------------------------
	void setBoxCollider(bool flag)
	{
		// Toggles the footer, monster buttons, slot arrows, grow button, list arrows and card
		// touch together, so a dialog blocks them all.
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
		Utility.monster().setButtonCollider(flag);
		RaldanoNGUIUtility.setBoxCollider(_kyouka.leftBtn.gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_kyouka.rightBtn.gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_kyouka.gouseiBtn.gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_userDrag.leftBtn().gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_userDrag.rightBtn().gameObject, flag);
		_userDrag.cardList().setTouch(flag);
		if (flag)
		{
			// Re-enabling also reruns CheckButtonEnable, because the target, gold or materials may
			// have changed while input was off.
			CheckButtonEnable();
		}
	}
	
	//-----------------------------------------
	/// <summary>
	/// モンスターリストのソートを行う
	/// </summary>
	//-----------------------------------------
	private void sort()
	{
	    _monster.setSortLabel();
		
		// The monster label picks the list sort mode through a fixed table: 4→0, 3→1, 0→2, 1→3,
		// 2→4. Any other label leaves the order unchanged.
		switch (_monster.getLabel())
		{
		case 4:	_userDrag.monsterListSort(0);	break;
		case 3:	_userDrag.monsterListSort(1);	break;
		case 0:	_userDrag.monsterListSort(2);	break;
		case 1:	_userDrag.monsterListSort(3);	break;
		case 2:	_userDrag.monsterListSort(4);	break;
		}
		_userDrag.cardMessagedragEnd(gameObject, "dragEnd", "dragStart");

		_userDrag.pageUpdate(_monster.getLabel(), true);
		
		deckUpdate();
	}

	//-----------------------------------------
	/// <summary>
	/// ページ毎のリストを更新する
	/// </summary>
	//-----------------------------------------
	void pageUpdate()
	{
		_userDrag.cardMessagedragEnd(gameObject, "dragEnd", "dragStart");
		_userDrag.pageUpdate(_monster.getLabel(), false);
		deckUpdate();
	}
	
	//-----------------------------------------
	/// <summary>
	/// デッキを更新する
	/// </summary>
	//-----------------------------------------
	void deckUpdate()
	{
		// Redraws the current slot page from _kyoukaIdx, then clears and rebuilds the target slot.
		_pageDrop.deckUpdate(_page.current, _kyoukaIdx, _userDrag);

		long[] srcIdx = new long[1];
		int[] dstIdx = new int[1];
		_kyouka.dropRootKyouka.setCard(false);
		srcIdx[0] = _kyoukaTargetIdx;
		// Maps the target serial to its position in the sorted owned-card list. The card is placed
		// back in the target root only when that position is not -1.
		Utility.convIndex(srcIdx, dstIdx, _userDrag.arrayList());
		// カードが下に戻ってる場合
		if (dstIdx[0] != -1)
		{
			// Splits the position into list page and index. At 10 cards per page, position 23 is
			// page 2, index 3.
			int page = dstIdx[0] / _userDrag.cardList().getCount();
			int idx = dstIdx[0] % _userDrag.cardList().getCount();
			_userDrag.prePageClone(dstIdx);
			_userDrag.cardList().getCardPage(page).getCard(idx).setDropRootPos(_kyouka.dropRootKyouka);
		}
    }


    //-----------------------------------------
    /// <summary>
    /// ドロップ終了したＤの情報を更新する
    /// </summary>
    //-----------------------------------------
    private void dragEnd(GameObject obj)
	{
		bool drop = false;
		
		// ページ毎のリスト更新
		int idx = _page.current * 5;
        TestDrag drag = obj.GetComponent<TestDrag>();
        // When isDargCancel is true, the dragged card's detail dialog opens and no selection is
        // reread.
        if (drag.isDargCancel())
        {
			_dialogMonster.open(string.Empty, string.Empty, gameObject, "dialogMonsterButton");
			Utility.monsterDialogParam(_dialogMonster, Utility.findMonsterCard(drag.tagZ).id, Utility.getMonsterLevel(drag.tagZ));
			setBoxCollider(false);
			return;
        }

		// ドロップ後のカードの位置をチェックし、ページの変更があれば更新
		for (int i = 0; i < _pageDrop.dropRoot.Length; ++i)
		{
			// A disabled root keeps whatever its slot held before.
			if(_pageDrop.dropRoot[i].isEnable() == false)
			{
				continue; 
			}
			drop = false;
			// The first TestDrag found under the root decides the slot, and a tagZ of -1 counts as
			// empty.
			foreach (Transform child in _pageDrop.dropRoot[i].gameObject.GetComponentsInChildren<Transform>())
			{
				drag = child.gameObject.GetComponent<TestDrag>();
				if (drag != null)
				{
					if (drag.tagZ != -1)
					{
						_kyoukaIdx[idx + i] = drag.tagZ;
						drop = true;
					}
					break;
				}
			}
			if (drop == false)
			{
				_kyoukaIdx[idx + i] = -1;
			}
		}
		
		// 強化対象モンスターカードチェック
		if (_kyouka.dropRootKyouka.isEnable())
		{
			foreach (Transform child in _kyouka.dropRootKyouka.gameObject.GetComponentsInChildren<Transform>())
			{
				drag = child.gameObject.GetComponent<TestDrag>();
				drop = false;
				if (drag != null)
				{
					if (drag.tagZ != -1)
					{
						_kyoukaTargetIdx = drag.tagZ;
						drop = true;
					}
					break;
				}
			}
		}
		if (drop == false)
		{
			_kyoukaTargetIdx = -1;
		}
		
		// Price and preview are recomputed after every drop.
		setKyoukaParam(_kyoukaTargetIdx);
		CheckButtonEnable();
    }

	void CheckButtonEnable(){

		bool enable = true;

		if( _kyoukaTargetIdx == -1 ){
			enable = false;
		}
		// Compares the gold and price shown in _kyouka rather than the user's gold, so setGold and
		// setPrice must have run first.
		if( _kyouka.gold.Value < _kyouka.price.Value ){
			enable = false;
		}
		if (isKyoukaList () == false) {
			enable = false;
		}

		if (enable) {
			_kyouka.imgBtn.isEnabled = true;
		} else {
			_kyouka.imgBtn.isEnabled = false;
		}
	}

	//-----------------------------------------
	/// <summary>
	/// 番号をもとにステータスをセットする
	/// </summary>
	//-----------------------------------------
	void setKyoukaParam(long idx)
	{
		// Two passes: the materials give count and totalExp, then the target fills the preview.
		int count = 0;
		int totalExp = 0;
		// 素材はいくつあるのか&トータル経験値の算出
		_price = 0;
		for (int i = 0; i < _kyoukaIdx.Length; ++i) {
			if( _kyoukaIdx[i] != -1 ){
				MonsterCard card = Utility.findMonsterCard(_kyoukaIdx[i]);
				MONSTER_DATA monster = Share.get().dataTableManager.monsterTable[card.id];
				// Writes the recomputed level back into the shared card object, which
				// isMonsterLevelMax later reads.
				card.level = Utility.getMonsterLevel(monster.ExpType, card.exp, monster.MaxLv);
				// Each material adds CompositionExp × its level. Two materials with CompositionExp
				// 50 at levels 3 and 2 add 150 + 100 = 250.
				totalExp += monster.CompositionExp * card.level;
				count++;
			}
		}
		// 選択中ならパラメーターも
		if (idx != -1)
		{
			MonsterCard card = Utility.findMonsterCard(idx);
			MONSTER_DATA monster = Share.get().dataTableManager.monsterTable[card.id];
			card.level = Utility.getMonsterLevel(monster.ExpType, card.exp, monster.MaxLv);
			// Life and speed are derived from the table min and max, MaxLv and the level.
			card.life = Utility.getLevelParamTekitou(monster.LifeMin, monster.LifeMax, monster.MaxLv, card.level);
			card.speed = Utility.getLevelParamTekitou(monster.SpeedMin, monster.SpeedMax, monster.MaxLv, card.level);
			
			_kyouka.setLevel(card.level, monster.MaxLv);
			_kyouka.setSpeed(card.speed);
			_kyouka.setLife(card.life);

			// A level 7 target with 3 materials costs 7 × 100 × 3 = 2100 gold; with no materials
			// it costs 0.
			_price = card.level * 100 * count;
			// レベルマックスなら経験値は表示しない。
			if( card.level >= monster.MaxLv ){
				// 最大に見せておく
				int maxExp = Utility.getMonsterExp(monster.ExpType, card.level);
				// At the level cap, the bar shows full and previews no gain.
				_kyouka.setExp(maxExp, maxExp);
				_kyouka.addExp(0);
			}else{
				// Below the cap, the bar runs from the current exp toward the exp for the next
				// level, and addExp previews the materials' total.
				_kyouka.setExp(card.exp, Utility.getMonsterExp(monster.ExpType, card.level + 1));
				_kyouka.addExp(totalExp);
			}

			_kyouka.setPrice(_price);
			
		}
		else
		{
			// With no target, the preview is zeroed, and _price is still 0 from the reset above.
			_kyouka.setLevel(0, 0);
			_kyouka.setSpeed(0);
			_kyouka.setLife(0);
			_kyouka.setExp(0, 0);
			_kyouka.addExp(0);
			_kyouka.setPrice(_price);			
		}
	}

	bool isKyoukaList(){

		// 強化Ｄが選択されているかチェック
		if (_kyoukaTargetIdx == -1)
		{
			return false;
		}
		// 素材Ｄが選択されているかチェック
		for (int i = 0; i < _kyoukaIdx.Length; ++i) {
			if( _kyoukaIdx[i] != -1 ){
				return true;
			}
		}
		return false;
	}

	//-----------------------------------------
	/// <summary>
	/// 進化前の状態でＭＡＸに行っていないか
	/// </summary>
	//-----------------------------------------
	bool isMonsterLevelMax1()
	{
		MonsterCard card = Utility.findMonsterCard( _kyoukaTargetIdx );
		MONSTER_DATA monster = Share.get().dataTableManager.monsterTable[card.id];
		// Decided only by the table's MaxLv, not by the card's level.
		if( monster.MaxLv == 1 ){
			return true;
		}
		return false;
	}

	//-----------------------------------------
	/// <summary>
	/// ＭＡＸと比較
	/// </summary>
	//-----------------------------------------
	bool isMonsterLevelMax()
	{
		MonsterCard card = Utility.findMonsterCard( _kyoukaTargetIdx );
		MONSTER_DATA monster = Share.get().dataTableManager.monsterTable[card.id];
		// Exact equality with MaxLv, using the level from the last setKyoukaParam.
		if( card.level == monster.MaxLv ){
			return true;
		}

		return false;

	}

	void responseGrow()
	{
		RaldanoNetwork network = Share.get().network;
		bool net_ng = false;
		
		// Only a network status of 1 is parsed. Anything else falls through to the network error
		// dialog.
		if (network.getStatus() == 1)
		{
			// JSON解析
			JSONObject json = new JSONObject(network.textUTF8());
			int status = NetUtility.getStatus(json);
		
			// ステータスチェック
			switch (status)
			{
			case 0:
				// 正常
				int exp = NetUtility.getFieldInt(json, "exp");
				int result = NetUtility.getFieldInt(json, "result");
				
				long serial = 0;
				int totalExp = 0;
				JSONObject monsterObj = json.GetField("monster");
				// The returned exp replaces the local card's exp when the serial is found among
				// the owned cards.
				if (monsterObj != null)
				{
					serial = NetUtility.GetFieldLong(monsterObj, "serial_id");
					totalExp = NetUtility.getFieldInt(monsterObj, "exp");
					int cardIdx = Utility.findMonsterCardIdx(serial);
					if (cardIdx != -1)
					{
						MonsterCard card = Utility.getMonsterCard(cardIdx);
						card.exp = totalExp;
					}
				}
				
				// Results are stored in Share.get().param for later use.
				Share.get().param.getExp = exp;
				Share.get().param.totalExp = totalExp;
				Share.get().param.kyoukaResult = result;

				// 初期化
				for (int i = 0; i < Share.get().param.materialMonsterIDx.Length; ++i)
				{
					Share.get().param.materialMonsterIDx[i] = -1;
				}
				
				// 強化結果データを渡す
				Share.get().param.targetMonsterIDx = Utility.findMonsterCard(_kyoukaTargetIdx).id;
				
				int k = 0;
				// Walks _kyoukaIdx and packs the ids of found cards from the front. Slots {A, -1,
				// B} give the ids of A and B at 0 and 1.
				for (int i = 0; i < Share.get().param.materialMonsterIDx.Length; ++i)
				{
					if (Utility.findMonsterCard(_kyoukaIdx[i]) != null)
					{
						Share.get().param.materialMonsterIDx[k++] = Utility.findMonsterCard(_kyoukaIdx[i]).id;
					}
				}
				
				// 選択状態リストの解放
				for (int i = 0; i < _kyoukaIdx.Length; ++i)
				{
					if (_kyoukaIdx[i] != -1)
					{
						// Each serial's position is looked up again just before RemoveAt, so
						// shifts from earlier removals do not matter.
						int j = Utility.findMonsterCardIdx(_kyoukaIdx[i]);
						if (j != -1)
						{
							Share.get().param.monstersList.RemoveAt(j);
						}
						_kyoukaIdx[i] = -1;
					}
				}
				// The list is rebuilt after removal, and sort redraws the slots, which are now all
				// empty.
				_userDrag.monsterList();
				sort();
				_userDrag.pageUpdate(_monster.getLabel(), true);
				deckUpdate();
				
				_dialog.close(string.Empty);

				// Gold is deducted locally using the previewed _price and clamped at 0.
				Share.get().param.user.gold -= _price;

				if( Share.get().param.user.gold <= 0 ){
					Share.get().param.user.gold = 0;
				}

				_kyouka.setGold( Share.get().param.user.gold );
				Utility.tab().headerParam();
				_price = 0;
				_kyouka.setPrice( _price );
				
				fo = GameObject.Find("FadeOut").GetComponent<FadeOut>();
				// StartFade is given this object and KyoukaObjLoad as its callback. Input stays
				// off.
				fo.StartFade (true, gameObject, "KyoukaObjLoad");

				break;

			// Status 13 reuses the money message under KyoukaNG.
			case 13:
				// 強化失敗
				_msg = Msg.KyoukaNG;
				_dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03018_grow_ng_money"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				break;

			case 2:
			case 3:
			case 22:
			case 25:
			case 99:
				// その他エラー
				Share.get().alertDialog(status);
				return;

			default:
				// Any other status is treated as a network error.
				net_ng = true;
				break;
			}
		}
		else
		{
			net_ng = true;
		}
		
		// 通信エラーは確定でここに入ってくる
		if (net_ng)
		{
			_msg = Msg.NetError;
			_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}

	void KyoukaObjLoad(){
		// The camera is found before it is hidden and handed to the controller, along with
		// AfterGacha as the next method on this object.
		GameObject camera = GameObject.Find("Camera");

		GameObject obj = Resources.Load("prefab/MONSTER_COMPOSITION") as GameObject;
		kyoukaObj = Instantiate( obj, new Vector3( 0, 0, 0 ), Quaternion.identity ) as GameObject;
		MenuMonster_kyouka_move kyoukaObj_move = kyoukaObj.transform.FindChild("Controller").GetComponent<MenuMonster_kyouka_move>();
		kyoukaObj_move.NextObj = gameObject;
		kyoukaObj_move.NextMethod = "AfterGacha";		// ガチャ演出後次の処理
		kyoukaObj_move.NextCamera = camera;
		// Strips "(Clone)" so the instance has the prefab's name.
		kyoukaObj.name = kyoukaObj.name.Replace("(Clone)",string.Empty);
		camera.SetActive(false);

	}

	void AfterGacha(){

		// 選択ステータスリセット
		setKyoukaParam(_kyoukaTargetIdx);

		_userDrag.pageUpdate(_monster.getLabel(), true);
		deckUpdate();

		// ＮＧUIを透明に戻す
		_kyouka.resetAdd();

		fo.SetAlpha(false);
		// Fades back out and then calls DeleteGathaObj.
		fo.StartFade (false,gameObject , "DeleteGathaObj");
	}

	void DeleteGathaObj(){
		// Input returns only here, after the fade-out, and the effect instance is destroyed.
		setBoxCollider (true);
		Destroy (kyoukaObj);
	}
}
