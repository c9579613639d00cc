/*
 * Runs a page for selling monster cards: the player drags cards from a paged card list (_userDrag)
 * into drop slots (_pageDrop), and each slot's card id is kept in _sellIdx. Every drop recomputes
 * the sale price from the filled slots. The sell button opens a confirmation, then a sell request,
 * and responseSell removes the sold cards from the local list and adds the returned gold. _msg
 * records which dialog is showing so the shared dialogButton callback knows how to react. Awake
 * must run before init, which must run before didInit.
 */
using UnityEngine;
using System;

public class MenuMonster_sell : BasePage
{
	/// <summary>
	/// Values stored in _msg; dialogButton only acts on Sell, SellOK and NetError, and any other
	/// value leaves the dialog as it is.
	/// </summary>
	private class Msg
	{
		public const int Sell = 0;
		public const int SellOK = 1;
		public const int NetConnect = 100;
		public const int NetError = 101;
		public const int NetRetry = 102;
	}
	
	/// <summary>
	/// Sell-slot paging, separate from the card list's own pages: current is 0-based and max is the
	/// page count.
	/// </summary>
	private struct Page
	{
		public int current;
		public int max;
	}
	
	private RaldanoBackButton _backButton;
	private MenuMonster _monster;
	private UserDrag _userDrag;
	private CellMonster_sell _sell;
	private PageDrop _pageDrop;
	
	private Page _page;
	/// <summary>
	/// One entry per sell slot across all sell pages, at index page * 5 + slot, so page 2 slot 3 is
	/// index 13; -1 marks an empty slot, otherwise the entry holds the card's tagZ.
	/// </summary>
	private long [] _sellIdx = new long[20];
	private Dialog _dialog;
	private DialogMonster _dialogMonster;
	
	private int _price;
	private int _msg;
	/// <summary>
	/// Guards the setup in init that must happen only once, however often the page is entered.
	/// </summary>
	private bool _initAwake = false;
	
	/// <summary>
	/// Set when the Android back key closes a dialog and cleared 0.5 seconds later by
	/// AndroidBackKeyInit, so repeated presses in that window are ignored.
	/// </summary>
	bool androidBackKey = false;
	
	private void Awake()
	{
		// Finds the card list and the drop panel by child name; the awake calls below need both
		// children named "UserDrag" and "Card_sell" to exist.
		Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform t in transforms)
		{
			switch(t.name)
			{
			case "UserDrag":
				_userDrag = t.gameObject.GetComponent<UserDrag>();
				break;
				
			case "Card_sell":
				_pageDrop = t.gameObject.GetComponent<PageDrop>();
				break;
			}
		}
		
		_sell = gameObject.GetComponent<CellMonster_sell>();
		_sell.awake();
		_userDrag.awake();
		_pageDrop.awake();
		_backButton = Utility.addBackButton(gameObject);
		InitText_MenuMonster_sell();
	}
	
	private void Update()
	{
		// Acts only on Android, only on page 3 and only when tutorialFlg is 100; it presses the
		// cancel button of whichever dialog is open.
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
		{
			if(androidBackKey || Utility.monster().pageMgr().getPage() != 3
				|| Share.get().save.tutorialFlg != 100)
			{
				return;
			}
			
			if(_dialog != null && _dialog.gameObject.activeSelf)
			{
				androidBackKey = true;
				Invoke("AndroidBackKeyInit", 0.5f);
				dialogButton(_dialog.cancel());
			}
			else if(_dialogMonster != null && _dialogMonster.gameObject.activeSelf)
			{
				androidBackKey = true;
				Invoke("AndroidBackKeyInit", 0.5f);
				dialogMonsterButton(_dialogMonster.cancel());
			}
		}
	}
	
	private void AndroidBackKeyInit()
	{
		androidBackKey = false;
	}
	
	public override void init()
	{
		if (_initAwake == false)
		{
			// One-time setup: builds the drag list, hides the fifth drop root and routes the sell
			// button to sellButton.
			_userDrag.create();
			_pageDrop.dropRoot5.setEnable(false);
			RaldanoNGUIUtility.setActive(_pageDrop.dropRoot5.gameObject, false);
			RaldanoNGUIUtility.setButtonMessage(_sell.sellBtn, gameObject, "sellButton");
			_initAwake = true;
		}
		
		_backButton.clear();
		_monster = Utility.monster();
		_monster.dispObjMoveDown();
	
		Utility.tab().headerMoveUp();
	
		_monster.setBackButton(true, gameObject, "backButton");
		_monster.setSortButton(true, gameObject, "sortButton");
		
		_monster.setPageTitleName(true, 3);
		_userDrag.setUp(gameObject);
		
		_dialog = Utility.dialog();
		_dialogMonster = Utility.dialogMonster();

		RaldanoNGUIUtility.setButtonMessage(_sell.leftBtn.gameObject, gameObject, "leftButton");
		RaldanoNGUIUtility.setButtonMessage(_sell.rightBtn.gameObject, gameObject, "rightButton");
		RaldanoNGUIUtility.setButtonMessage(_userDrag.leftBtn(), gameObject, "pageLeftButton");
		RaldanoNGUIUtility.setButtonMessage(_userDrag.rightBtn(), gameObject, "pageRightButton");
		
		// Page count by ceiling division, e.g. 23 cards at 10 per page gives 2 + 1 = 3 pages;
		// getCount must not be 0.
		_userDrag.setMaxPage(Utility.monsterCardCount() / _userDrag.cardList().getCount() +
			(Utility.monsterCardCount() % _userDrag.cardList().getCount() != 0 ? 1 : 0));
	
		_userDrag.monsterList();
		sort();
		_monster.setSortLabel();
		// Every visit starts with all sell slots empty, so a selection is not kept between visits.
		for(int i = 0; i < _sellIdx.Length; i++)
		{
			_sellIdx[i] = -1L;
		}
		
		for(int i = 0; i < _pageDrop.dropRoot.Length; i++)
		{
			_pageDrop.dropRoot[i]._dropAttrNG = 0x00;
			_pageDrop.dropRoot[i]._dropAttrNG |= (int)DropAttrTypeNG.CARD;
		}
		
		_userDrag.move = UserDrag.Move.TeamAll;
		_userDrag.setPage(0);
		_userDrag.cardList().setTouch(true);
		_userDrag.pageUpdate(_monster.getLabel(), true);
		_userDrag.cardList().setTexEnabledHide();
	
		_price = 0;
		_sell.setPrice(_price);
	
		_page.current = 0;
		// 20 slots at 5 per page gives 4 sell pages.
		_page.max = _sellIdx.Length / 5;
		_sell.setPage(_page.current + 1, _page.max);
		
		pageUpdate();
		CheckButtonEnable();
	}
	
	public override void didInit()
	{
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
	
	#region 文言の設定

	private void InitText_MenuMonster_sell()
	{
		if (_sell.transform != null)
		{
			_sell.transform.FindChild("btn_sell").FindChild("btn_sell_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_btn_sel");
			_sell.transform.FindChild("kyoka_sell_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_text_sell");
			_sell.transform.FindChild("text_sozai_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_text07");
			
		}

	}
	#endregion 文言の設定
		
	private void backButton()
	{
		// While a dialog is open the back press is dropped and the back button state is reset.
		if(Utility.dialog().isOpen() || Utility.dialogMonster().isOpen())
		{
			_backButton.clear();
			return;
		}
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
		_monster.pageMgr().moveRight(0, 3);
		
		_monster.setButtonCollider(false);
	}
	
	private void sellButton()
	{
		// Does nothing unless at least one slot holds a card; _price was already computed by
		// dragEnd.
		if(!isSellList())
		{
			return;
		}
		
		string text = 
			Share.get().dataTableManager.GetString("MONSTER_03015_sell_0")
			+ "\n"
			+ _price 
			+ " " 
			+ Share.get().dataTableManager.GetString("MONSTER_03015_sell_1")
			+ "\n"
			+ Share.get().dataTableManager.GetString("MONSTER_03015_sell_2");
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		
		_msg = Msg.Sell;
		
		_dialog.open(Share.get().dataTableManager.GetString("MONSTER_03015_sell_title"), text, gameObject, "dialogButton", global::Dialog.Label.ok, global::Dialog.Label.cancel, global::Dialog.Pivot.Center);
		
		
		// Input stays off until dialogButton re-enables it on cancel, success or error.
		setBoxCollider(false);
	}
	
	private void sortButton()
	{
		_monster.sortButton();
		sort();
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
	}
	
	private void leftButton()
	{
		_page.current--;
		// Wraps around: moving left from page 0 goes to page max - 1, which is 3.
		if(_page.current < 0)
		{
			_page.current = _page.max - 1;
		}
		
		_sell.setPage(_page.current + 1, _page.max);
		
		_userDrag.cardMessagedragEnd(gameObject, "dragEnd", "dragStart");
		_userDrag.pageUpdate(_monster.getLabel());
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
		deckUpdate();
	}
	
	private void rightButton()
	{
		_page.current++;
		// Wraps around: moving right from the last page goes back to page 0.
		if(_page.current > _page.max - 1)
		{
			_page.current = 0;
		}
		
		_sell.setPage(_page.current + 1, _page.max);
		
		
		_userDrag.cardMessagedragEnd(gameObject, "dragEnd", "dragStart");
		_userDrag.pageUpdate(_monster.getLabel());
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
		deckUpdate();
	}
	
	private void pageLeftButton(GameObject obj)
	{
		// These buttons scroll the card list, not the sell slots, and do nothing when the list has
		// a single page.
		if(_userDrag.getMaxPage() <= 1)
		{
			return;
		}
		
		_userDrag.leftButton();
		pageUpdate();
	}
	
	private void pageRightButton(GameObject obj)
	{
		if(_userDrag.getMaxPage() <= 1)
		{
			return;
		}
		
		_userDrag.rightButton();
		pageUpdate();
	}
	
	private void dialogButton(GameObject obj)
	{
		// When true, the dialog is closed at the end of the call.
		bool flant = false;
		
		switch(_msg)
		{
		case Msg.Sell:
			if(_dialog.isOK(obj))
			{
				// Builds the id list, e.g. slots holding 12 and 40 give "12,40,", which Trim turns
				// into "12,40".
				string ids = string.Empty;
				for(int i = 0; i < _sellIdx.Length; i++)
				{
					if(_sellIdx[i] != -1)
					{
						ids += string.Empty + _sellIdx[i] + ",";
					}
				}

				_sell.setPrice(0);

				_msg = Msg.NetConnect;
				// A connecting dialog with no buttons stays up until responseSell closes it.
				_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", global::Dialog.Label.none);
				
				ids = ids.Trim(',');
				NetUtility.sendMonsterSell(gameObject, "responseSell", ids);
			}
			else if(_dialog.isCancel(obj))
			{
				flant = true;
				setBoxCollider(true);
			}
			
			break;
		case Msg.SellOK:
		case Msg.NetError:
			flant = true;
			setBoxCollider(true);
			break;
		}
		
		if(flant)
		{
			_dialog.close(string.Empty);
		}
	}
	
	private void dialogMonsterButton(GameObject obj)
	{
		_dialogMonster.close(string.Empty);
		setBoxCollider(true);
	}
	
	/// <summary>
	/// Turns input on or off together for the footer, the monster header buttons, both sets of page
	/// buttons, the sell button and the card list; turning it on also rechecks whether selling is
	/// allowed.
	/// </summary>
	private void setBoxCollider(bool flag)
	{
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
		Utility.monster().setButtonCollider(flag);
		
		RaldanoNGUIUtility.setBoxCollider(_sell.leftBtn.gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_sell.rightBtn.gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_sell.sellBtn, flag);
		
		RaldanoNGUIUtility.setBoxCollider(_userDrag.leftBtn().gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_userDrag.rightBtn().gameObject, flag);
		_userDrag.cardList().setTouch(flag);
		if(flag)
		{
			CheckButtonEnable();
		}
	}
	
	private void sort()
	{
		_monster.setSortLabel();
		
		// Maps the sort label to a list sort mode: label 4 to 0, 3 to 1, 0 to 2, 1 to 3 and 2 to
		// 4; any other label leaves the order as it is.
		switch(_monster.getLabel())
		{
		case 4:
			_userDrag.monsterListSort(0);
			break;
		case 3:
			_userDrag.monsterListSort(1);
			break;
		case 0:
			_userDrag.monsterListSort(2);
			break;
		case 1:
			_userDrag.monsterListSort(3);
			break;
		case 2:
			_userDrag.monsterListSort(4);
			break;
		}
	
		_userDrag.cardMessagedragEnd(gameObject, "dragEnd", "dragStart");
		_userDrag.pageUpdate(_monster.getLabel());
		
		deckUpdate();
	}
	
	private void pageUpdate()
	{
		_userDrag.cardMessagedragEnd(gameObject, "dragEnd", "dragStart");
		_userDrag.pageUpdate(_monster.getLabel(), false);
		
		deckUpdate();
	}
	
	/// <summary>
	/// Redraws the drop slots of the current sell page from _sellIdx and sets the card list's team
	/// to that page.
	/// </summary>
	private void deckUpdate()
	{
		_pageDrop.deckUpdate(_page.current, _sellIdx, _userDrag);
		_userDrag.team = _page.current;
	}
	
	private bool isSellList()
	{
		for(int i = 0; i < _sellIdx.Length; i++)
		{
			if(_sellIdx[i] != -1)
			{
				return true;
			}
		}
		
		return false;
	}
	
	private int getPrice()
	{
		// Sums SaleGold times level over the filled slots, e.g. cards worth 100 at level 3 and 50
		// at level 2 give 300 + 100 = 400.
		int price = 0;
		
		for(int i = 0; i < _sellIdx.Length; i++)
		{
			if(_sellIdx[i] != -1)
			{
				MonsterCard card = Utility.findMonsterCard(_sellIdx[i]);
				price += Share.get().dataTableManager.monsterTable[card.id].SaleGold * card.level;
			}
		}
		
		return price;
	}
	
	
	private void dragStart(GameObject obj)
	{
		TestDrag drag = obj.GetComponent<TestDrag>();
		// Drop slots accept the card only when Utility.isTeamAllCheck returns false for its
		// serialId.
		bool flag = !Utility.isTeamAllCheck(Utility.findMonsterCard(drag.tagZ).serialId);
		for(int i = 0; i < _pageDrop.dropRoot.Length; i++)
		{
			_pageDrop.dropRoot[i].setEnable(flag);
		}
	}
	
	private void dragEnd(GameObject obj)
	{
		bool flag = false;
		int idx = _page.current * 5;
		TestDrag drag = obj.GetComponent<TestDrag>();
		// A cancelled drag opens the card's detail dialog instead of changing any slot.
		if (drag.isDargCancel())
		{
			_dialogMonster.open(string.Empty, string.Empty, gameObject, "dialogMonsterButton");
			MonsterCard card = Utility.findMonsterCard(drag.tagZ);
			Utility.monsterDialogParam(_dialogMonster, card.id, card.level);
			setBoxCollider(false);
			
			return;
		}
		
		// Rebuilds every enabled slot on the current page from the drop roots: the first TestDrag
		// found under a root decides the slot, and a root with none, or with tagZ -1, clears it.
		for(int i = 0; i < _pageDrop.dropRoot.Length; i++)
		{
			if(!_pageDrop.dropRoot[i].isEnable())
			{
				continue;
			}
			flag = false;
			
			Transform[] transforms = _pageDrop.dropRoot[i].gameObject.GetComponentsInChildren<Transform>();
			foreach(Transform t in transforms)
			{
				drag = t.gameObject.GetComponent<TestDrag>();
				if(drag != null)
				{
					if(drag.tagZ != -1)
					{
						_sellIdx[idx + i] = drag.tagZ;
						flag = true;
					}
					break;
				}
			}
		
			if(!flag)
			{
				_sellIdx[idx + i] = -1;
			}
		}
		
		_price = getPrice();
		_sell.setPrice(_price);
		
		CheckButtonEnable();
	}
	
	private void CheckButtonEnable()
	{
		bool flag = false;
		
		for(int i = 0; i < _sellIdx.Length; i++)
		{
			// Only positive ids turn the button on here, while isSellList counts any id other than
			// -1.
			if(0 < _sellIdx[i])
			{
				flag = true;
				break;
			}
		}
		
		if(flag)
		{
			_sell.imgBtn.isEnabled = true;
		}
		else
		{
			_sell.imgBtn.isEnabled = false;
		}
	}
	
	private void responseSell()
	{
		RaldanoNetwork network = Share.get().network;
		
		bool net = false;
		
		// getStatus 1 means a response was received; other values are treated as network errors.
		if(network.getStatus() == 1)
		{
			JSONObject json = new JSONObject(network.textUTF8());
			int status = NetUtility.getStatus(json);
			switch(status)
			{
			case 0:
				// Each card's list index is looked up again before removing it, because every
				// RemoveAt shifts the later entries.
				for(int i = 0; i < _sellIdx.Length; i++)
				{
					if(_sellIdx[i] != -1)
					{
						int idx = Utility.findMonsterCardIdx(_sellIdx[i]);
						if(idx != -1)
						{
							Share.get().param.monstersList.RemoveAt(idx);
						}
						
						_sellIdx[i] = -1;
					}
				}
				
				// Recomputes the card list's page count now that the sold cards are gone.
				_userDrag.setMaxPage(Utility.monsterCardCount() / _userDrag.cardList().getCount() +
					(Utility.monsterCardCount() % _userDrag.cardList().getCount() != 0 ? 1 : 0));
				
				_userDrag.limitOverCheck();
				pageUpdate();
				
				_userDrag.monsterList();
				sort();
				_userDrag.pageUpdate(_monster.getLabel(), true);
				
				deckUpdate();
				
				_price = 0;
				_sell.setPrice(0);
				
				// Adds the "gold" field from the response to the user's local gold, then refreshes
				// the header.
				Share.get().param.user.gold += NetUtility.getFieldInt(json, "gold");
				Utility.tab().headerParam();
				
				// Closes the connecting dialog but keeps input off until the success dialog is
				// dismissed in dialogButton.
				_dialog.close(string.Empty);
				setBoxCollider(false);
				
				_msg =Msg.SellOK;
				_dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03016_sell_ok"), gameObject,  "dialogButton", global::Dialog.Label.ok, BaseDialog.Pivot.Center);
				
				break;
				
			case 2:
			case 3:
			case 22:
			case 25:
			case 99:
				// These status codes are shown by the shared alert dialog, not the network error
				// dialog.
				Share.get().alertDialog(status);
				break;
				
			default:
				net = true;
				break;
			}
		}
		else
		{
			net = true;
		}
		
		if(net)
		{
			_msg =Msg.NetError;
			_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "dialogButton", global::Dialog.Label.ok, BaseDialog.Pivot.Center);
			
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}
}
