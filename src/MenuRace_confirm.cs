/*
 * Confirmation page shown before a race starts. init sets up the shared back and sort buttons and
 * the title, looks up the chosen race and fills the single race cell; didInit then turns input
 * back on. The OK button locks input, opens a connecting dialog and sends the race start request.
 * responseRaceStart loads the enemy deck, capsules and race points from the reply before moving to
 * the start page, or swaps in a race point or error dialog.
 */
using UnityEngine;


public class MenuRace_confirm : BasePage {
    private RaldanoBackButton _backButton;
    private GameObject _okBtn;
    private CellRace_race _cell;
    private Dialog _dialog;
    private int _msg;
    private MenuRace _race;

    /// <summary>
    /// Values for _msg, which tells dialogButton which dialog is showing.
    /// </summary>
    private class Msg {
        public const int RacePoint_NG = 0;
        public const int NetConnect = 100;
        public const int NetError = 101;
    }

    void Awake() {
        foreach (Transform t in this.gameObject.GetComponentsInChildren<Transform>()) {
            switch (t.name) {
            case "btn_ok":
                _okBtn = t.gameObject;
                break;
            case "win0":
                _cell = t.gameObject.GetComponent<CellRace_race>();
                break;
            }
        }
        _backButton = Utility.addBackButton(this.gameObject);
        _cell.awake();

        this.transform.Find("telop").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_telop");

        // OK clicks go to okButton on this object, named by string.
        RaldanoNGUIUtility.setButtonMessage(_okBtn.gameObject, this.gameObject, "okButton");
    }

    // Use this for initialization
    void Start() {
        InitText_MenuRace_confirm();
    }

    // Update is called once per frame
    void Update() {

    }

    // ***************************************************
    // public
    // ***************************************************
    public override void init() {
        _race = Utility.race();
        // Back input stays off from here until didInit runs.
        _backButton.isDisabled = true;
        _race.setBackButton(true, this.gameObject, "backButton");
        _race.setSortButton(true, this.gameObject, "sortButton");
        _race.setPageTitleName(true, MenuRace.Page.confirm);
        _race.sortButtonMoveOut();
        _dialog = Utility.dialog();

        int gameMode = Share.get().save.gameMode;
        RACE_DATA raceData = null;
        RACE_DETAIL_DATA raceDetailData = null;
        // Finds the race whose RaceID equals the chosen raceId, then uses the same index i in
        // raceDetailTable for the current gameMode, so the two tables must be in the same order.
        // With no match, both values are passed to raceBoard as null.
        for (int i = 0; i < Share.get().dataTableManager.raceTable.Length; i++) {
            if (Share.get().dataTableManager.raceTable[i].RaceID == Share.get().param.mainGame.raceId) {
                raceData = Share.get().dataTableManager.raceTable[i];
                raceDetailData = Share.get().dataTableManager.raceDetailTable[gameMode][i];
                break;
            }
        }
        // The cell shows a freshly cleared record whose only set field is the star count from
        // raceState.
        RaceClear raceClear = new RaceClear();
        raceClear.clear();
        raceClear.star = Share.get().param.mainGame.raceState;
        Utility.raceBoard(_cell, raceData, raceDetailData, raceClear);
    }

    /// <summary>
    /// Counterpart of init: turns on the colliders of the page and footer, clears the back button
    /// and enables it again.
    /// </summary>
    public override void didInit() {
        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
        _backButton.clear();
        _backButton.isDisabled = false;
    }

    public override void exit() {

    }

    private void InitText_MenuRace_confirm() {
        this.gameObject.transform.FindChild("btn_ok_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_btn01");
    }

    // ***************************************************
    // private
    // ***************************************************
    private void backButton() {
        // While either dialog is open, the press is cleared and ignored.
        if (Utility.dialog().isOpen() || Utility.dialogMonster().isOpen()) {
            _backButton.clear();
            return;
        }
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
        _race.pageMgr().moveRight(MenuRace.Page.friend, MenuRace.Page.confirm);
        _race.setBackCollider(true);
    }

    private void sortButton() {
    }
    // ボタン押下
    private void okButton() {
        // Locks the page, the shared buttons and the footer until dialogButton unlocks them after
        // an error or race point dialog.
        _backButton.isDisabled = true;
        setBoxCollider(false);
        _msg = Msg.NetConnect;
        _dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), this.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
        int AreaGroupID = Share.get().dataTableManager.raceTable[Share.get().param.mainGame.raceId].RaceGroupID;
        int AreaID = Share.get().dataTableManager.areaTable[AreaGroupID].AreaID;
        
        // gameMode 1 is sent as 2, and any other mode as 1. The reply comes back through
        // responseRaceStart.
        NetUtility.sendRaceStart(this.gameObject, "responseRaceStart",
            Share.get().param.mainGame.raceId,
            (Share.get().save.gameMode == 1) ? 2 : 1,
            Share.get().param.mainGame.supporterUserId,
            AreaID,
            AreaGroupID
        );
        // Extra level-start tracking runs only when loginType is 3.
        if (Share.get().save.loginType == 3) {
            GTokenAnalytics.levelStartTracking(Share.get().dataTableManager.raceTable[Share.get().param.mainGame.raceId].RaceName, Share.get().param.mainGame.raceId);
        }
    }

    private void responseRaceStart() {
        RaldanoNetwork net = Share.get().network;
        bool error = false;
        if (net.getStatus() == RaldanoNetwork.NETWORK_SUCCESS) {
            JSONObject response = new JSONObject(net.textUTF8());
            int status = NetUtility.getStatus(response);
            switch (status) {
            case NetUtility.STATUS_OK:
                // 相手のデッキ
                MonsterCard[] enemy = Share.get().param.mainGame.enemyDeck;
                // Every enemy slot is cleared first, so slots without data stay empty.
                for (int i = 0; i < enemy.Length; i++) {
                    enemy[i].clear();
                }
                JSONObject monsters = response.GetField("monsters");
                if (monsters != null) {
                    int k = 0;
                    foreach (JSONObject jo in monsters.list) {
                        // k advances only for stored monsters, so null entries leave no gaps and
                        // surplus ones are skipped. For example, with 3 slots and entries [A,
                        // null, B, C, D], A, B and C fill slots 0 to 2 and D is dropped.
                        if (jo.ToString() == "null" || k >= enemy.Length) continue;
                        Utility.setMonsterData(enemy[k], NetUtility.getFieldInt(jo, "monster_id"), NetUtility.getFieldInt(jo, "exp"));
                        k++;
                    }
                }
                // カプセルの中身
                MonsterCard[] capsule = Share.get().param.mainGame.capsuleItem;
                JSONObject capsules = response.GetField("capsules");
                // Each capsule slot is cleared, then filled from the same index of capsules. A
                // reply with two entries for four slots leaves slots 2 and 3 empty.
                for (int i = 0; i < capsule.Length; i++) {
                    capsule[i].clear();
                    if (capsules != null && i < capsules.list.Count) {
                        Utility.setMonsterData(capsule[i], NetUtility.getFieldInt(capsules.list[i], "monster_id"), NetUtility.getFieldInt(capsules.list[i], "exp"));
                    }
                }
                // RP
                Share.get().param.user.racePoint = NetUtility.getFieldInt(response, "rp");
                // racePointNow is reset to equal the new racePoint, and the header is refreshed to
                // show it.
                Share.get().param.user.racePointNow = Share.get().param.user.racePoint;
                Share.get().param.user.update_d = NetUtility.GetFieldLong(response, "update_d");
                Utility.tab().headerParam();
                // Marks the coming game as not PvP before clearing the main game params and
                // sliding to the start page.
                Share.get().param.mainGame.isPVP = false;
                Share.get().param.mainGame.clearMainGameParam();
                _dialog.close(string.Empty);
                // オペレーター画面へ
                _race.pageMgr().moveLeft(MenuRace.Page.start, MenuRace.Page.confirm);
                break;
            // Not enough race points: the connecting dialog is swapped for an OK dialog, whose
            // press runs dialogButton.
            case 13:
                _dialog.close(string.Empty);
                _msg = Msg.RacePoint_NG;
                _dialog.open(string.Empty, Share.get().dataTableManager.GetString("RACE_02010_rp_ng"), this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
                Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
                break;
            // These statuses go to the shared alert and return without closing the dialog or
            // unlocking input.
            case 2:
            case 3:
            case 22:
            case 25:
            case 99:
                Share.get().alertDialog(status);
                return;
            default:
                error = true;
                break;
            }
        }
        else {
            error = true;
        }
        // A network failure or any other status ends in a titled error dialog, which unlocks input
        // when confirmed.
        if (error) {
            _dialog.close(string.Empty);
            _msg = Msg.NetError;
            _dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
        }
    }

    /// <summary>
    /// Covers this page, the shared back and sort buttons and the footer together.
    /// </summary>
    private void setBoxCollider(bool flag) {
        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, flag);
        _race.setButtonCollider(flag);
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
    }

    /// <summary>
    /// Callback named by every dialog opened here. NetConnect matches no case, so a press on the
    /// connecting dialog does nothing.
    /// </summary>
    private void dialogButton(GameObject obj) {
        switch (_msg) {
        case Msg.RacePoint_NG:
            _dialog.close(string.Empty);
            setBoxCollider(true);
            break;

        case Msg.NetError:
            _dialog.close(string.Empty);
            setBoxCollider(true);
            break;
        }
    }
}
