/*
 * Shows the mission list from the shared parameters, sorted so claimable missions come first, and
 * lets the player claim rewards one mission at a time or all at once. reload sorts Share's
 * missionsList into _sortMission, then ButtonCreate fills a scrolling list whose row at sorted
 * position n shows entry n. Tapping a row stores its ID in missionID and opens a confirmation
 * dialog. Confirming sends a request whose response callback adds the reward to the user's
 * parameters, sets the mission to status 2 and restyles its row. The bulk path first collects
 * status-1 IDs into _rewardMission, and the bulk response reads that list; page and footer
 * colliders are turned off while these dialogs are open and turned back on as they close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Several private methods here are named as strings in this file (ButtonMission, MissonDialog,
/// MissionAllDialog, MissionCompletedResponse, MissionAllCompletedResponse, dialogButton,
/// AndroidBackKeyInit), so renaming one also means changing the matching string.
/// </summary>
public class MenuHome_mission : BasePage
{
    /// <summary>
    /// Fetched in Start from Utility.dialog(); every open and close in this page goes through this
    /// one instance, and Update checks whether it is active to route the Android back key.
    /// </summary>
    private Dialog _dialog                      = null;
    /// <summary>
    /// Position 0 holds missionsList[0] whatever its status; positions 1 onward hold the other
    /// entries sorted by status, and missionBtn uses the same positions.
    /// </summary>
    private ArrayList _sortMission              = new ArrayList();              // ソート結果ミッションリスト
    /// <summary>
    /// Holds misstionID values, not sorted positions; the bulk response uses them directly as
    /// indexes into missionsList.
    /// </summary>
    private List<int> _rewardMission            = new List<int>();              // 報酬が貰える一括対象ミッションID

    /// <summary>
    /// Set by ButtonMission from the tapped row, then read by MissonDialog when sending and by
    /// MissionCompletedResponse, which uses it both as a missionsList index and as a missionTable
    /// index.
    /// </summary>
    private int                missionID        = 0;                            // ミッションID
    private GameObject         missionObj       = null;                         // ミッション用ボタンオブジェクト
    /// <summary>
    /// Indexed by sorted position, not by mission ID; ButtonCreate writes only to index + 1, so
    /// slot 0 is never filled by it.
    /// </summary>
    private BtnParts[]         missionBtn       = null;                         // ミッション用ボタンテーブル
    private GameObject         me               = null;                         // 自ウィンドウのオブジェクト
    private GameObject         gridObj          = null;                         // ミッション用ボタンテーブルを格納するオブジェクト
    /// <summary>
    /// Scroll panel that owns the UIDraggablePanel2; MissionPosSet subtracts its current local y.
    /// </summary>
    private GameObject         listObj          = null;
    private GameObject         hiddenGridObj    = null;                         // 作成用テーブルオブジェクト
    private GameObject         getAllBtn        = null;                         // 一括受取りボタン
    /// <summary>
    /// Captured once in Awake, before any scrolling, as the baseline that MissionPosSet offsets
    /// from.
    /// </summary>
    private float              gridPos          = 0;                            // 初期位置
    private RaldanoBackButton      _backButton      = null;
    /// <summary>
    /// Debounce flag: set when the back key acts on a dialog and cleared 0.5 seconds later by
    /// AndroidBackKeyInit, so another key release in that window is ignored.
    /// </summary>
    private bool               androidBackKey   = false;

    private void Awake()
    {
        _backButton = Utility.addBackButton(gameObject);                        // バックボタン
        // This prefab becomes the template the draggable panel builds its rows from.
        missionObj  = Resources.Load("prefab/btn_mission") as GameObject;       // プレファブ取得

        // Objects are found by scene path; GameObject.Find returns null if the hierarchy is
        // renamed, and the following lines would then throw.
        listObj = GameObject.Find("MISSION/LIST/list");
        gridObj = GameObject.Find("MISSION/LIST/list/grid");
        gridPos   = gridObj.transform.localPosition.y;                          // 初期位置
        // The panel gets its template and grid here, before ButtonCreate calls Init on it.
        listObj.GetComponent<UIDraggablePanel2>().TemplatePrefab = missionObj;
        listObj.GetComponent<UIDraggablePanel2>().Grid = gridObj.GetComponent<UIGrid>();
        gridObj.SetActive(true);

        // Found by path like the list; ButtonAllEnable and the bulk response switch its collider,
        // scale effect, message and label color.
        getAllBtn = GameObject.Find("MISSION/btn_all");                         // 一括受取りボタン
    }

    // Use this for initialization
    private void Start()
    {
        // Reads the shared dialog and sets the localized labels once, at startup.
        _dialog = Utility.dialog();
        InitText_MenuHome_mission();
    }

    // Update is called once per frame
    void Update()
    {
        // Androidのバックキー検知
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            // Releases within the 0.5 second debounce window are ignored.
            if (androidBackKey) { return; }

            // Acts only when the page manager reports page 1 and the save's tutorialFlg equals
            // 100.
            if(Utility.home().pageMgr().getPage() != 1 || Share.get().save.tutorialFlg != 100){ return; }

            // With no dialog showing, the key does nothing in this method.
            if (_dialog != null && _dialog.gameObject.activeSelf)
            {
                androidBackKey = true;
                // Invoke calls AndroidBackKeyInit by name after 0.5 seconds to clear the flag.
                Invoke("AndroidBackKeyInit", 0.5f);
                // Simulates a tap on the dialog's cancel button: it reads that button's
                // UIButtonMessage target and function name and sends the message itself, passing
                // the cancel object as the GameObject parameter that callbacks such as
                // MissonDialog take.
                UIButtonMessage buttonMessage = _dialog.cancel().GetComponent<UIButtonMessage>();
                string funcName = buttonMessage.functionName;
                GameObject targetObj = buttonMessage.target;
                if (targetObj != null) { targetObj.SendMessage(funcName, _dialog.cancel()); }
                // Back button state is reset after the simulated cancel.
                _backButton.clear();

            }
        }
    }

    private void AndroidBackKeyInit()
    {
        androidBackKey = false;
    }

    /// <summary>
    /// BasePage entry point; it only resets the back button and does not rebuild the list, which
    /// reload does.
    /// </summary>
    public override void init()
    {
        _backButton.clear();
    }

    // 表示テキスト
    private void InitText_MenuHome_mission()
    {   
        // Requires the child path Title/title_name_Label; the back label under btn_back is set
        // only when that child exists.
        gameObject.transform.FindChild("Title").FindChild("title_name_Label").GetComponent<UILabel>().text  = Share.get().dataTableManager.GetString("CMN_title_14");
        if (gameObject.transform.FindChild("btn_back") != null)
        {
          gameObject.transform.FindChild("btn_back").FindChild("btn_back_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("CMN_btn00");
        }
    }

    /// <summary>
    /// The page is active only while the list is built and is hidden again afterwards;
    /// SortMissionList must run first because every row reads _sortMission by position.
    /// </summary>
    public void reload()
    {
        gameObject.SetActive(true);
        SortMissionList();
        ButtonCreate();
        gameObject.SetActive(false);
    }
    
    private  void ButtonCreate()                                                        // ミッション用ボタン作成処理
    {
        // The array is sized by the mission table and the panel gets one item fewer, because each
        // callback maps index to work = index + 1 and position 0 is skipped. Example: a table of
        // 11 rows gives 10 list items filling slots 1 to 10, each reading _sortMission at the same
        // position.
        missionBtn = new BtnParts[Share.get().dataTableManager.missionTable.Length];
        // work is captured by the lambda and reassigned on each callback.
        int work = 0;

        listObj.GetComponent<UIDraggablePanel2>().Init(missionBtn.Length - 1, (UIListItem item, int index) =>
        {
            work = index + 1;

            // Assigning a field through missionBtn[work] changes the struct inside the array,
            // because an array element is a variable; the same pattern on a List of BtnParts would
            // not compile.
            missionBtn[work].missionObj = item.Target;
            missionBtn[work].missionObj.name            = "" + work;                                                    // 名前に表示番号対応させる
            if (missionBtn[work].missionObj.GetComponentInChildren<UIButtonMessage>() != null)
            {
                // Taps send ButtonMission to this page; ButtonMission expects the sender to have a
                // Hidden child label, which btn_clear00 under c01 has.
                missionBtn[work].missionObj.GetComponentInChildren<UIButtonMessage>().target = gameObject;                      // コンポーネントのゲームオブジェクト取得
                missionBtn[work].missionObj.GetComponentInChildren<UIButtonMessage>().functionName = "ButtonMission";          // コンポーネントの関数取得
            }

            // The mission ID is kept as label text and parsed back with int.Parse in
            // ButtonMission, so it must stay a plain integer string.
            missionBtn[work].missionObj.transform.FindChild("c01/btn_clear00/Hidden").GetComponent<UILabel>().text = "" + ((MissionList)_sortMission[work]).misstionID;  // ミッションIDを保持
            missionBtn[work].missionObj.transform.FindChild("c01/btn_clear00/btn_clear00_Label").GetComponent<UILabel>().text   = Share.get().dataTableManager.GetString("MISSION_btn_clear00");

            // The three state backgrounds c00, c01 and c02 are cached here so
            // MissionDataReflection and both response handlers can switch them without another
            // lookup.
            missionBtn[work].missionBtn0    = missionBtn[work].missionObj.transform.FindChild("c00").gameObject;                  // 未クリア用背景取得
            missionBtn[work].missionBtn1    = missionBtn[work].missionObj.transform.FindChild("c01").gameObject;                  // クリア用背景取得
            missionBtn[work].missionBtn2    = missionBtn[work].missionObj.transform.FindChild("c02").gameObject;                  // クリア済み背景取得
            missionBtn[work].missionText    = missionBtn[work].missionObj.transform.FindChild("telop_category").GetComponent<UILabel>();         // ミッション文章取得

            missionBtn[work].missionBtn1.transform.FindChild("btn_clear00").FindChild("btn_clear00_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MISSION_btn_clear00");   // クリア前文字作成
            missionBtn[work].missionBtn2.transform.FindChild("btn_clear01_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MISSION_btn_clear01");                          // クリア後文字作成

            // Status styling and text are applied once all parts are cached.
            MissionDataReflection(work);
        }
        );

        // Grid layout and scroll position are reset once, after Init.
        gridObj.GetComponent<UIGrid>().Reposition();
        listObj.GetComponent<UIDraggablePanel2>().ResetPosition();
    }

    public void MissionDataReflection (int work)
    {
        // Shows one of the three backgrounds by status: 0 shows c00 with white text, 1 shows c01
        // with yellow, 2 shows c02 with gray. Any other status leaves the backgrounds and the
        // color as they were.
        switch (((MissionList)_sortMission[work]).status)                   // ステータス別処理
        {
            case 0:
                missionBtn[work].missionBtn0.SetActive(true);               // 未クリア用背景表示
                missionBtn[work].missionBtn1.SetActive(false);              // クリア用背景非表示
                missionBtn[work].missionBtn2.SetActive(false);              // クリア済み背景非表示
                missionBtn[work].missionText.color = Color.white;           // ミッション文章色指定
                break;
            case 1:
                missionBtn[work].missionBtn0.SetActive(false);              // 未クリア用背景非表示
                missionBtn[work].missionBtn1.SetActive(true);               // クリア用背景表示
                missionBtn[work].missionBtn2.SetActive(false);              // クリア済み背景非表示
                missionBtn[work].missionText.color = Color.yellow;           // ミッション文章色指定
                break;
            case 2:
                missionBtn[work].missionBtn0.SetActive(false);              // 未クリア用背景非表示
                missionBtn[work].missionBtn1.SetActive(false);              // クリア用背景非表示
                missionBtn[work].missionBtn2.SetActive(true);               // クリア済み背景表示
                missionBtn[work].missionText.color = Color.gray;         // ミッション文章色指定
                break;
        }
        // Text comes from missionTable through the sorted entry's ID, not from the row position.
        missionBtn[work].missionText.text = GetDBMissionData(work).MissionDitail;   // ミッション文章作成
        missionBtn[work].missionObj.transform.FindChild("c01/btn_clear00/btn_clear00_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MISSION_btn_clear00");   // クリア前文字作成

    }

    /// <summary>
    /// 条件ソート
    /// </summary>
    private void SortMissionList()
    {
        // Status order: 1 first, then 0, then 2. Each pass scans from index 1 and appends matches,
        // so equal statuses keep their original order and entries with any other status are
        // dropped. Example: statuses [s0, 0, 1, 2, 1] give the order [m0, m2, m4, m1, m3].
        int[] _sortArray = { 1, 0, 2 };
        _sortMission.Clear();
        // Entry 0 goes first whatever its status, matching the slot ButtonCreate skips.
        _sortMission.Add((MissionList)Share.get().param.missionsList[0]);

        for (int j = 0; j < _sortArray.Length; j++)
        {
            // The list is scanned in full once for each of the three statuses.
            for (int i = 1; i < Share.get().param.missionsList.Count; i++)
            {
                if (((MissionList)Share.get().param.missionsList[i]).status == _sortArray[j])
                {
                    _sortMission.Add((MissionList)Share.get().param.missionsList[i]);
                }
            }
        }
    }


    /// <summary>
    /// グリッドオブジェクト複製
    /// </summary>
    /// <param name="original">グリッドオブジェクト</param>
    /// <returns>作成したグリッドオブジェクト</returns>
    private GameObject CloneGridObj(GameObject original)
    {
        // The original is active only during Instantiate, so the copy starts active; it is
        // deactivated again afterwards.
        original.SetActive(true);
        GameObject work = Instantiate(original) as GameObject;
        // Setting transform.parent keeps the world position, so the local position and scale are
        // set explicitly afterwards.
        work.transform.parent = listObj.transform;

        work.name = work.name.Replace("(Clone)", string.Empty);                // 複製によって生成された余計な名前を消去
        // Fixed local offset of 158 on y with unit scale.
        work.transform.localPosition = new Vector3(0, 158, 0);
        work.transform.localScale    = new Vector3(1, 1, 1);

        original.SetActive(false);

        return work;
    }

    /// <summary>
    /// バックボタン
    /// </summary>
    private void backButton()
    {
        // With either the page dialog or the monster dialog open, the back press only resets the
        // back button state and the page stays.
        if (Utility.dialog().isOpen() || Utility.dialogMonster().isOpen())
        {
            _backButton.clear();
            return;
        }
        // Otherwise the page is left.
        ButtonMove();
    }

    /// <summary>
    /// 前画面に戻る処理
    /// </summary>
    private void ButtonMove()
    {
        // Moves the page manager with arguments 0 and 1, then disables this page's colliders so no
        // row can be tapped during the move, and plays a sound effect; this method does not turn
        // the colliders back on.
        Utility.home().pageMgr().moveRight(0, 1);
        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, false);
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
    }

    /// <summary>
    /// 一括受取りボタン
    /// </summary>
    private void ButtonAll()
    {
        // クリア判定対象ミッションを検出
        for (int work = 0; work < Share.get().param.missionsList.Count; work++)                  // 読み込んだミッションの数だけ
        {
            if (((MissionList)Share.get().param.missionsList[work]).status == 1)                 // ステータスが達成可能なら
            {
                // Stores misstionID, not the loop index; MissionAllCompletedResponse later uses
                // these IDs as missionsList indexes.
                _rewardMission.Add(((MissionList)Share.get().param.missionsList[work]).misstionID);   // 報酬が貰えるミッションのIDをを格納
            }
        }

        // The dialog opens, and the colliders go off, only when at least one status-1 mission
        // exists; with none the page stays as it is.
        if (_rewardMission.Count != 0)                                                              // 報酬が貰えるミッションが存在するなら
        {
			// The callback is MissionAllDialog; the labels are given cancel first and ok second.
			_dialog.open("test_title", "test_body", gameObject, "MissionAllDialog", BaseDialog.Label.cancel, BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, false);                           // ダイアログ以外の操作不可
            RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);                  // ダイアログ以外の操作不可
        }
    }

    /// <summary>
    /// 実行ボタン
    /// </summary>
    private void ButtonMission(GameObject obj)
    {
        // obj is the sender from the row's UIButtonMessage; its Hidden child holds the ID written
        // in ButtonCreate, and the parsed value indexes missionTable directly.
        missionID = int.Parse(obj.transform.FindChild("Hidden").GetComponent<UILabel>().text);      // ボタンを押されたときのミッションIDを保持
        // The dialog title is the mission text followed by a localized suffix.
        string _content = Share.get().dataTableManager.missionTable[missionID].MissionDitail + Share.get().dataTableManager.GetString("HOME_08002_missionTest1");              // MISSIONテーブルからミッション内容を格納

        // Stays empty for an AcquisitionType outside 1 to 6.
        string _contentType = "";
        switch (Share.get().dataTableManager.missionTable[missionID].AcquisitionType)    // 取得種別
        {
            case 1:
                // Type 1 puts the amount first, then two localized strings.
                _contentType = Share.get().dataTableManager.missionTable[missionID].AcquisitonNum + Share.get().dataTableManager.GetString("HOME_08002_missionTest7") + Share.get().dataTableManager.GetString("HOME_08002_missionTest2");
                break;
            case 2:
                // Types 2 to 5 put a localized prefix before the amount and switch its plural word
                // to the singular when the amount is below 2. Example: type 3 with AcquisitonNum 1
                // turns "CRYSTALS" into "CRYSTAL" in the prefix, while 5 uses it unchanged;
                // Replace changes only text that contains that exact word.
                _contentType = (Share.get().dataTableManager.missionTable[missionID].AcquisitonNum < 2 ?
                                Share.get().dataTableManager.GetString("HOME_08002_missionTest5").Replace("POINTS","POINT") :
                                Share.get().dataTableManager.GetString("HOME_08002_missionTest5"))
                                + Share.get().dataTableManager.missionTable[missionID].AcquisitonNum + Share.get().dataTableManager.GetString("HOME_08002_missionTest6") + Share.get().dataTableManager.GetString("HOME_08002_missionTest2");
                break;
            case 3:
                _contentType = (Share.get().dataTableManager.missionTable[missionID].AcquisitonNum < 2 ?
                                Share.get().dataTableManager.GetString("HOME_08002_missionTest3").Replace("CRYSTALS", "CRYSTAL") :
                                Share.get().dataTableManager.GetString("HOME_08002_missionTest3"))
                                + Share.get().dataTableManager.missionTable[missionID].AcquisitonNum + Share.get().dataTableManager.GetString("HOME_08002_missionTest4") + Share.get().dataTableManager.GetString("HOME_08002_missionTest2");
                break;
            case 4:
                _contentType = (Share.get().dataTableManager.missionTable[missionID].AcquisitonNum < 2 ?
                                Share.get().dataTableManager.GetString("HOME_08002_missionTest8").Replace("POINTS", "POINT") :
                                Share.get().dataTableManager.GetString("HOME_08002_missionTest8"))
                                + Share.get().dataTableManager.missionTable[missionID].AcquisitonNum + Share.get().dataTableManager.GetString("HOME_08002_missionTest6") + Share.get().dataTableManager.GetString("HOME_08002_missionTest2");
                break;
            case 5:
                // Same pattern for tickets; types 2, 4 and 5 share the missionTest6 suffix, and
                // type 3 uses missionTest4.
                _contentType = (Share.get().dataTableManager.missionTable[missionID].AcquisitonNum < 2 ?
                                Share.get().dataTableManager.GetString("HOME_08002_missionTest9").Replace("TICKETS", "TICKET") :
                                Share.get().dataTableManager.GetString("HOME_08002_missionTest9"))
                                + Share.get().dataTableManager.missionTable[missionID].AcquisitonNum + Share.get().dataTableManager.GetString("HOME_08002_missionTest6") + Share.get().dataTableManager.GetString("HOME_08002_missionTest2");
                break;
            case 6:
                // For type 6 AcquisitonNum is a monster ID, used as a monsterTable index to show
                // the monster's name.
                int monsterID    = Share.get().dataTableManager.missionTable[missionID].AcquisitonNum;      // MISSIONテーブルからモンスターIDを取得
                MONSTER_DATA _monsterData = Share.get().dataTableManager.monsterTable[monsterID];
                _contentType     = _monsterData.MonsterName + Share.get().dataTableManager.GetString("HOME_08002_missionTest2");
                break;
        }

        // The labels come ok first, then cancel, the reverse of the bulk dialog; MissonDialog
        // decides with isOK, not by position.
        _dialog.open(_content, _contentType, gameObject, "MissonDialog",
            BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);                                     // ダイアログ表示

        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, false);                           // ダイアログ以外の操作不可
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);                  // ダイアログ以外の操作不可
    }

    /// <summary>
    /// ダイアログを表示し、確定ボタンを押されてたらミッション達成通信
    /// </summary>
    /// <param name="obj">ダイアログコンポーネントからのクリックしたオブジェクトの情報</param>
    private void MissonDialog(GameObject obj)
    {
        if (_dialog.isOK(obj))                                                                                // ミッション確定側ボタンを押した場合
        {
            // missionID is sent as a decimal string, and the reply is delivered by name to
            // MissionCompletedResponse.
            string _missionId = "" + missionID;
            NetUtility.sendUserMission(_missionId, this.gameObject, "MissionCompletedResponse");  // ミッション達成通信
            // A connecting dialog with no buttons replaces the confirmation while the request
            // runs; colliders stay off until the response path turns them back on.
            _dialog.open("", Share.get().dataTableManager.GetString("NET_connect"), this.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
        }
        else                                                                                                  // ミッション未達成側ボタンを押した場合
        {
            _dialog.close("");                                                                                      // ダイアログを閉じる
            RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);                                        // 操作可能にする
            RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);                               // 操作可能にする
         }
    }

    /// <summary>
    /// ダイアログを表示し、確定ボタンを押されてたら一括ミッション達成通信
    /// </summary>
    /// <param name="obj">ダイアログコンポーネントからのクリックしたオブジェクトの情報</param>
    private void MissionAllDialog(GameObject obj)
    {
        if (_dialog.isOK(obj))                                                                                // ミッション確定側ボタンを押した場合
        {
            // The confirmation is closed before sending and no connecting dialog is shown; the
            // request goes out with a null mission ID instead of a single ID.
            _dialog.close("");                                                                                      // ダイアログを閉じる
            NetUtility.sendUserMission(null, this.gameObject, "MissionAllCompletedResponse");                       // 一括ミッション達成通信
        }
        else                                                                                                  // ミッション未達成側ボタンを押した場合
        {
            _dialog.close("");                                                                                      // ダイアログを閉じる
            RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);                                        // 操作可能にする
            RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);                               // 操作可能にする
        }
    }

    /// <summary>
    /// ミッション達成通信
    /// </summary>
    private void MissionCompletedResponse()
    {
        RaldanoNetwork nw = Share.get().network;

        // Network status 1 means a reply arrived; anything else shows the network error dialog.
        // The JSON status then picks the branch: 0 applies the reward, 2, 3, 22, 25 and 99 go to
        // the shared alert, and 23 and every other code show the same error as a failed request.
        if (nw.getStatus() == 1)                                                           // 正常に取得できたら
        {
            JSONObject json = new JSONObject(nw.textUTF8());
            int status = NetUtility.getStatus(json);
            JSONObject mission;

            // Text for the analytics call: a label plus an amount, or a monster ID.
            string rewardText = ""; // 報酬発行内容テキスト

            switch (status)
            {
                case 0:
                    mission = json.GetField("mission_status");

                    // Without mission_status the page is unlocked, but no reward or status change
                    // is applied.
                    if (mission != null)                                                // 値が存在する
                    {
                        // The status is set to 2 before the reward switch, using missionID as the
                        // missionsList index, so the list shows the mission as claimed even when
                        // the reward type is unknown.
                        int rewardType = NetUtility.getFieldInt(mission, "type");       // 報酬種別
                        ((MissionList)Share.get().param.missionsList[missionID]).status = 2;     // ステータスを変更
                        int rewardNum;
                        JSONObject rewardMonster;

                        // Cases 1 to 5 share the default label, so an unknown type also reads gift
                        // as a number but adds to no balance, leaving rewardText as just the
                        // amount. Example: type 3 with gift 50 adds 50 crystals and gives
                        // rewardText "crystal : 50".
                        switch (rewardType)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 5:
                            default:
                                rewardNum = NetUtility.getFieldInt(mission, "gift");    // 報酬数
                                switch (rewardType)
                                {
                                    case 1: // ゴールド
                                        Share.get().param.user.gold         += rewardNum;
                                        rewardText = "gold : ";
                                        break;
                                    case 2: // フレポ
                                        Share.get().param.user.friendPoint  += rewardNum;
                                        rewardText = "point : ";
                                        break;
                                    case 3: // クリスタル
                                        Share.get().param.user.crystal      += rewardNum;
                                        rewardText = "crystal : ";
                                        break;
                                    case 4: // バトルポイント
                                        Share.get().param.user.pvpPoint     += rewardNum;
                                        rewardText = "pvp_point : ";
                                        break;
                                    case 5: // バトルチケット
                                        Share.get().param.user.pvpTicket    += rewardNum;
                                        rewardText = "pvp_ticket : ";
                                        break;
                                }
                                // The header is redrawn so the new balance shows.
                                Utility.tab().headerParam();                       // ヘッダ情報更新
                                rewardText += rewardNum;
                                break;
                            case 6: // モンスター
                                // For monsters gift is an object, not a number; its monster_id
                                // becomes the analytics text.
                                rewardMonster             = mission.GetField("gift");
                                if (rewardMonster != null)
                                {
                                    Utility.addMonster(rewardMonster);
                                    rewardText            = rewardMonster["monster_id"].ToString();
                                }
                                break;
                        }

                        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);             // ダイアログ以外の操作不可解除
                        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);    // ダイアログ以外の操作不可解除
                        // 達成GTM
                        if (Share.get().save.loginType == 3) GTokenAnalytics.achievementCompleteTracking(Share.get().dataTableManager.missionTable[missionID].MissionDitail, rewardText);

                        // オブジェクト差し替え
                        int work = GetMissionWorkIndex(missionID);
                        // The row is found by searching _sortMission for the ID; only c01 and c02
                        // are switched, since a claimable row was showing c01.
                        missionBtn[work].missionBtn1.SetActive(false);              // クリア用背景非表示
                        missionBtn[work].missionBtn2.SetActive(true);               // クリア済み背景表示
                        missionBtn[work].missionText.color = Color.gray;         // ミッション文章色指定
                    }
                    else
                    {
                        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);         // ダイアログ以外の操作不可解除
                        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);// ダイアログ以外の操作不可解除
                    }

                    // Closes the connecting dialog opened by MissonDialog.
                    _dialog.close("");
                    break;
                // 23 is handled exactly like the default branch.
                case 23:
                    _dialog.close("");                                                          // ダイアログを閉じる
                    _dialog.open(Share.get().dataTableManager.GetString("NET_title"),
                                 Share.get().dataTableManager.GetString("NET_error"),
                                 this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);         // ダイアログを表示
                    Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);                         // SE再生
                    break;

                case 2:
                case 3:
                case 22:
                case 25:
                case 99:
                    // These codes go to Share's alertDialog; this method itself neither closes the
                    // connecting dialog nor turns the colliders back on for them.
                    Share.get().alertDialog(status);
                    break;
                default:
                    _dialog.close("");                                                          // ダイアログを閉じる
                    _dialog.open(Share.get().dataTableManager.GetString("NET_title"),
                                 Share.get().dataTableManager.GetString("NET_error"),
                                 this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);         // ダイアログを表示
                    Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);                         // SE再生
                    break;
            }
        }
        else                                                                               // 正常に取得できなかったら 
        {
            // Failed request: the error dialog's OK goes to dialogButton, which unlocks the page.
            _dialog.close("");                                                              // ダイアログを閉じる
            _dialog.open(Share.get().dataTableManager.GetString("NET_title"),
                         Share.get().dataTableManager.GetString("NET_error"),
                         this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);             // ダイアログを表示
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);                             // SE再生
        }
    }


    /// <summary>
    /// ミッション一括達成通信
    /// </summary>
    private void MissionAllCompletedResponse()
    {
        RaldanoNetwork nw = Share.get().network;

        // Same outer structure as MissionCompletedResponse, except that status 15 also goes to the
        // shared alert.
        if (nw.getStatus() == 1)                                                                // 正常に取得できたら
        {
            JSONObject json = new JSONObject(nw.textUTF8());
            int status = NetUtility.getStatus(json);
            JSONObject missions;
            string resultText;              // ダイアログテキスト
            switch (status)
            {
                case 0:
                    missions = json.GetField("mission_status");
                    if (missions != null)                                                       // 値が存在する
                    {
                        // Totals for reward types 1 to 5 are kept at index type - 1, in the same
                        // order as rewardName below.
                        int[] getRewardNums = { 0, 0, 0, 0, 0 };                                // 報酬合計格納配列
                        string getMonsterNames = "";
                        // Here mission_status is a JSON array with one object per claimed mission.
                        foreach (JSONObject mission in missions.list)                           // ミッション毎で処理分け
                        {
                            int rewardType = NetUtility.getFieldInt(mission, "type");           // 報酬種別
                            JSONObject rewardMonster;
                            switch (rewardType)
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                // Unknown types fall into this branch too; they read gift and add
                                // to no total.
                                default:
                                    int rewardNum = NetUtility.getFieldInt(mission, "gift");    // 報酬数
                                    switch (rewardType)
                                    {
                                        case 1:
                                            Share.get().param.user.gold        += rewardNum; // ゴールド格納
                                            getRewardNums[0]                      += rewardNum; // 報酬合計格納
                                            break;
                                        case 2:
                                            Share.get().param.user.friendPoint += rewardNum; // フレポ
                                            getRewardNums[1]                      += rewardNum; // 報酬合計格納
                                            break;
                                        case 3:
                                            Share.get().param.user.crystal     += rewardNum; // クリスタル
                                            getRewardNums[2]                      += rewardNum; // 報酬合計格納
                                            break;
                                        case 4:
                                            Share.get().param.user.pvpPoint    += rewardNum; // バトルポイント
                                            getRewardNums[3]                      += rewardNum; // 報酬合計格納
                                            break;
                                        case 5:
                                            Share.get().param.user.pvpTicket   += rewardNum; // バトルチケット
                                            getRewardNums[4]                      += rewardNum; // 報酬合計格納
                                            break;
                                    }
                                    // The header is redrawn once for each numeric reward, inside
                                    // the loop.
                                    Utility.tab().headerParam();                       // ヘッダ情報更新
                                    break;
                                case 6: // モンスター
                                    rewardMonster = mission.GetField("gift");
                                    if (rewardMonster != null)
                                    {
                                        Utility.addMonster(rewardMonster);
                                        // The monster_id text is parsed as an int and used as a
                                        // monsterTable index; each name is followed by one space.
                                        getMonsterNames   += Share.get().dataTableManager.monsterTable[int.Parse(rewardMonster.GetField("monster_id").ToString())].MonsterName + " ";
                                    }
                                    break;
                            }
                        }

                        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);                                    // ダイアログ以外の操作不可解除
                        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);                           // ダイアログ以外の操作不可解除

                        // Status changes follow _rewardMission as collected by ButtonAll, not the
                        // reply's entries; each ID indexes missionsList, and its row is found by
                        // search as in the single path.
                        for (int work = 0; work < _rewardMission.Count; work++)                                             // 報酬を貰えるミッションの数だけ
                        {
                            ((MissionList)Share.get().param.missionsList[_rewardMission[work]]).status = 2;              // ステータスを変更
                            int workindex = GetMissionWorkIndex(_rewardMission[work]);
                            missionBtn[workindex].missionBtn1.SetActive(false);              // クリア用背景非表示
                            missionBtn[workindex].missionBtn2.SetActive(true);               // クリア済み背景表示
                            missionBtn[workindex].missionText.color = Color.gray;         // ミッション文章色指定
                        }

                        // With all rewards claimed, the bulk button is disabled the same way
                        // ButtonAllEnable does when no status-1 mission exists.
                        getAllBtn.GetComponent<BoxCollider>().enabled = false;                                              // いっかつボタンぽちぽち無効
                        getAllBtn.GetComponent<UIButtonScale>().enabled = false;                                            // いっかつボタンぽちぽち無効
                        getAllBtn.GetComponent<UIButtonMessage>().enabled = false;                                          // いっかつボタンぽちぽち無効
                        getAllBtn.transform.FindChild("btn_back_Label").GetComponent<UILabel>().color = Color.gray;         // 見た目で分からせる

                        string title = "Test result";
                        resultText = "";
                        
                        // These names line up with getRewardNums indexes 0 to 4.
                        string[] rewardName = { "gold", "friend_point", "crystal", "pvp_point", "pvp_ticket" };
                        // Monster names come first, with no line break after them. Example:
                        // monsters A and B plus 150 gold and 5 crystal give "monster : A B gold
                        // 150\ncrystal 5\n".
                        if (getMonsterNames != "") resultText += "monster : " + getMonsterNames;
                        for (int work = 0; work < getRewardNums.Length; work++)                                             // 報酬テーブルだけ回して
                        {
                            // Zero totals are skipped, so a reward type missing from the reply
                            // prints nothing.
                            if (getRewardNums[work] != 0)                                                                   // 0以外なら
                            {
                                resultText += rewardName[work] + " " + getRewardNums[work] + "\n";
                            }
                        }
                        // The result dialog closes through dialogButton; the colliders were
                        // already turned back on above.
                        _dialog.open(title, resultText, this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);              // ダイアログを表示
                    }
                    else
                    {
                        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);                                    // ダイアログ以外の操作不可解除
                        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);                           // ダイアログ以外の操作不可解除
                    }
                    break;

                case 23:
                    _dialog.close("");                                                                                      // ダイアログを閉じる
                    _dialog.open(Share.get().dataTableManager.GetString("NET_title"),
                                 Share.get().dataTableManager.GetString("NET_error"),
                                 this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);                                     // ダイアログを表示
                    Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);                                                   // SE再生
                    break;

                case 2:
                case 3:
                case 22:
                case 25:
                // 15 is alerted here but falls to the default error branch in the single-mission
                // handler.
                case 15:
                case 99:
                    Share.get().alertDialog(status);
                    break;
                default:
                    _dialog.close("");                                                                                      // ダイアログを閉じる
                    _dialog.open(Share.get().dataTableManager.GetString("NET_title"),
                                 Share.get().dataTableManager.GetString("NET_error"),
                                 this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);                                     // ダイアログを表示
                    Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);                                                   // SE再生
                    break;
            }
        }
        else                                                                                                    // 正常に取得できなかったら 
        {
            _dialog.close("");                                                                                  // ダイアログを閉じる
            _dialog.open(Share.get().dataTableManager.GetString("NET_title"),
                         Share.get().dataTableManager.GetString("NET_error"),
                         this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);                                 // ダイアログを表示
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);                                               // SE再生
        }
    }

    /// <summary>
    /// 一括受け取りボタン状態取得
    /// </summary>
    private void ButtonAllEnable()
    {
        // 報酬が貰えるミッションが存在するなら一括受け取りボタンが押せるように
        for (int work = 0; work < Share.get().param.missionsList.Count; work++)                        // 読み込んだミッションの数だけ
        {
            // Enables the button at the first status-1 entry found and returns; only when none
            // exists are all four parts disabled and the label grayed. The label child of this
            // button is also named btn_back_Label.
            if (((MissionList)Share.get().param.missionsList[work]).status == 1)                       // ステータスが達成可能なら
            {
                getAllBtn.GetComponent<BoxCollider>().enabled = true;                                           // いっかつボタンぽちぽち有効
                getAllBtn.GetComponent<UIButtonScale>().enabled = true;                                         // 見た目でわかるように
                getAllBtn.GetComponent<UIButtonMessage>().enabled = true;                                       // いっかつボタンぽちぽち有効
                getAllBtn.transform.FindChild("btn_back_Label").GetComponent<UILabel>().color = Color.white;    // 見た目でわかるように
                return;
            }
        }
        getAllBtn.GetComponent<BoxCollider>().enabled = false;                                          // いっかつボタンぽちぽち無効
        getAllBtn.GetComponent<UIButtonScale>().enabled = false;                                        // いっかつボタンぽちぽち無効
        getAllBtn.GetComponent<UIButtonMessage>().enabled = false;                                      // いっかつボタンぽちぽち無効
        getAllBtn.transform.FindChild("btn_back_Label").GetComponent<UILabel>().color = Color.gray;     // 見た目で分からせる
    }

    /// <summary>
    /// ダイアログの確定ボタンを押した場合
    /// </summary>
    private void dialogButton()
    {
        // Callback for every result and error dialog opened with "dialogButton"; it closes the
        // dialog and unlocks the page and footer that the confirm paths locked.
        _dialog.close("");                                                  // ダイアログを閉じる
        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);    // 操作可能にする
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);   // 操作可能にする
    }

    /// <summary>
    /// 初期位置調整
    /// </summary>
    /// <param name="Num">基本位置にプラスする座標</param>
    public void MissionPosSet(int Num)
    {
        // Offsets the grid from its Awake position, adjusted for the list's current local y, by
        // 100 units per step. Example: gridPos 200, list y 50 and Num 3 give 200 - 50 + 300 = 450.
        float PosY = gridPos - listObj.transform.localPosition.y + Num * 100;   // リストの座標の取得と移動したい座標を足す
        gridObj.transform.localPosition = new Vector3(gridObj.transform.localPosition.x, PosY, gridObj.transform.localPosition.z);  // 移動したい座標を指定する
    }

    /// <summary>
    /// DBミッションを取得
    /// </summary>
    /// <param name="i">表示順</param>
    /// <returns>現在のソート合わせたIDからミッションデータを取得</returns>
    private MISSION_DATA GetDBMissionData(int i)
    {
        // Maps a sorted position to its mission ID, then uses that ID as a missionTable index.
        return Share.get().dataTableManager.missionTable[((MissionList)_sortMission[i]).misstionID];
    }

    /// <summary>
    /// 現在ソート結果listから引数に一致するmissionIndex持つワーク変数がどこにあるかを検索し返す
    /// </summary>
    /// <param name="missionIndex">ミッションID</param>
    /// <returns>表示順</returns>
    private int GetMissionWorkIndex(int missionIndex)
    {
        // Linear search by ID over the sorted positions, returning the first match; it returns 0
        // when nothing matches, which is also the position SortMissionList gives missionsList[0].
        for (int i = 0; i < _sortMission.Count; i++)
        {
            if(((MissionList)_sortMission[i]).misstionID == missionIndex)
            {
               return i;
            }
        }
        return 0;
    }


    /// <summary>
    /// ボタンオブジェクトパーツ管理
    /// </summary>
    private struct BtnParts
    {
        /// <summary>
        /// One row's cached parts: the row object, the backgrounds c00, c01 and c02, and the
        /// mission text label. As a struct it is changed only through missionBtn[index] so edits
        /// land in the array; copying it to a local first would change only the copy.
        /// </summary>
        public GameObject missionObj;
        public GameObject missionBtn0;
        public GameObject missionBtn1;
        public GameObject missionBtn2;
        public UILabel missionText;
    }

}
