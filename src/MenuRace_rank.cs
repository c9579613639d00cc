/*
 * Runs a rank menu made of five sub-pages (main, PvP race, fever race, ranking list, reward), held
 * in _basePage and indexed by the RankPage constants. init hides every sub-page, blocks touch
 * behind a connecting dialog and asks the server for the PvP state. resonseGetPvpState stores the
 * returned ranking state, rank, point and team, turns input back on and calls InitRank, which
 * shows the main sub-page. A sub-page change slides the outgoing page 1280 units off one side and
 * the incoming page in from the other side over 0.3 seconds. _currentRankUIState, which callers
 * set through SetCurrentState, decides what BackButton and SortButton do, and on Android Update
 * sends the Escape key to an open dialog, the schedule panel or BackButton.
 */
using UnityEngine;
using System.Text;
/// <summary>
/// Menu race_map.
/// </summary>

public class MenuRace_rank : BasePage {
	
    /// <summary>
    /// Sub-page roots are assigned in the inspector; BackButton and SortButton read
    /// MenuRace_rank_pvp from _pvpRaceUI, and Update looks for a "RankingSchedule" child under
    /// _mainUI.
    /// </summary>
    public GameObject _mainUI;
    public GameObject _pvpRaceUI;
    public GameObject _feverRaceUI;
    public GameObject _rankListUI;
    public GameObject _rewardUI;

    private Dialog _dialog;
    private MenuRace _race;

    //UIが配置されてるPage
    public class RankPage
    {
        /// <summary>
        /// These are indices into _basePage, with _max as its length; _none is -1, so
        /// TweenMoveOut's greater-than-_none check skips it and BackButton does nothing for it but
        /// play the sound.
        /// </summary>
        public const int _none = -1;
        public const int _main = 0;
        public const int _pvpRaceUI = 1;
        public const int _feverRaceUI = 2;
        public const int _rankListUI = 3;
        public const int _rewardUI = 4;
        public const int _max = 5;
    }

    /// <summary>
    /// BackButton passes BACK to MenuRace_rank_pvp.isSendOrder to ask whether the PvP page handles
    /// the back step itself.
    /// </summary>
    public enum NEXT_STEP
    {
        NONE,
        BACK,
        START,
    };

	/// <summary>
	/// PageList AutoSet.
	/// </summary>
    private BasePage[] _basePage = new BasePage[(int)RankPage._max];

	/// <summary>
	/// Current View Page (ようは現在置いているページ)
	/// </summary>
    public int _currentRankUIState = (int)RankPage._none;

    /// <summary>
    /// Out Page Setting (ようは移動で消えていくページ)
    /// </summary>
    private int _outPage = (int)RankPage._none;

    /// <summary>
    /// In Page Setting (ようは移動で現れるページ)
    /// </summary>
    private int _inPage = (int)RankPage._none;

	/// <summary>
	/// Branch Awake
	/// </summary>
    private bool _initAwake = false;

    /// <summary>
    /// This is set for 0.5 seconds after each handled Escape press, through Invoke of
    /// AndroidBackKeyInit, so another press inside that window is ignored.
    /// </summary>
    private bool androidBackKey = false;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() {
		// 静的UIはここで管理
		foreach( Transform child in this.gameObject.GetComponentsInChildren<Transform>() )
        {
            // Children are matched by name at any depth, and a name that is not found leaves its
            // slot null; SetActiveBasePage and InitRank touch every slot, so all five children
            // must exist.
            switch (child.name)
            {
                case "Main": _basePage[(int)RankPage._main] = child.gameObject.GetComponent<MenuRace_rank_main>(); break;
                case "Race_Pvp": _basePage[(int)RankPage._pvpRaceUI] = child.gameObject.GetComponent<MenuRace_rank_pvp>(); break;
                case "Race_Fever": _basePage[(int)RankPage._feverRaceUI] = child.gameObject.GetComponent<MenuRace_rank_fever>(); break;
                case "RankingList": _basePage[(int)RankPage._rankListUI] = child.gameObject.GetComponent<MenuRace_rank_ranking>(); break;
                case "Reward": _basePage[(int)RankPage._rewardUI] = child.gameObject.GetComponent<MenuRace_rank_reward>(); break;
            }
        }

        //  レースを取得
        _race = Utility.race();
	}
    private void Start()
    {
    }

	private void Update()
	{
		// Android バックキー
        if (Application.platform == RuntimePlatform.Android)
        {
            // Only the release of Escape is handled, and only when the platform is Android.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (androidBackKey)
                {
                    return;
                }
                // The back key is ignored unless save.tutorialFlg is exactly 100.
                if(Share.get().save.tutorialFlg != 100)
                {
                    return;
                }

                // An active dialog comes first: the key acts like its cancel button by sending
                // that button's UIButtonMessage function name to its target, with the cancel
                // object as the argument, and the page itself is left alone.
                if (Utility.dialog() != null && Utility.dialog().gameObject.activeSelf)
                {
                    string targetMethod = Utility.dialog().cancel().GetComponent<UIButtonMessage>().functionName;
                    GameObject targetObj = Utility.dialog().cancel().GetComponent<UIButtonMessage>().target;
                    if(targetObj != null)
                    {
                        targetObj.SendMessage(targetMethod, Utility.dialog().cancel());
                    }
                    androidBackKey = true;
                    Invoke("AndroidBackKeyInit", 0.5f);
                    return;
                }else if(Utility.dialogMonster() != null && Utility.dialogMonster().gameObject.activeSelf)
                {
                    // This is the same cancel forwarding for the monster dialog, checked only when
                    // the ordinary dialog is not active.
                    string targetMethod = Utility.dialogMonster().cancel().GetComponent<UIButtonMessage>().functionName;
                    GameObject targetObj = Utility.dialogMonster().cancel().GetComponent<UIButtonMessage>().target;
                    if (targetObj != null)
                    {
                        targetObj.SendMessage(targetMethod, Utility.dialogMonster().cancel());
                    }
                    androidBackKey = true;
                    Invoke("AndroidBackKeyInit", 0.5f);
                    return;
                }else if(_mainUI != null && _mainUI.transform.FindChild("RankingSchedule") != null)
                {
                    // If the schedule panel exists under _mainUI, the key closes it (ButtonClose
                    // destroys it) instead of leaving the page.
                    _mainUI.transform.FindChild("RankingSchedule").GetComponent<MenuRace_rank_eventschedule>().ButtonClose();
                    androidBackKey = true;
                    Invoke("AndroidBackKeyInit", 0.5f);
                    return;
                }
                // The lockout starts before BackButton, so it also covers presses made while the
                // page is sliding.
                androidBackKey = true;
                Invoke("AndroidBackKeyInit", 0.5f);
                BackButton();
            }

        }
	}

    private void AndroidBackKeyInit()
    {
        androidBackKey = false;
    }
	/// <summary>
	/// 初期化.
	/// </summary>
	public override void init()
    {
        // The dialog has no buttons (Label.none) and stays open until resonseGetPvpState closes
        // it.
        _dialog = Utility.dialog();
        _dialog.open(
            string.Empty,
            Share.get().dataTableManager.GetString("NET_connect"),
            this.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);

        // PvpRace取得
        SetActiveBasePage(false);

        // 移動アニメーション
        _race.setPageTitleName(false, 8);
        _race.QuickPvpActive(false);
        Utility.race().setButtonCollider(false);
        // Touch on this page and on the footer tab stays off until a status-0 response turns both
        // back on.
        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, false);

        // タブもタップできないようにする
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
        // The callback is given as a method-name string, so it must match resonseGetPvpState
        // exactly as spelled.
        NetUtility.sendGetPvpState(this.gameObject, "resonseGetPvpState");
	}

    public override void didInit()
    {
        _race.setBackCollider(true);
        // タブはタッチできるようにする
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
        // didInit is passed on to a sub-page only when the main sub-page is current.
        if(_currentRankUIState == (int)RankPage._main)
        {
            _basePage[(int)RankPage._main].didInit();
        }
    }
	
	/// <summary>
	/// 終了.
	/// </summary>
	public override void exit()
    {
        _race.dispObjMoveDown();
        _race.setBackButton(false, this.gameObject, "BackButton");
        _race.setSortButton(false, this.gameObject, "SortButton");
        _race.backButtonMoveOut();
        _race.sortButtonMoveOut();
	}

	private void resonseGetPvpState()
    {
        RaldanoNetwork http = Share.get().network;

        // Only network status 1 is processed; the body is then parsed as JSON.
        if (http.getStatus() == 1)
        {
            JSONObject response = new JSONObject(http.textUTF8());

            int status = NetUtility.getStatus(response);

            // The connecting dialog closes before the switch, so both the success path and
            // alertDialog start without it.
            _dialog.close(string.Empty);

            switch (status)
            {
                case 0:
                {
                    // アクティブにする
                    SetActiveBasePage(true);
                    
                    // ボタン類を有効にする
                    Utility.race().setButtonCollider(true);

                    //コライダー復活
                    RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);
                    RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);

                    //お祭り状態を確認してPvP地の状態を変更する
                    int inPvPRankingState = Share.get().param.pvpData.PvpRankingState;   //変更前お祭り状態を保存
                    // The old PvpRankingState was saved on the line above so that the map's PvP
                    // area is reset only when the server sends a different value.
                    Share.get().param.pvpData.PvpRankingState = NetUtility.getFieldInt(response, "pvp_status");
                    // 順位・ポイント・PvPチーム
                    Share.get().param.pvpData.UpdateRanking_Player(PvpData.RANKING_DATA_TYPE.RANK, NetUtility.getFieldInt(response, "rank").ToString());
                    Share.get().param.user.pvpPoint = NetUtility.getFieldInt(response, "pvp_point");
                    Share.get().param.pvpData.PvpSelectTeamIndex = NetUtility.getFieldInt(response, "team_no");
                    //お祭り状態に変更がある場合はPvpMapのPvP地状態を変える
                    if (inPvPRankingState != Share.get().param.pvpData.PvpRankingState)
                    {
                        //Page0はマップ
                        _race.getPage(0).GetComponent<MenuRace_map>().SetPvpArea();
                    }
                   
                    //処理開始
                    InitRank();

                    // ボタンを出す
                    _race.setBackButton(true, this.gameObject, "BackButton");
                    _race.setSortButton(true, this.gameObject, "SortButton");
                    _race.backButtonMoveIn();
                    _race.sortButtonMoveIn();
                    

                    // フェードして戻る
                    Utility.race().blackFade().setFade(false, this.gameObject, string.Empty, true);
                } break;

                // For any non-zero status, alertDialog is shown while the sub-pages stay hidden
                // and touch stays off.
                default:
                {
                    Share.get().alertDialog(status);
                } break;
            }
        }
    }

    /// <summary>
    /// Every slot is dereferenced, so all five sub-pages must have been found in Awake.
    /// </summary>
    public void SetActiveBasePage(bool isActive)
    {
        for (int i = 0; i < (int)RankPage._max; i++)
        {
            _basePage[i].gameObject.SetActive(isActive);
        }
    }

    public void SetCurrentState(int setState)
    {
        _currentRankUIState = setState;
       
    }

    public int GetCurrentState()
    {
        return _currentRankUIState;
    }

    /// <summary>
    /// The current page slides from 0 to -1280 while nextPage slides from +1280 to 0.
    /// _currentRankUIState is not changed here, so the caller must call SetCurrentState afterwards,
    /// as BackButton does.
    /// </summary>
    public void MovePage_Left(int nextPage)
    {
        Page_LeftOut(_currentRankUIState);
        Page_LeftIn(nextPage);
    }

    /// <summary>
    /// This mirrors MovePage_Left: the current page slides to +1280 and nextPage comes in from
    /// -1280.
    /// </summary>
    public void MovePage_Right(int nextPage)
    {
        Page_RightOut(_currentRankUIState);
        Page_RightIn(nextPage);
    }

    /// <summary>
    /// The page slides out with nothing sliding in, and _currentRankUIState is not changed.
    /// </summary>
    public void HidePage_Left(int setPage)
    {
        Page_LeftOut(setPage);
    }

    public void HidePage_Right(int setPage)
    {
        Page_RightOut(setPage);
    }

    /// <summary>
    /// From main it leaves the rank menu for map page 0. From PvP it first asks MenuRace_rank_pvp,
    /// through isSendOrder(BACK), and returns to main only when that returns false. The fever,
    /// ranking-list and reward sub-pages slide right back to main. The back sound plays in every
    /// case, even _none.
    /// </summary>
    public void BackButton()
    {
        int state = _currentRankUIState;

        switch (state)
        {
            case (int)RankPage._none: break;
            case (int)RankPage._main:
            {
                // レースマップ画面に戻る
                // マップ画面に戻る
                Utility.tab().headerMoveDown();
                _race.pageMgr().moveRight(9);

                // ボタンを消す
				_race.backButtonMoveOut();
				_race.sortButtonMoveOut();

				// フェードして戻る
				_race.blackFade().setFade( true, this.gameObject, string.Empty, true );

				// タイトルバー
				_race.setPageTitleName( true, 0 );

				// マップフォーカス
				( (MenuRace_map)_race.getPage( 0 ) ).setFocus( true );

				// バックコライダー管理
				_race.setBackCollider( false );
				
				// 初期化（配置設置のアニメに移る前に削除しなければならない）
				_race.pageMgr().initPage( 0 );
			} break;

			case (int)RankPage._pvpRaceUI:
            {
                // If isSendOrder returns true, the PvP page handles the back step, and
                // BackStepPvpRace is not called here.
                if(!_pvpRaceUI.GetComponent<MenuRace_rank_pvp>().isSendOrder(NEXT_STEP.BACK))
                {
                    BackStepPvpRace();
                }
            } break;

            case (int)RankPage._feverRaceUI:
            {
                // Only the fever case and BackStepPvpRace also lower the header and the race
                // display objects; the ranking-list and reward cases just slide back.
                Utility.tab().headerMoveDown();
                _race.dispObjMoveDown();
                MovePage_Right((int)RankPage._main);
                SetCurrentState((int)RankPage._main);
            } break;

            case (int)RankPage._rankListUI:
            {
                MovePage_Right((int)RankPage._main);
                SetCurrentState((int)RankPage._main);
            } break;

            case (int)RankPage._rewardUI:
            {
                MovePage_Right((int)RankPage._main);
                SetCurrentState((int)RankPage._main);
            } break;
        }
        
        // SE
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
    }

    /// <summary>
    /// These are the same steps as the fever back case: lower the header and the display objects,
    /// slide right to main and mark main as current.
    /// </summary>
    public void BackStepPvpRace()
    {
        Utility.tab().headerMoveDown();
        _race.dispObjMoveDown();
        MovePage_Right((int)RankPage._main);
        SetCurrentState((int)RankPage._main);
    }

    public void SortButton()
    {
        int state = _currentRankUIState;

        // Only the PvP sub-page reacts to the sort button; every other state does nothing.
        switch (state)
        {
            case (int)RankPage._none: break;
            case (int)RankPage._main:
            {
            } break;

            case (int)RankPage._pvpRaceUI:
            {
                _pvpRaceUI.GetComponent<MenuRace_rank_pvp>().sortEvent();
            } break;

            case (int)RankPage._feverRaceUI:
            {
            } break;

            case (int)RankPage._rankListUI:
            {
            } break;

            case (int)RankPage._rewardUI:
            {
            } break;
        }
    }

	/// <summary>
	/// Close dialog.
	/// </summary>
    public void dialogButton()
    {
        _dialog.close(string.Empty);
    }

    /// <summary>
    /// All sub-pages are hidden first, so that only main is active afterwards.
    /// </summary>
    private void InitRank()
    {
        //アクティブでページをリセット
        for (int i = 0; i < (int)RankPage._max; i++)
        {
            _basePage[i].gameObject.SetActive(false);
        }

        // Page_Init places main at the origin with no slide, so no tween calls its didInit; this
        // page's didInit passes it on when main is current.
        Page_Init((int)RankPage._main);
        SetCurrentState((int)RankPage._main);
    }

    private void PageManager(int setPage)
    {
        _inPage = setPage;
        // The page is activated before init runs, so its object is active during init.
        _basePage[setPage].gameObject.SetActive(true);

        // 初期化
        _basePage[setPage].init();
    }

    private void Page_Init(int setPage)
    {
        PageManager(setPage);

        //デフォルト位置へ
        _basePage[setPage].gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    }

    private void Page_LeftIn(int inPage)
    {
        //移動準備
        PageManager(inPage);
        // The incoming page's didInit is the tween's finish callback, so it runs only after the
        // 0.3 s slide ends.
        Utility.startTweenPosition(_basePage[inPage].gameObject, new Vector3(1280.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), _basePage[inPage].gameObject, "didInit", UITweener.Method.EaseIn, 0.3f, true);
    }

    private void Page_LeftOut(int outPage)
    {
        //Out準備
        _outPage = outPage;
        // The finish callback is this object's TweenMoveOut. _outPage holds one index, so it
        // deactivates whichever page was slid out most recently.
        Utility.startTweenPosition(_basePage[outPage].gameObject, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(-1280.0f, 0.0f, 0.0f), this.gameObject, "TweenMoveOut", UITweener.Method.EaseIn, 0.3f, true);
    }

    private void Page_RightIn(int inPage)
    {
        //Move準備
        PageManager(inPage);
        Utility.startTweenPosition(_basePage[inPage].gameObject, new Vector3(-1280.0f, 0.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), _basePage[inPage].gameObject, "didInit", UITweener.Method.EaseIn, 0.3f, true);
    }

    private void Page_RightOut(int outPage)
    {
        //Out準備
        _outPage = outPage;
        Utility.startTweenPosition(_basePage[outPage].gameObject, new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1280.0f, 0.0f, 0.0f), this.gameObject, "TweenMoveOut", UITweener.Method.EaseIn, 0.3f, true);
    }

    private void TweenMoveOut()
    {
        // The _none check keeps -1 from being used as an array index.
        if (_outPage > (int)RankPage._none)
        {
            _basePage[_outPage].gameObject.SetActive(false);
        }
    }
}
