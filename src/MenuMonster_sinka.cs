/*
 * Runs a monster evolution screen. The player drags one owned card onto a target slot, and the
 * screen looks up that monster's EVOLUTION_DATA. It then shows the gold price, level, stats and up
 * to five required material monsters with owned counts, and enables the action button only when a
 * target is set, gold covers the price and every material can be matched to an owned card. Confirm
 * runs gold, evolution-data and max-level checks before switching to a result view, and the second
 * button rechecks materials and sends the evolve request through NetUtility. _sinkaTargetIdx and
 * _sinkaMonsterId carry the selection between the drag callbacks, setSinkaParam, the checks and
 * CheckButtonEnable. Handlers are bound by method name through setButtonMessage and
 * SendMessage-style callbacks, so their names must stay as they are.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using UnityEngine;

public class MenuMonster_sinka : BasePage
{
    /// <summary>
    /// Records what the shared dialog was opened for, so dialogButton can decide whether its button
    /// closes it; NetConnect is deliberately absent from that decision, so the connecting dialog
    /// stays open.
    /// </summary>
    class Msg
    {
        public const int EvolveNG = 0;
        public const int NetConnect = 100;
        public const int NetError = 101;
    }

    RaldanoBackButton _backButton;
    MenuMonster _monster;
    UserDrag _userDrag;
    CellMonster_sinka _sinka;
    Dialog _dialog;
    DialogMonster _dialogMonster;
    /// <summary>
    /// Material monster ids from the target's recipe, one per slot, with -1 for an empty slot;
    /// setSinkaParam fills it and init resets it.
    /// </summary>
    int[] _sinkaMonsterId = new int[5];
    int[] _monsterCount = new int[5];
    /// <summary>
    /// tagZ of the card lying on the target slot, used with Utility.findMonsterCard; -1 means no
    /// target is selected.
    /// </summary>
    long _sinkaTargetIdx;
    /// <summary>
    /// True while the result view is shown; backButton then returns to the selection view instead
    /// of leaving the page.
    /// </summary>
    bool _result;
    int _msg;
    /// <summary>
    /// init runs on every page entry, so this flag keeps button binding and _userDrag.create() to
    /// the first entry only.
    /// </summary>
    bool _initAwake;
    GameObject sinkaObj;
    FadeOut fo;
    /// <summary>
    /// Material card textures get _shaderGray when the owned count is 0 and _shaderTran otherwise.
    /// </summary>
    Shader _shaderGray;
    Shader _shaderTran;

    /// <summary>
    /// Debounces the Android back key: it is set when a press closes a dialog and cleared 0.5 s
    /// later by AndroidBackKeyInit, so repeated presses in that window are ignored.
    /// </summary>
    bool androidBackKey = false;
    /// <summary>
    /// Resolves the UserDrag child and the CellMonster_sinka component and calls their awake
    /// methods; init relies on both fields being set here, and on the localized labels being filled
    /// once.
    /// </summary>
    void Awake()
    {
        foreach (Transform obj in this.gameObject.GetComponentsInChildren<Transform>())
        {
            switch (obj.name)
            {
                case "UserDrag": _userDrag = obj.gameObject.GetComponent<UserDrag>(); break;
            }
        }

        _sinka = this.gameObject.GetComponent<CellMonster_sinka>();
        _sinka.awake();
        _userDrag.awake();

        _backButton = this.gameObject.addBackButton();
        _shaderGray = Shader.Find("Custom/GrayscaleLol");
        _shaderTran = Shader.Find("Unlit/Transparent Colored");
        
        this.InitText_MenuMonster_sinka();
    }

    void Update()
    {
        // Escape is the Android hardware back key here, and it only closes dialogs: the page
        // manager must be on page 2 and tutorialFlg must equal 100. A regular dialog takes
        // precedence over the monster dialog, and one press closes at most one.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (!androidBackKey)
                {
                    if (Utility.monster().pageMgr().getPage() == 2)
                    {
                        if(Share.get().save.tutorialFlg==100)
                        {
							if( _dialog!=null && _dialog.gameObject.activeSelf )
							{
								androidBackKey = true;
								Invoke("AndroidBackKeyInit", 0.5f);
								// Feeds the cancel result into the same handler the dialog button
								// uses, so the Msg rules apply and a NetConnect dialog is not
								// closed by the back key.
								dialogButton( _dialog.cancel() );
							}
                            else if( _dialogMonster!=null && _dialogMonster.gameObject.activeSelf )
                            {
								androidBackKey = true;
								Invoke("AndroidBackKeyInit", 0.5f);
                                dialogMonsterButton(_dialogMonster.cancel());
                            }
                        }
                    }
                }
            }
        }
    }

    void AndroidBackKeyInit()
    {
        androidBackKey = false;
    }

	/// <summary>
	/// Rebuilds the page on every entry: header and buttons, page count, sort order, a cleared
	/// selection and target slot, touch-disabled material slots, the selection view, refreshed
	/// parameters, then the current page.
	/// </summary>
	public override void init()
    {
        if (!_initAwake)
        {
            _userDrag.create();

            RaldanoNGUIUtility.setButtonMessage(_sinka.confirmBtn.gameObject, this.gameObject, "confirmButton");
            RaldanoNGUIUtility.setButtonMessage(_sinka.sinkaBtn.gameObject, this.gameObject, "sinkaButton");

            _result = false;

            _initAwake = true;
        }

        _backButton.clear();

        _monster = Utility.monster();

        _monster.dispObjMoveDown();
        Utility.tab().headerMoveUp();

        _monster.setBackButton(true, this.gameObject, "backButton");
        _monster.setSortButton(true, this.gameObject, "sortButton");
        _monster.setPageTitleName(true,2);

        _userDrag.setUp(this.gameObject);
        _dialog = Utility.dialog();
        _dialogMonster = Utility.dialogMonster();

        RaldanoNGUIUtility.setButtonMessage(_userDrag.leftBtn(), this.gameObject, "pageLeftButton");
        RaldanoNGUIUtility.setButtonMessage(_userDrag.rightBtn(), this.gameObject, "pageRightButton");

        // Page count is the ceiling of cards divided by cards per page: 23 cards at 10 per page
        // gives 2 + 1 = 3, 20 gives exactly 2, and 0 cards gives 0.
        _userDrag.setMaxPage(Utility.monsterCardCount() / _userDrag.cardList().getCount() + (Utility.monsterCardCount() % _userDrag.cardList().getCount() != 0 ? 1 : 0));
        _userDrag.monsterList();

        sort();
        _monster.setSortLabel();

		for( int ii=0; ii<_sinkaMonsterId.Length; ++ii )
		{
			_sinkaMonsterId[ii] = -1;
			_monsterCount[ii] = 0;
		}

        _sinkaTargetIdx = -1;

        _sinka.dropRootSinka.setCard(false);
        _sinka.dropRootSinka._dropAttrNG  = 0x00;
        _sinka.dropRootSinka._dropAttrNG |= 0x01;

        _userDrag.evolveGray = true;

        _userDrag.move = 2;
        _userDrag.setPage(0);
        _userDrag.cardList().setTouch(true);

        _userDrag.pageUpdate(_monster.getLabel(), true);
        _userDrag.cardList().setTexEnabledHide();

		// In each of the five material slots, the first TestDrag found is made untouchable, so
		// material cards are display-only; this expects dropRoot to hold at least five entries.
		for(int ii=0; ii<5; ++ii)
		{
	        foreach (Transform obj in _sinka.dropRoot[ii].gameObject.GetComponentsInChildren<Transform>())
	        {
	            TestDrag dr = obj.gameObject.GetComponent<TestDrag>();
	            if (dr != null)
	            {
	                dr.touch = false;
	                break;
	            }
	        }
		}

        // Tapping the result card opens the monster detail dialog through cardTap.
        RaldanoNGUIUtility.setButtonMessage(_sinka.result.card, this.gameObject, "cardTap");

        setResult(false);
        _sinka.setGold(Share.get().param.user.gold);
        setSinkaParam();
        _sinka.textAuto.setActive(true);

        // Material drop roots are disabled so that only the target slot accepts a dragged card.
        for (int i = 0; i < _sinka.dropRoot.Length; i++)
        {
            _sinka.dropRoot[i].setEnable(false);
        }

        pageUpdate();
    }

    /// <summary>
    /// Runs after init; texture display and button colliders are switched on only at this point.
    /// </summary>
    public override void didInit()
    {
        _userDrag.cardList().setTexEnabledShow();

        _monster.setButtonCollider(true);
        Utility.tab().footer().setBoxColliderInChildren(true);
    }

    public override void exit()
    {
        _monster.dispObjMoveDown();
        _monster.setBackButton(false, this.gameObject, "backButton");
        _monster.setSortButton(false, this.gameObject, "sortButton");
    }

    void InitText_MenuMonster_sinka()
    {
        if(this.transform!=null)
        {
            this.transform.FindChild("_SINKA").FindChild("_FIELD_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_num_a_field");
            this.transform.FindChild("_SINKA").FindChild("_LV_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_num_a_lv");
            this.transform.FindChild("_SINKA").FindChild("_MAXLV_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_num_a_max");
            this.transform.FindChild("_SINKA").FindChild("_SPEED_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_friend_base");
            this.transform.FindChild("_SINKA").FindChild("text_auto").FindChild("_text_auto_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_text02");
            this.transform.FindChild("_SINKA").FindChild("kyouka_G").FindChild("ownedG_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_text_ownedG");
            this.transform.FindChild("_SINKA").FindChild("kyouka_G").FindChild("requiedG_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_text_requiedG");
            this.transform.FindChild("_SINKA").FindChild("text_kyouka_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_text06");
            this.transform.FindChild("_SINKA").FindChild("text_sozai_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_text01");
            this.transform.FindChild("btn_sinka_af").FindChild("btn_sinka_af_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_btn_sinka");
            this.transform.FindChild("btn_sinka_be").FindChild("btn_sinka_be_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_btn_sinka_kaku");
        }
    }

    /// <summary>
    /// Order matters: an open dialog swallows the press, then the result view falls back to
    /// selection, and only otherwise does the page move away with colliders disabled.
    /// </summary>
    void backButton()
    {
        if (Utility.dialog().isOpen() || Utility.dialogMonster().isOpen())
        {
            _backButton.clear();
            return;
        }

        if (_result)
        {
            setResult(false);
            return;
        }

        _monster.pageMgr().moveRight(0,2);
        _monster.setButtonCollider(false);
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
    }

    /// <summary>
    /// Three checks run in order, and each failure shows an OK dialog with its own message key and
    /// disables input until dialogButton re-enables it. isMoneyOK returning -2 (no card found for
    /// the target index) exits silently.
    /// </summary>
    void confirmButton()
    {
        switch (isMoneyOK())
        {
	        case -1:
				_msg = Msg.EvolveNG;
				_dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03019_evolve_ng_gold"), this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
				setBoxCollider(false);
				return;

	        case -2:
				return;
        }

        if (!isEvolveOK())
        {
            _msg = Msg.EvolveNG;
            _dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03019_evolve_ng_evolve"), this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
            setBoxCollider(false);
            return;
        }

        // The monster must be at its table MaxLv, so a level-29 card with MaxLv 30 is refused.
        MonsterCard card = Utility.findMonsterCard(_sinkaTargetIdx);
        MONSTER_DATA monInfo = Share.get().dataTableManager.monsterTable[card.id];
        int curLv = Utility.getMonsterLevel(_sinkaTargetIdx);
        if (curLv < monInfo.MaxLv)
        {
            _msg = Msg.EvolveNG;
            _dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03019_evolve_ng_level"), this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
            setBoxCollider(false);
            return;
        }

        setResult(true);
    }

    /// <summary>
    /// Materials are checked again before sending because ownership can change after the confirm
    /// step. The connecting dialog has no button, the server reply is routed by name to
    /// responseEvolve, and targetMonsterIDx is stored in Share for MenuMonster_sinka_move to read.
    /// </summary>
    void sinkaButton()
    {
		print ("sinkaButton");

        if (!isSinkaSozaiOK())
        {
            _msg = Msg.EvolveNG;
            _dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03019_evolve_ng_sozai"), this.gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
            Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
            setBoxCollider(false);
            return;
        }

        _msg = Msg.NetConnect;
        _dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), this.gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
        NetUtility.sendMonsterEvolve(this.gameObject, "responseEvolve", _sinkaTargetIdx);
        Share.get().param.targetMonsterIDx = Utility.findMonsterCard(_sinkaTargetIdx).id;
        setBoxCollider(false);
    }

    void sortButton()
    {
        _monster.sortButton();
        sort();
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
    }

    /// <summary>
    /// Only EvolveNG and NetError dialogs close here, which also restores input through
    /// setBoxCollider(true); any other _msg leaves the dialog open and input disabled.
    /// </summary>
    void dialogButton(GameObject obj)
    {
        bool flag = false;

        switch (_msg)
        {
            case Msg.EvolveNG:      flag = true;    break;
            case Msg.NetError:      flag = true;    break;
        }

        if (flag)
        {
            _dialog.close(string.Empty);
            setBoxCollider(true);
        }
    }

    /// <summary>
    /// The monster detail dialog always closes on its button and re-enables input.
    /// </summary>
    void dialogMonsterButton(GameObject obj)
    {
        _dialogMonster.close(string.Empty);
        setBoxCollider(true);
    }

    /// <summary>
    /// With 0 or 1 pages, the arrow buttons do nothing.
    /// </summary>
    void pageLeftButton(GameObject obj)
    {
        if (_userDrag.getMaxPage() <= 1)
            return;
        _userDrag.leftButton();
        pageUpdate();
    }

    void pageRightButton(GameObject obj)
    {
        if (_userDrag.getMaxPage() <= 1)
            return;

        _userDrag.rightButton();
        pageUpdate();
    }

    /// <summary>
    /// Single switch for page input while a dialog is open. Re-enabling also re-evaluates the
    /// evolve button, because gold or the selection may have changed meanwhile.
    /// </summary>
    void setBoxCollider(bool flag)
    {
        Utility.tab().footer().setBoxColliderInChildren(flag);
        Utility.monster().setButtonCollider(flag);

        _sinka.sinkaBtn.gameObject.setBoxCollider(flag);
        _sinka.confirmBtn.gameObject.setBoxCollider(flag);
        _userDrag.leftBtn().gameObject.setBoxCollider(flag);
        _userDrag.rightBtn().gameObject.setBoxCollider(flag);

        _userDrag.cardList().setTouch(flag);

        // 強化ボタンを有効にしていいか判定
        if (flag)
        {
            CheckButtonEnable();
        }
    }

    /// <summary>
    /// Maps the current sort label to a sort key from 0 to 4; any other label keeps the current
    /// order. Drag callbacks are then rebound, the page is redrawn, and the target card is
    /// re-placed on its slot.
    /// </summary>
    void sort()
    {
        _monster.setSortLabel();

        switch (_monster.getLabel())
        {
            case MenuMonster.Label.Level:   _userDrag.monsterListSort(0);   break;
            case MenuMonster.Label.Get:     _userDrag.monsterListSort(1);   break;
            case MenuMonster.Label.Type:    _userDrag.monsterListSort(2);   break;
            case MenuMonster.Label.Rarity:  _userDrag.monsterListSort(3);   break;
            case MenuMonster.Label.Speed:   _userDrag.monsterListSort(4);   break;
        }

        _userDrag.cardMessagedragEnd(this.gameObject, "dragEnd", "dragStart");
        _userDrag.pageUpdate(_monster.getLabel(), true);

        deckUpdate();
    }

    /// <summary>
    /// Paging rebinds the drag callbacks on the newly shown cards and re-places the target card,
    /// like sort does without re-sorting.
    /// </summary>
    void pageUpdate()
    {
        _userDrag.cardMessagedragEnd(this.gameObject, "dragEnd", "dragStart");
        _userDrag.pageUpdate(_monster.getLabel(), false);

        deckUpdate();
    }

    /// <summary>
    /// convIndex turns the target card index into its position in the current list, with -1 meaning
    /// not found. For position 23 at 10 cards per page, page = 2 and card = 3; that card is then
    /// moved to the target slot so the selection stays visible after paging or sorting.
    /// </summary>
    void deckUpdate()
    {
        long[] target = new long[1] { _sinkaTargetIdx };
        int[] onPage = new int[1];

        Utility.convIndex(target, onPage, _userDrag.arrayList());
        if (onPage[0] != -1)
        {
            int page = onPage[0] / _userDrag.cardList().getCount();
            int card = onPage[0] % _userDrag.cardList().getCount();

            _userDrag.prePageClone(onPage);
            _userDrag.cardList().getCardPage(page).getCard(card).setDropRootPos(_sinka.dropRootSinka);
        }
    }

    /// <summary>
    /// Switches between the selection view (confirm button and card list) and the result view
    /// (after panel and evolve button); the sort button is hidden while the result is shown.
    /// </summary>
    public void setResult(bool flag)
    {
        _sinka.confirmBtn.gameObject.setActive(!flag);
        _userDrag.gameObject.setActive(!flag);

        _sinka.after.setActive(flag);
        _sinka.sinkaBtn.gameObject.setActive(flag);

        if (flag)
        {
            _sinka.setResultParam(_sinkaTargetIdx);
        }

        _result = flag;

        _monster.setSortButton(!flag, this.gameObject, "sortButton");
    }

    /// <summary>
    /// True exactly when an evolution entry exists for the target's monster id.
    /// </summary>
    bool isEvolveOK()
    {
        MonsterCard card = Utility.findMonsterCard(_sinkaTargetIdx);
        EVOLUTION_DATA dat = Utility.findEvolutionData(card.id);
		if( dat == null ) {
			return false;
		}
        return true;
    }

    /// <summary>
    /// Returns 0 when gold covers dat.Gold, -1 when gold is short or there is no evolution entry,
    /// and -2 when no card matches the target index. For example, 500 gold against a price of 800
    /// gives -1.
    /// </summary>
    int isMoneyOK()
    {
        MonsterCard card = Utility.findMonsterCard(_sinkaTargetIdx);
		if( card == null ) {
			return -2;
		}
        EVOLUTION_DATA dat = Utility.findEvolutionData(card.id);
        int money = Share.get().param.user.gold;
        if(dat!=null) if (money >= dat.Gold) return 0;

        return -1;
    }

    /// <summary>
    /// Each recipe slot must claim a distinct owned monster with the same id; haveMaterials[d]
    /// holds the claimed list index. The loop walks slots 0..needCnt-1, so it relies on required
    /// ids filling the leading slots, and it returns true when no material is needed.
    /// </summary>
    bool isSinkaSozaiOK()
    {
        int needCnt = 0;
        int haveCnt = 0;
        bool match;
        int[] haveMaterials = new int[_sinkaMonsterId.Length];

        for (int i = 0; i < haveMaterials.Length; ++i)
        {
            haveMaterials[i] = -1;
        }

        for (int i = 0; i < _sinkaMonsterId.Length; ++i)
        {
            if (_sinkaMonsterId[i] != -1 )
            {
                ++needCnt;
            }
        }
        // Recipe {A, A, B} with owned list [A, B]: slot 0 claims index 0, slot 1 finds A already
        // claimed and no other A, and slot 2 claims index 1. That gives haveCnt 2 against needCnt
        // 3, so the result is false.
        for (int d = 0; d < needCnt; ++d)
        {
            for (int e = 0; e < Share.get().param.monstersList.Count; ++e)
            {
                match = false;
                if (_sinkaMonsterId[d] == ((MonsterCard)Share.get().param.monstersList[e]).id)
                {
					for (int ii = 0; ii < haveMaterials.Length; ++ii) {
						if(haveMaterials[ii]==-1) break;
						if(haveMaterials[ii]==e) {
							match = true;
							Debug.Log ("KABUTTERU!!!");
						}
					}
					if(!match) {
	                    Debug.Log ("_sinkaMonsterId[" + d + "] = " + _sinkaMonsterId[d]);
	                    Debug.Log ("param.monstersList[" + e + "] = " + ((MonsterCard)Share.get().param.monstersList[e]).id);
	                    ++haveCnt;
	                    haveMaterials[d] = e;
	                    break;
					}
                }
            }
        }
        if (haveCnt == needCnt)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

#region TouchCard
    /// <summary>
    /// Ignored while the detail dialog is already open; the dialog shows the tapped card's monster,
    /// and input is disabled until the dialog closes.
    /// </summary>
    void cardTap(GameObject obj)
    {
        if (_dialogMonster.isOpen()) return;

        TestDrag DR = obj.GetComponent<TestDrag>();

        _dialogMonster.open(string.Empty, string.Empty, this.gameObject, "dialogMonsterButton");

        Utility.monsterDialogParam(_dialogMonster, (int)(DR.tagZ), Utility.getMonsterLevel(DR.tagZ));
        setBoxCollider(false);
    }
#endregion

    /// <summary>
    /// A cancelled drag counts as a tap and opens the detail dialog. Otherwise the first TestDrag
    /// under the enabled target slot becomes the new target, and an empty slot clears the target
    /// before the parameters refresh.
    /// </summary>
    void dragEnd(GameObject obj)
    {
        TestDrag DR = obj.GetComponent<TestDrag>();

        if (DR.isDargCancel())
        {
            _dialogMonster.open(string.Empty, string.Empty, this.gameObject, "dialogMonsterButton");
            Utility.monsterDialogParam(_dialogMonster, Utility.findMonsterCard(DR.tagZ).id, Utility.getMonsterLevel(DR.tagZ));
            setBoxCollider(false);
            return;
        }

        if (_sinka.dropRootSinka.isEnable())
        {
            foreach (Transform obj2 in _sinka.dropRootSinka.gameObject.GetComponentsInChildren<Transform>())
            {
                DR = obj2.gameObject.GetComponent<TestDrag>();
                if (DR != null)
                {
                    _sinka.textAuto.setActive(false);

                    _sinkaTargetIdx = DR.tagZ;
                    break;
                }
            }
        }

        if (!_sinka.dropRootSinka.isCard())
        {
            _sinkaTargetIdx = -1;
        }

        setSinkaParam();
    }

    /// <summary>
    /// Hides every material counter first. The display is filled from the evolution entry only when
    /// the target has one with a nonzero EvolMonsterID; otherwise values show 0 and the recipe is
    /// cleared to -1. Gold, material textures and the button state are refreshed in every case.
    /// </summary>
    void setSinkaParam()
    {
        bool allNull = false;

        for (int i = 0; i < _sinka.sozaiCount.Length; i++)
        {
            _sinka.sozaiCount[i].gameObject.setActive(false);
            _sinka.sozaiCount[i].Value = 0;
        }

        if (_sinkaTargetIdx != -1)
        {
            MonsterCard card = Utility.findMonsterCard(_sinkaTargetIdx);
            EVOLUTION_DATA evoinf = Utility.findEvolutionData(card.id);
            MONSTER_DATA monInfo = Share.get().dataTableManager.monsterTable[card.id];

            // 進化できるなら
            if (evoinf != null)
            {
                if (evoinf.EvolMonsterID != 0)
                {
                    _sinka.setPrice(evoinf.Gold);
                    _sinka.setLevel(card.level, monInfo.MaxLv);
                    _sinka.setSpeed(card.speed);
                    _sinka.setLife(card.life);

                    _sinkaMonsterId[0] = evoinf.Recipe1;
                    _sinkaMonsterId[1] = evoinf.Recipe2;
                    _sinkaMonsterId[2] = evoinf.Recipe3;
                    _sinkaMonsterId[3] = evoinf.Recipe4;
                    _sinkaMonsterId[4] = evoinf.Recipe5;

                    Debug.Log("[DBG]baseId=" + card.id + ", (" + evoinf.Recipe1 + "," + evoinf.Recipe2 + "," + evoinf.Recipe3 + "," + evoinf.Recipe4 + "," + evoinf.Recipe5 + ")");

                    // A recipe value of 0 means "no material" and is normalized to -1, which the
                    // other checks use.
                    for (int i = 0; i < _sinkaMonsterId.Length; i++)
                    {
                        if (_sinkaMonsterId[i] == 0)
                        {
                            _sinkaMonsterId[i] = -1;
                        }
                    }

                    int numberOfMaterial = 0;
                    int cnt;
                    for (int j = 0; j < _sinkaMonsterId.Length; ++j)
                    {
                        if (_sinkaMonsterId[j] != -1)
                        {
                            ++numberOfMaterial;
                        }
                    }
                    // Counts every owned copy of each required id across the whole monster list;
                    // for example, two owned copies shows 2. Only the first numberOfMaterial slots
                    // get a visible counter.
                    for (int i = 0; i < numberOfMaterial; i++)
                    {
                        cnt = 0;
                        for (int j = 0; j < Share.get().param.monstersList.Count; ++j)
                        {
                            if (_sinkaMonsterId[i] == ((MonsterCard)Share.get().param.monstersList[j]).id)
                            {
                                Debug.Log("_sinkaMonsterId[" + i + "] = " + _sinkaMonsterId[i]);
                                Debug.Log("param.monstersList[" + j + "] = " + ((MonsterCard)Share.get().param.monstersList[j]).id);
                                ++cnt;
                            }
                        }
                        _sinka.sozaiCount[i].gameObject.setActive(true);
                        _sinka.sozaiCount[i].Value = cnt;
                    }
                }
                else
                {
                    allNull = true;
                }
            }
            else
            {
                allNull = true;
            }
        }
        else
        {
            allNull = true;
        }

        if (allNull)
        {
            _sinka.setPrice(0);
            _sinka.setLevel(0, 0);
            _sinka.setSpeed(0);
            _sinka.setLife(0);
            for (int i = 0; i < _sinkaMonsterId.Length; i++)
            {
                _sinkaMonsterId[i] = -1;
            }
        }

        _sinka.setGold(Share.get().param.user.gold);

        // All five material cards get the id (-1 when empty) as tagZ and texture; a counter value
        // of 0 selects the gray shader, so empty slots and unowned materials both appear gray.
        for (int i = 0; i < _sinkaMonsterId.Length; i++)
        {
            TestDrag DR = _sinka.sozaiCard[i].GetComponent<TestDrag>();
            UITexture UT = _sinka.sozaiCard[i].GetComponent<UITexture>();

            DR.tagZ = _sinkaMonsterId[i];

            Utility.setCardTexture(UT, (int)DR.tagZ);
            UT.shader = (_sinka.sozaiCount[i].Value == 0) ? _shaderGray : _shaderTran;
        }

        CheckButtonEnable();
    }

    /// <summary>
    /// The button is enabled only when a target is set, displayed gold is at least the displayed
    /// price, and the materials match. It reads the label values, so setSinkaParam must have set
    /// them before this runs.
    /// </summary>
    void CheckButtonEnable()
    {
        bool flag = true;

        if(_sinkaTargetIdx == -1)
        {
            flag = false;
        }

        if(_sinka.gold.Value < _sinka.price.Value)
        {
            flag = false;
        }

        if(!isSinkaSozaiOK())
        {
            flag = false;
        }

        if(flag){
            _sinka.imgBtn.isEnabled = true;
        }else{
            _sinka.imgBtn.isEnabled = false;
        }
    }

    /// <summary>
    /// Instantiates the evolution animation prefab and tells its controller to call AfterSinka here
    /// and reactivate this camera when it finishes. "(Clone)" is stripped so the controller's
    /// Hidden can find the object as MONSTER_EVOLUTION, and the menu camera is hidden while the
    /// animation plays.
    /// </summary>
    void SinkaObjLoad()
    {
        GameObject objCamera = GameObject.Find("Camera");

        GameObject prefab = Resources.Load("prefab/MONSTER_EVOLUTION") as GameObject;
        sinkaObj = Instantiate(prefab , new Vector3(0,0,0) , Quaternion.identity) as GameObject;
        MenuMonster_sinka_move mMove = sinkaObj.transform.FindChild("Controller").GetComponent<MenuMonster_sinka_move>();
        mMove.NextObj = this.gameObject;
        mMove.NextMethod = "AfterSinka";
        mMove.NextCamera = objCamera;

        sinkaObj.name = sinkaObj.name.Replace("(Clone)", string.Empty);

        objCamera.SetActive(false);
    }

    /// <summary>
    /// After the animation, returns to the selection view and re-runs init to rebuild the list with
    /// the new data, then fades and calls DeleteGathaObj once the fade ends.
    /// </summary>
    void AfterSinka()
    {
        setResult(false);
        init();
        fo.SetAlpha(false);
        fo.StartFade(false, this.gameObject, "DeleteGathaObj");
    }

    /// <summary>
    /// Input is restored only once the fade has finished, and then the animation object is
    /// destroyed.
    /// </summary>
    void DeleteGathaObj()
    {
        setBoxCollider(true);
        
        Destroy(sinkaObj);
    }
}
