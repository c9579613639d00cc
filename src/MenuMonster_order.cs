/*
 * Runs the team order page of the monster menu, where five decks are arranged. Awake binds the
 * common window, the first cell and the send button, then localizes the cell labels. init runs on
 * each entry: it does one-time setup, reloads decks and team, and sorts the list, after which
 * didInit snapshots the order as a baseline. isSendOrder checks costs and that baseline and, if
 * the order changed, sends it and blocks input. responseTeam handles the reply, and nextScene
 * saves the team and moves to the top page, while _msg records which dialog is open so
 * dialogButton can close it and restore input.
 */
using UnityEngine;
using System.Collections.Generic; // for Dictionary


public class MenuMonster_order : BasePage {
	/// <summary>
	/// Holds the local position of the first cell, captured once in init and passed to _order.setUp
	/// on every entry.
	/// </summary>
	public struct Origin {
		public Vector3 pos;
	}

	/// <summary>
	/// Values for _msg naming the dialog currently shown: an order error, the connecting notice, or
	/// a network error.
	/// </summary>
	private class Msg
	{
		public const int OrderNG  =  0;
		public const int NetConnect	= 100;
		public const int NetError		= 101;
	}

	private RaldanoBackButton _backButton;
	private Order _order;
	private MenuMonster _monster;
	private CellRace_order[] _cell = new CellRace_order[5];

	private GameObject _common;

    private Origin _origin;

    private Dialog _dialog;
    private int _msg;
    private UIButtonMessage _sendButton;

    /// <summary>
    /// Set by isSendOrder so a successful responseTeam knows whether to continue to nextScene.
    /// </summary>
    private bool _nextScene;
    /// <summary>
    /// Guards the one-time part of init.
    /// </summary>
    private bool _initAwake;

	/// <summary>
	/// Debounce flag for the Android back key, cleared 0.5 seconds after being set.
	/// </summary>
	private bool androidBackKey = false;

	private static Dictionary<string,int> qs;

	private static Dictionary<string,int> qt;

	void Awake () {
		foreach (Transform child in gameObject.GetComponentsInChildren<Transform>()) {
			switch (child.name) {
			case "Common":
				_common = child.gameObject;
				break;
			case "btn_supp":
				_sendButton = child.gameObject.GetComponent<UIButtonMessage>();
				break;
			}
		}

		// Only the child named "win0" is bound here, into _cell[0].
		foreach (Transform child in _common.GetComponentsInChildren<Transform>()) {
			switch (child.name) {
			case "win0":
				_cell[0] = child.gameObject.GetComponent<CellRace_order>();
				break;
			}
		}


        _order = gameObject.GetComponent<Order>();
        _order.awake((int)Order.Mode.Monster);
		_backButton = Utility.addBackButton (gameObject);
		
		InitText_MenuMonster_order();
	}

	void Update() {
		// escape: Android Back key.
		if(Application.platform == RuntimePlatform.Android  && Input.GetKeyUp(KeyCode.Escape))
		{
			//連打防止
			if( androidBackKey ) {
				return;
			}
			// The back key acts only on page 6 with tutorialFlg 100 and an open dialog, closing it
			// as if cancel were chosen.
			if (Utility.monster ().pageMgr ().getPage () == 6 &&
				Share.get ().save.tutorialFlg == 100) {
				if (_dialog != null &&
					_dialog.gameObject.activeSelf == true) {
					androidBackKey = true;
					Invoke("AndroidBackKeyInit",0.5f);
					_backButton.clear();
					dialogButton( _dialog.cancel() );
				} 
			} 
		}
	}
	
	private void AndroidBackKeyInit() {
		androidBackKey = false;
	}

	public override void init() {
		// Creating the order, placing the cells and binding the send button happen once;
		// everything after this block repeats each time the page opens.
		if (!_initAwake) {
			_order.create ();
			Utility.cellOrder (_cell, _order.gameObject);
            _origin.pos = _cell[0].transform.localPosition;

            _dialog = Utility.dialog();
            RaldanoNGUIUtility.setButtonMessage(_sendButton, gameObject, "sendButton");
            _initAwake = true;
        }
        _backButton.clear();

        _monster = Utility.monster();

        _monster.dispObjMoveDown();
        _monster.setBackButton(true, gameObject, "backButton");
        _monster.setSortButton(true, gameObject, "sortButton");
        _monster.setPageTitleName(true, 6);
		Utility.tab ().headerMoveUp();
        _monster.setSortLabel();

        // Starts on page 0 with decks reloaded through setDeck and the team taken from save data.
        _order.setPage(0);
        setDeck();
        _order.setTeam(Share.get().save.team);
        _order.setUp(_cell, _origin.pos);
        _order.initUpdate(_monster.getLabel());
        _order.setTexEnabledHide();
        sort();
    }

	public override void didInit() {
        _order.setTexEnabledShow();
        // The JSON and team captured here are the baseline isSendOrder compares against to decide
        // whether anything must be sent.
        _order.originJson = _order.getJsonFormat();
        _order.originTeam = _order.getTeam();
        _monster.setButtonCollider(true);
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
    }

	public override void exit() {
        _monster.dispObjMoveDown();
        _monster.setBackButton(false, gameObject, "backButton");
        _monster.setSortButton(false, gameObject, "sortButton");
    }

	void InitText_MenuMonster_order(){
		
		// Fills the first cell's fixed labels from the string table.
		if (_cell [0].transform != null) {
			_cell [0].transform.FindChild ("window_player_Label").GetComponent<UILabel> ().text = Share.get ().dataTableManager.GetString ("STRING_PLAYER");
			_cell [0].transform.FindChild ("leader_Label").GetComponent<UILabel> ().text = Share.get ().dataTableManager.GetString ("RACE_order_reader");
			_cell [0].transform.FindChild ("supporter_Label").GetComponent<UILabel> ().text = Share.get ().dataTableManager.GetString ("RACE_order_supp");
			(_cell [0].transform.FindChild ("num_cost").FindChild ("TextCost_Label")).GetComponent<UILabel> ().text = 
				Share.get ().dataTableManager.GetString ("RACE_order_cost");
		}


	}
	void backButton() {
        // While either dialog is open the press is dropped and the back button cleared.
        if (Utility.dialog().isOpen() || Utility.dialogMonster().isOpen()) {
            _backButton.clear();
            return;
        }
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
		// isSendOrder returns false only when the order is unchanged, so the page is left at once.
		// Otherwise the page stays until a successful reply calls nextScene or an error dialog is
		// dismissed.
		if (!isSendOrder(true)) {
			nextScene();
		}
	}

    void sendButton() {
        // Also passes true, so a successful send leaves the page as well; an unchanged order does
        // nothing here.
        isSendOrder(true);
    }

    void nextScene() {
        // The team is written to save data and the file saved before moving from the order page to
        // the top page.
        Share.get().save.team = _order.getTeam();
        Share.get().file.save();
        _monster.pageMgr().moveRight((int)MenuMonster.Page.top, (int)MenuMonster.Page.order);
        _monster.setButtonCollider(false);
    }

    void responseTeam() {
        RaldanoNetwork net = Share.get().network;
        bool status = false;
        // Only network status 1 is read as a reply; any other status shows the generic error
        // dialog.
        if (net.getStatus() == 1) {
            JSONObject json = new JSONObject(net.textUTF8());
            int ret = NetUtility.getStatus(json);
            switch (ret) {
            // On OK the sent order becomes the new baseline, the connecting dialog closes and
            // input returns; nextScene follows only if the send was started with it.
            case (int)NetUtility.StatusCode.OK:
                _order.originJson = _order.getJsonFormat();
                _order.originTeam = _order.getTeam();
                _dialog.close(string.Empty);
                setBoxCollider(true);
                _order.refresh(_monster.getLabel());
                if (_nextScene) {
                    nextScene();
                }
                break;


            // A team cost error and any unlisted code fall through to the same network error
            // dialog as a failed connection.
            case (int)NetUtility.StatusCode.TeamCostError:
                status = true;
                break;

            case (int)NetUtility.StatusCode.AccountInputError:
            case (int)NetUtility.StatusCode.SessionIdError:
            case (int)NetUtility.StatusCode.Limit:
            case (int)NetUtility.StatusCode.Maintenance:
            case (int)NetUtility.StatusCode.VersionError:
                // These codes go to the shared alert instead, and this page's connecting dialog
                // and disabled colliders are left as they are.
                Share.get().alertDialog(ret);
                break;

            default:
                status = true;
                break;
            }
        } else {
            status = true;
        }
        
        if(status) {
            _dialog.close(string.Empty);
            _msg = Msg.NetError;
            _dialog.open(
                Share.get().dataTableManager.GetString("NET_title"),
                Share.get().dataTableManager.GetString("NET_error"),
                gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
        }
    }

    void sortButton() {
        _monster.sortButton();
        sort();
    }

    void sort() {
        _monster.setSortLabel();
        // Maps the menu's sort label to the list's sort; an unknown label keeps the current order,
        // but the page is still refreshed.
        switch (_monster.getLabel()) {
        case (int)MenuMonster.Label.time:
            _order.userDrag().monsterListSort((int)UserDrag.Sort.time);
            break;
        case (int)MenuMonster.Label.rarity:
            _order.userDrag().monsterListSort((int)UserDrag.Sort.rarity);
            break;
        case (int)MenuMonster.Label.element:
            _order.userDrag().monsterListSort((int)UserDrag.Sort.element);
            break;
        case (int)MenuMonster.Label.type:
            _order.userDrag().monsterListSort((int)UserDrag.Sort.type);
            break;
        case (int)MenuMonster.Label.level:
            _order.userDrag().monsterListSort((int)UserDrag.Sort.level);
            break;
        }
        _order.pageUpdate(_monster.getLabel(), true);
    }

    void dialogButton(GameObject obj) {
        bool status = false;
        // All three dialog kinds close the same way; an unknown _msg only clears the back button.
        switch (_msg) {
        case Msg.OrderNG:
            status = true;
            break;
        case Msg.NetConnect:
            status = true;
            break;
        case Msg.NetError:
            status = true;
            break;
        }
        if (_backButton != null) {
            _backButton.clear();
        }
        if(status) {
            _dialog.close(string.Empty);
            setBoxCollider(true);
        }
    }

    /// <summary>
    /// Turns colliders on this page, the tab footer and the menu buttons on or off together, which
    /// blocks input while a dialog is up.
    /// </summary>
    void setBoxCollider(bool flag) {
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, flag);
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
        _monster.setButtonCollider(flag);
    }

    void setDeck() {
        // Slots 0 to 3 of each of the five decks come from the saved team deck serial IDs, and
        // slot 4 is always set to 0.
        for (int i = 0; i < 5; ++i) {
            _order.setDeckSerialId(i, 0, Utility.getTeamDeck(i).serialId1);
            _order.setDeckSerialId(i, 1, Utility.getTeamDeck(i).serialId2);
            _order.setDeckSerialId(i, 2, Utility.getTeamDeck(i).serialId3);
			_order.setDeckSerialId(i, 3, Utility.getTeamDeck(i).serialId4);
			_order.setDeckSerialId(i, 4, 0);
        }
    }

    /// <summary>
    /// Returns true when it opened a dialog (a cost error, an empty-team error, or the connecting
    /// notice for a send) and false only when nothing changed, so callers leave at once only on
    /// false.
    /// </summary>
    public bool isSendOrder(bool nextScene) {
        string orderJson = _order.getJsonFormat();
        bool overCost = false;
        string msg = string.Empty;
        string[] texts = 
        {
            "A",
            "B",
            "C",
            "D",
            "E"
        };
        _nextScene = nextScene;
        // Each deck whose cost exceeds the user's deckCost adds a line naming it by letter; for
        // example, decks 0 and 2 over the limit give lines ending " A" and " C" before the cost
        // message.
        for (int i = 0; i < _order.cost.Length; ++i) {
            if (_order.cost[i] > Share.get().param.user.deckCost) {
                msg += Share.get().dataTableManager.GetString("MONSTER_03020_order_ng_team");
                msg += " "+texts[i]+"\n";
                overCost = true;
            }
        }
        if (overCost) {
            _msg = Msg.OrderNG;
            _dialog.open(
                string.Empty,
                msg + Share.get().dataTableManager.GetString("MONSTER_03020_order_ng_cost"),
                gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
            setBoxCollider(false);
            return true;
        }
        // A selected team whose cost is 0 is refused with its own dialog.
        if (_order.cost[_order.getTeam()] == 0) {
            _msg = Msg.OrderNG;
            _dialog.open(
                Share.get().dataTableManager.GetString("MONSTER_03020_order_ng_deck0"),
                Share.get().dataTableManager.GetString("MONSTER_03020_order_ng_deck1"),
                gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
            setBoxCollider(false);
            return true;
        }
        // An unchanged JSON and team, compared with the didInit or last successful baseline, means
        // there is nothing to send.
        if (orderJson == _order.originJson && _order.getTeam() == _order.originTeam) {
            return false;
        }
        // orderJson was captured at the top, so the request carries the order built before this
        // reload.
        setDeck();
        _msg = Msg.NetConnect;
        // Label.none opens the connecting notice with no buttons, so it stays until responseTeam
        // closes or replaces it.
        _dialog.open(
            string.Empty,
            Share.get().dataTableManager.GetString("NET_connect"),
            gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
        // The team is sent as a one-based number, so team 0 goes out as 1.
        NetUtility.sendUserTeam(gameObject, "responseTeam", orderJson, _order.getTeam() + 1);
        setBoxCollider(false);
        return true;
    }
}
