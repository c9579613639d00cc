/*
 * Shows the race supporter list fetched from the server, lets the player sort it, and puts the
 * chosen supporter into the fifth deck slot before moving to the confirm page. init sets up the
 * race page buttons and clears the supporter thumbnail. It points the card buttons in the current
 * team's drop slots at cell3, then requests the list unless the confirm page is current.
 * responseRaceSupportList parses the JSON into Friend records, makeList clones one cell per
 * record, and sort renames the cells so the scroll can order them. While a dialog is open, box
 * colliders on this page, the footer and the race buttons are off, and they come back on when it
 * closes.
 */
using UnityEngine;
using System;
using System.Collections;


public class MenuRace_friend : BasePage
{
    private RaldanoBackButton _backButton;
    private GameObject _win0;
    private ArrayList _list = new ArrayList();
    private BaseCell[] _cell;
    private Scroll _scroll;
    /// <summary>
    /// Sort keys that sortButton cycles through. sort switches on these values: 0 element, 1 rp, 2
    /// speed, 3 life, 4 cost.
    /// </summary>
    private int[] _label = {
        0,
        1,
        2,
        3,
        4,
    };
    private int _sort;
    private Dialog _dialog;
    private DialogMonster _dialogMonster;
    /// <summary>
    /// Codes stored in _msg so dialogButton can tell whether the open dialog is the connecting
    /// notice or the network error.
    /// </summary>
    private class Msg {
        public const int NetConnect = 100;
        public const int NetError = 101;
    }
    private int _msg;
    private int _lastAccess;
    private MenuRace _race;
    /// <summary>
    /// Set for half a second after a back-key press, so further Escape releases in that window are
    /// ignored.
    /// </summary>
    private bool androidBackKey;

    void Awake()
    {
        Transform[] array = gameObject.GetComponentsInChildren<Transform>();
        UIGrid grid = null;
        UIScrollBar bar = null;
        foreach (Transform t in array)
        {
            switch (t.name)
            {
            case "friend":
                _scroll = t.gameObject.GetComponent<Scroll>();
                break;
            case "grid":
                grid = t.gameObject.GetComponent<UIGrid>();
                break;
            case "Scroll Bar":
                bar = t.gameObject.GetComponent<UIScrollBar>();
                break;
            case "win0":
                _win0 = t.gameObject;
                break;
            }
        }
        _backButton = Utility.addBackButton(gameObject);
        
        // Gives the grid and scroll bar found above to the scroll component. _cell stays null
        // until makeList builds it.
        _scroll.attachComponent(grid, bar);
        _cell = null;

        _lastAccess = 0;
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            if (androidBackKey)return;
            // The key only acts while this page is current and the tutorial flag equals 100.
            if (Utility.race().pageMgr().getPage() != (int)MenuRace.Page.friend)return; 
            if (Share.get().save.tutorialFlg != 100)return;
            if (_dialogMonster != null && _dialogMonster.gameObject.activeSelf)
            {
                androidBackKey = true;
                Invoke("AndroidBackKeyInit",0.5f); 
                // Imitates a press on the dialog's cancel button by sending its configured
                // function name to its target, passing the button itself.
                string name = _dialogMonster.cancel().GetComponent<UIButtonMessage>().functionName;
                GameObject obj = _dialogMonster.cancel().GetComponent<UIButtonMessage>().target;
                if (obj != null)
                {
                    obj.SendMessage(name,_dialogMonster.cancel());
                }
            }
        }
    }
    private void AndroidBackKeyInit()
    {
        androidBackKey = false;
    }

    public override void init()
    {
        _race = Utility.race();
        _backButton.isDisabled = true;
        _list.Clear();
        _race.setBackButton(true, gameObject, "backButton");
        _race.setSortButton(true, gameObject, "sortButton");
        _race.sortButtonMoveIn();
        _race.setPageTitleName(true, (int)MenuRace.Page.friend);
        // _win0 is the template cell. It is shown around _scroll.init() and hidden again, and
        // makeList does the same while cloning it.
        RaldanoNGUIUtility.setActive(_win0, true);
        _dialog = Utility.dialog();
        _dialogMonster = Utility.dialogMonster();
        // Passing -1 hides the supporter thumbnail in drop slot 4 of the current team.
        setSupporter(-1);
        
        _scroll.init();
        
        RaldanoNGUIUtility.setActive(_win0, false);

        // Restores the last sort index, which exit writes back to the same shared field.
        _sort = Share.get().param.mainGame.raceSupporterSort;

        CellRace_order cell = _race.cell()[Share.get().save.team];
        // Each card already in the team's drop slots gets its button message routed to cell3,
        // which opens the monster dialog for that card.
        for (int i = 0; i < cell.dropRoot.Length; i++)
        {
            if (cell.dropRoot[i].isCard())
            {
                Transform[] array2 = cell.dropRoot[i].gameObject.GetComponentsInChildren<Transform>();
                foreach (Transform t in array2)
                {
                    TestDrag testDrag = t.gameObject.GetComponent<TestDrag>();
                    if ((bool)testDrag)
                    {
                        UIButtonMessage btnMsg_ = t.gameObject.GetComponent<UIButtonMessage>();
                        RaldanoNGUIUtility.setButtonMessage(btnMsg_, gameObject, "cell3");
                    }
                }
            }
        }
        // No request is sent while the confirm page is current.
        if (_race.pageMgr().getPage() != (int)MenuRace.Page.confirm)
        {
            connectSupportList();
        }
    }

    public override void didInit()
    {
        _backButton.clear();
        _backButton.isDisabled = false;
        setBoxCollider(true);
        _race.setBackCollider(true);
    }

    public override void exit()
    {
        Share.get().param.mainGame.raceSupporterSort = _sort;
    }


    private void backButton()
    {
        // While either dialog is open, the press is dropped and the back button is reset so it can
        // fire again.
        if (Utility.dialog().isOpen() || Utility.dialogMonster().isOpen())
        {
            _backButton.clear();
            return;
        }
        else
        {
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
            // Slides back to the order page, clears the supporter thumbnail and turns off the race
            // back collider.
            _race.pageMgr().moveRight((int)MenuRace.Page.order, (int)MenuRace.Page.friend);
            setSupporter(-1);
            _race.setBackCollider(false);
        }
    }


    private void sortButton()
    {
        // Steps through the indices 0 to 4 of _label, then wraps back to 0.
        _sort++;
        if (_sort > _label.Length - 1)
        {
            _sort = 0;
        }
        
        sort();
    }  

    private void dialogButton(GameObject obj_)
    {
        bool enable = false;
        // NetConnect closes the dialog and re-enables colliders. NetError resends the request,
        // which reopens the connecting dialog.
        switch (_msg)
        {
        case Msg.NetConnect:
            enable = true;
            break;
        case Msg.NetError:
            connectSupportList();
            break;
        }
        if (enable)
        {
            _dialog.close(string.Empty);
            setBoxCollider(true);
        }
    }

    private void dialogMonsterButton(GameObject obj_)
    {
        _dialogMonster.close(string.Empty);
        setBoxCollider(true);
    }

    private void setBoxCollider(bool flag)
    {
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject,flag);
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);

        _race.setButtonCollider(flag);
        _race.setCommonCollider(flag);
    }
    
    private void sort()
    {
        _race.setSortLabel(_label[_sort]);
        switch (_label[_sort])
        {
        case 4:
            // Cells are renamed so that ordering by name gives the wanted order. Descending stats
            // use 99999999 minus the value, padded to 8 digits. Example: cost 5 gives
            // "cell_99999994" and cost 12 gives "cell_99999987", so cost 12 comes first.
            for (int i = 0; i < _cell.Length; i++)
            {
                _cell[i].name = "cell" + string.Format("_{0:D8}", 99999999 - ((CellRace_friend)_cell[i]).param.cost);
            }
            break;
        case 3:
            for (int i = 0; i < _cell.Length; i++)
            {
                _cell[i].name = "cell" + string.Format("_{0:D8}", 99999999 - ((CellRace_friend)_cell[i]).param.life);
            }
            break;
        case 2:
            for (int i = 0; i < _cell.Length; i++)
            {
                _cell[i].name = "cell" + string.Format("_{0:D8}", 99999999 - ((CellRace_friend)_cell[i]).param.speed);
            }
            break;
        case 0:
            for (int i = 0; i < _cell.Length; i++)
            {
                // Element uses the value directly, so this key orders from low to high.
                _cell[i].name = "cell" + string.Format("_{0:D8}", ((CellRace_friend)_cell[i]).param.element);
            }
            break;
        case 1:
            for (int i = 0; i < _cell.Length; i++)
            {
                _cell[i].name = "cell" + string.Format("_{0:D8}", 99999999 - ((CellRace_friend)_cell[i]).rp.Value);
            }
            break;
        }
        _scroll.sort();
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
    }
    
    
    private void cell(GameObject obj_)
    {
    // Picking a supporter moves to the confirm page. It then rebuilds the shared deck from the
    // team's current cards and puts the chosen supporter in slot 4.
    _backButton.isDisabled = true;
        CellRace_friend cell = obj_.GetComponent<CellRace_friend>();
        _race.pageMgr().moveLeft((int)MenuRace.Page.confirm, (int)MenuRace.Page.friend);
        //配置初期化
        MonsterCard card_;
        // Every deck id is zeroed first, so slots with no card in their drop root stay empty.
        for (int i = 0; i < Share.get().param.mainGame.deck.Length; i++)
        {
            Share.get().param.mainGame.deck[i].id = 0;
        }
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
        _race.setCommonCollider(false);
        CellRace_order coring = _race.cell()[Share.get().save.team];
        // Deck index i follows drop slot i. Each card's serial id (the TestDrag tagZ) is looked up
        // to copy its id and exp into the deck.
        for (int i = 0; i < coring.dropRoot.Length; i++)
        {
            if (coring.dropRoot[i].isCard())
            {
                Transform[] array = coring.dropRoot[i].gameObject.GetComponentsInChildren<Transform>();
                foreach (Transform t in array)
                {
                    TestDrag testDrag = t.gameObject.GetComponent<TestDrag>();
                    if ((bool)testDrag)
                    {
                        card_ = Utility.findMonsterCard(testDrag.tagZ);
                        Share.get().param.mainGame.deck[i].serialId = testDrag.tagZ;
                        Share.get().param.mainGame.deck[i].id = card_.id;
                        Share.get().param.mainGame.deck[i].exp = card_.exp;
                        Utility.setMonsterData(Share.get().param.mainGame.deck[i], Share.get().param.mainGame.deck[i].id, Share.get().param.mainGame.deck[i].exp);
                    }
                }
            }
        }
        setSupporter(cell.param.monsterId);
        // Slot 4 is the supporter slot. serialId -1 there marks a card that is not looked up by
        // serial like the player's own cards.
        coring.dropRoot[4].drop().F5();
        Share.get().param.mainGame.deck[4].serialId = -1;
        Share.get().param.mainGame.deck[4].id = cell.param.monsterId;
        Share.get().param.mainGame.deck[4].exp = cell.param.exp;
        Utility.setMonsterData(Share.get().param.mainGame.deck[4], Share.get().param.mainGame.deck[4].id, Share.get().param.mainGame.deck[4].exp);
        // A monster id of -1 is stored as 0.
        if (Share.get().param.mainGame.deck[4].id == -1)
        {
            Share.get().param.mainGame.deck[4].id = 0;
        }
        // The supporter's name, friend flag and user id are kept in shared game state next to the
        // deck.
        Share.get().param.mainGame.supporterName = cell.nameLabel.text;
        Share.get().param.mainGame.supporterFriend = cell.param.supporter;
        Share.get().param.mainGame.supporterUserId = cell.param.userId;
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
    }   


    private void cell2(GameObject obj_)
    {
        // The card button sits two levels below the cell object, so the cell component is read
        // from its grandparent.
        CellRace_friend cell = obj_.transform.parent.parent.GetComponent<CellRace_friend>();
        _dialogMonster.open(string.Empty, string.Empty, gameObject, "dialogMonsterButton");
        MONSTER_DATA amd_ = Share.get().dataTableManager.monsterTable[cell.param.monsterId];
        // The level comes from the supporter's exp, using the monster's exp type and maximum level
        // from the monster table.
        int level_ = Utility.getMonsterLevel(amd_.ExpType, cell.param.exp, amd_.MaxLv);
        Utility.monsterDialogParam(_dialogMonster, cell.param.monsterId, level_);
        setBoxCollider(false);
    }

    private void cell3(GameObject obj_)
    {
        TestDrag testDrag = obj_.GetComponent<TestDrag>();
        _dialogMonster.open(string.Empty, string.Empty, gameObject, "dialogMonsterButton");
        Utility.monsterDialogParam(_dialogMonster, Utility.findMonsterCard(testDrag.tagZ).id, Utility.getMonsterLevel(testDrag.tagZ));
        setBoxCollider(false);
    }
    
    
    /// <summary>
    /// Finds the first TestDrag under drop slot 4 and shows or hides its texture. An id of -1 hides
    /// it; any other id loads that card's texture.
    /// </summary>
    private void setSupporter(int id)
    {
        CellRace_order cell = Utility.race().cell()[Share.get().save.team];
        Transform[] array2 = cell.dropRoot[4].gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform t in array2)
        {
            TestDrag testDrag = t.gameObject.GetComponent<TestDrag>();
            if ((bool)testDrag)
            {
                UITexture thumbnail_ = t.gameObject.GetComponent<UITexture>();
                if (id == -1)
                {
                    thumbnail_.enabled = false;
                }
                else
                {
                    thumbnail_.enabled = true;
                    Utility.setCardTexture(thumbnail_, id);
                }
                break;
            }
        }
    }


    private void makeList()
    {
        int num = _list.Count;

        RaldanoNGUIUtility.setActive(_win0, true);
        
        // Old cells are removed before one new cell per Friend record is cloned from _win0.
        Utility.removeCell(ref _cell);
        _cell = new BaseCell[num];

        _scroll.cloneCell(_win0, _cell, new Vector3(0, 0, 0));
        for (int i = 0; i < _cell.Length; i++)
        {
            CellRace_friend cell = (CellRace_friend)_cell[i];
            Friend data = (Friend)_list[i];
            cell.awake();
            // Status 2 marks a friend supporter; every other status is shown as a challenger.
            if (data.status == 2)
            {
                cell.setSupporter(data.point);
            }
            else
            {
                //挑戦
                cell.setChallenger(data.point);
            }
            cell.setRp(data.level);
            cell.nameLabel.text = data.name;
            MONSTER_DATA amd_ = Share.get().dataTableManager.monsterTable[data.monsterId];
            // Speed and life are derived from the monster's min/max values at its level. They are
            // stored on the cell so sort can use them later.
            cell.param.speed = Utility.getLevelParamTekitou(amd_.SpeedMin, amd_.SpeedMax, amd_.MaxLv, Utility.getMonsterLevel(amd_.ExpType, data.exp, amd_.MaxLv));
            cell.param.life = Utility.getLevelParamTekitou(amd_.LifeMin, amd_.LifeMax, amd_.MaxLv, Utility.getMonsterLevel(amd_.ExpType, data.exp, amd_.MaxLv));
            cell.param.cost = amd_.Cost;
            cell.param.element = amd_.Element;
            cell.setSpeed(cell.param.speed);
            cell.setParam(data.monsterId, data.exp, data.userId);
            cell.setCard(cell.param.monsterId);
            RaldanoNGUIUtility.setButtonMessage(cell.boardBtnMsg, gameObject, "cell");
            RaldanoNGUIUtility.setButtonMessage(cell.cardBtnMsg, gameObject, "cell2");
        }

        RaldanoNGUIUtility.setActive(_win0, false);
        // Sorting straight after building applies the current _sort to the new cells.
        sort();
    }


    private void connectSupportList()
    {
        _msg = Msg.NetConnect;
        _dialog.open(String.Empty, Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton");
        // The reply arrives later through the "responseRaceSupportList" message, and colliders
        // stay off until it is handled.
        NetUtility.sendRaceSupportList(gameObject, "responseRaceSupportList");
        setBoxCollider(false);
    }
    private void responseRaceSupportList()
    {
        RaldanoNetwork net = Share.get().network;
        bool error = false;
        if (net.getStatus() == RaldanoNetwork.NETWORK_SUCCESS)
        {
            JSONObject response = new JSONObject(net.textUTF8());
            int status = NetUtility.getStatus(response);
            switch (status)
            {
            case NetUtility.STATUS_OK:
                // 助っ人一覧 (status 2:フレンド、それ以外:挑戦者)
                _list.Clear();
                JSONObject supporters = response.GetField("supporters");
                if (supporters != null)
                {
                    foreach (JSONObject jo in supporters.list)
                    {
                        // Null entries in the supporters array are skipped.
                        if (jo.ToString() == "null") continue;
                        Friend data = new Friend();
                        data.clear();
                        data.userId = NetUtility.getFieldInt(jo, "user_id");
                        data.name = NetUtility.getFieldStrDec(jo, "name");
                        data.status = NetUtility.getFieldInt(jo, "status");
                        data.level = NetUtility.getFieldInt(jo, "level");
                        data.monsterId = NetUtility.getFieldInt(jo, "monster_id");
                        data.exp = NetUtility.getFieldInt(jo, "exp");
                        data.point = NetUtility.getFieldInt(jo, "point");
                        _list.Add(data);
                    }
                }
                makeList();
                _dialog.close(string.Empty);
                setBoxCollider(true);
                break;
            // These statuses go to the shared alert dialog and return without showing the retry
            // dialog.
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
        else
        {
            error = true;
        }
        // A failed request or an unknown status opens the error dialog. Its button resends the
        // request through dialogButton.
        if (error)
        {
            _msg = Msg.NetError;
            _dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
        }
    }
    public GameObject GetSupporterList(int cellIndex)
    {
        // cellIndex must fall within the array built by makeList, and _cell is null until the
        // first list has arrived.
        return _cell[cellIndex].gameObject;
    }
}
