/*
 * Home panel with three mode buttons that pass control back to the race menu. Awake finds the
 * buttons by name, fills their labels from the data table and takes the shared dialog. Init runs
 * when the race menu shows this panel: it locks input behind a connecting dialog and asks the
 * server for banners. ResponseBanner rebuilds the shared event list, and unless an alert status
 * arrives, dialogButton closes the dialog and restores input. Each mode button hides this panel,
 * sets a map id and resets the race menu to the map page.
 */
using UnityEngine;


public class MenuRace_Home : MonoBehaviour {
    private GameObject _buttonFever;
    private GameObject _buttonStoty;
    private GameObject _buttonEvent;
    private Dialog _dialog;

    void Awake() {
        foreach (Transform t in this.gameObject.GetComponentsInChildren<Transform>()) {
            switch (t.name) {
                case "Button_Fever":
                    _buttonFever = t.gameObject;
                    break;

                case "Button_Story":
                    _buttonStoty = t.gameObject;
                    break;

                case "Button_Event":
                    _buttonEvent = t.gameObject;
                    break;
            }
        }

        // バトルボタンの文字を初期化
        ConstTextInit();
        _dialog = Utility.dialog();
    }

    // バトルボタンの文字を初期化
    void ConstTextInit() {
        // The event title label is optional, but the three button labels must exist under each
        // button's btn_m child.
        if (this.gameObject.transform.FindChild("TitleEvent_Label") != null) {
            this.gameObject.transform.FindChild("TitleEvent_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("HOME_TitleEvent");
        }

        _buttonFever.transform.FindChild("btn_m").FindChild("_title_fever_label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_MAIN_FEVER") + "\n" + Share.get().dataTableManager.GetString("RACE_MAIN_PVP");
        _buttonStoty.transform.FindChild("btn_m").FindChild("_title_story_label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_MAIN_STORY");
        _buttonEvent.transform.FindChild("btn_m").FindChild("_title_event_label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_MAIN_EVENT");
    }

    /// <summary>
    /// Uses _dialog from Awake, which runs first because SetActiveHomeMenu activates the object
    /// before calling Init. Nothing happens unless tutorialFlg is 100.
    /// </summary>
    public void Init() {
        if (Share.get().save.tutorialFlg == 100) {
            RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, false);
            RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
            _dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), this.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
            // The reply arrives later through ResponseBanner, which is named by string.
            NetUtility.sendUserBanner(this.gameObject, "ResponseBanner");
        }
    }

    // バナー受信
    public void ResponseBanner() {
        RaldanoNetwork net = Share.get().network;
        // A network failure, or any status with no case below, skips the update and just unlocks
        // input through dialogButton.
        if (net.getStatus() == RaldanoNetwork.NETWORK_SUCCESS) {
            JSONObject response = new JSONObject(net.textUTF8());
            int status = NetUtility.getStatus(response);
            switch (status) {
            // Clears the shared list before refilling it. A reply without an events field leaves
            // the list empty, and null entries are skipped.
            case NetUtility.STATUS_OK:
                // イベント一覧を更新
                Share.get().param.eventsList.Clear();
                JSONObject events = response.GetField("events");
                if (events != null) {
                    foreach (JSONObject jo in events.list) {
                        if (jo.ToString() == "null") continue;
                        Share.get().param.eventsList.Add(Utility.ExchangeJsonToEventData(jo));
                    }
                }
                this.gameObject.GetComponent<EventsHeld>().SetEventData(Share.get().param.eventsList);
                break;
            // These statuses show the shared alert and return early, leaving the connecting dialog
            // open and the colliders off.
            case 2:
            case 3:
            case 22:
            case 25:
            case 99:
                Share.get().alertDialog(status);
                return;
            }
        }
        dialogButton();
    }

    // 通信ダイアログを閉じて入力を戻す
    void dialogButton() {
        _dialog.close(string.Empty);
        RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
    }

    // Feverボタン
    public void ButtonFever() {
        // Sets map id 0 and, after topPage, slides on to the ranking page with the map unfocused.
        // ButtonEvent uses the same map id but stays on the map.
        Utility.race().SetActiveHomeMenu(false);
        ((MenuRace_map)Utility.race().getPage(0)).setMapId(0);
        Utility.race().topPage();
        Utility.race().pageMgr().moveLeft(MenuRace.Page.rank);
        ((MenuRace_map)Utility.race().getPage(0)).setFocus(false);
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
    }

    // Stoyボタン
    public void ButtonStory() {
        // Sets map id 1 and stays on the map page.
        Utility.race().SetActiveHomeMenu(false);
        ((MenuRace_map)Utility.race().getPage(0)).setMapId(1);
        Utility.race().topPage();
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
    }

    // EVENTボタン
    public void ButtonEvent() {
        Utility.race().SetActiveHomeMenu(false);
        ((MenuRace_map)Utility.race().getPage(0)).setMapId(0);
        Utility.race().topPage();
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
    }

    /// <summary>
    /// ホーム表示のONOFFを行う
    /// </summary>
    /// <param name="isActive">　ONOFFフラグ</param>
    public void SetReceHomeActive(bool isActive) {
        this.gameObject.SetActive(isActive);
    }

}
