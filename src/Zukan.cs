/*
 * Runs a paged monster-card browser that serves as a collection view when zukanMode is true and as
 * a picker for upgrade, evolution or material checks otherwise. create or NewCreate builds one
 * page of 5 columns, RevisionMonsterIndex collects the named table rows, and setUp fixes the page
 * count and fills the cards. Paging buttons and sorting all refill that same page through
 * cardData. _buttonMessageName decides which handler a card tap reaches and how cards are greyed
 * or marked.
 */
using UnityEngine;
using System.Collections;
using System;

public class SortType {
	public const int cost = 0;
	public const int life = 1;
	public const int attr = 2;
	public const int level = 3;
	public const int speed = 4;
	public const int monsterId = 5;
}

public class TitleId {
	public const int rookie = 1;
	public const int beginner = 2;
	public const int pawn = 3;
	public const int bishop = 4;
	public const int knight = 5;
	public const int rook = 6;
	public const int queen = 7;
	public const int king = 8;
	public const int master = 9;
	public const int grand_master = 10;
	public const int s_grand_master = 11;
}
	
public class Zukan : MonoBehaviour {
	private CellMonster_zukan _cell;
	private int _page;
	private int _maxPage;
	private DialogMonster _dialogMonster;
	private ArrayList _arrayList;
	private int _monsterCount;
	private bool _zukanMode;
	private MenuMonster _monster;
	private string _buttonMessageName;
	private bool androidBackKey;
	/// <summary>
	/// -2 means nothing is selected; NextUpgrade and NextEvolution store the tapped serial id, and
	/// cardData shows the select sprite on that card.
	/// </summary>
	private long _oldMonsterSerialId = -2;
	/// <summary>
	/// cardData casts each entry to long, so the list must hold boxed longs.
	/// </summary>
	private ArrayList _checkMonsterList;
	
	private int _newSystemType;

	/// <summary>
	/// Holds the row offsets of named monsters in display order; RevisionMonsterIndex fills it.
	/// </summary>
	System.Collections.Generic.List<int> _revisionIdx = new System.Collections.Generic.List<int>();

	// Use this for initialization
	void Start () {
	}

	public void awake() {
		_cell = this.gameObject.GetComponent<CellMonster_zukan>();
		// _cell must be set up first because cardList is read from it.
		_cell.awake();
		_cell.cardList.awake();

		RaldanoNGUIUtility.setButtonMessage(_cell.leftBtn.gameObject,gameObject,"pageLeftButton");
		RaldanoNGUIUtility.setButtonMessage(_cell.rightBtn.gameObject,gameObject,"pageRightButton");
		_zukanMode = true;
		// An empty name sends taps to cardTap; see cardData.
		_buttonMessageName = string.Empty;
	}

	// Update is called once per frame
	public void Update () {
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				// androidBackKey blocks repeat presses for half a second until AndroidBackKeyInit
				// clears it. The key acts only on the two listed menu pages, only with the
				// tutorial flag at that value, and only while the monster dialog is showing.
				if(androidBackKey)return;
				if(Utility.monster().pageMgr().getPage() != 5
				   && Utility.monster().pageMgr().getPage() != 4)return;
				if(Share.get().save.tutorialFlg != 100)return;
				if(_dialogMonster != null && _dialogMonster.gameObject.activeSelf)
				{
					androidBackKey = true;
					Invoke("AndroidBackKeyInit",0.5f);
					dialogMonsterButton(_dialogMonster.cancel());
				}
			}
		}
	}
	void AndroidBackKeyInit()
	{
		androidBackKey = false;
	}
	
	public void create() {
		// A single 5 by 5 page is created; every page index reuses it, and cardData refills it.
		_cell.cardList.createList(1,5,5,true);
		RevisionMonsterIndex();
		RaldanoNGUIUtility.setActive(_cell.cardList.getCardPage(0).gameObject,true);
	}

    public void NewCreate(int line)
    {
        // line sets the row count, so 3 gives 15 cards per page.
        _cell.cardList.createList(1,5,line,true);
		RevisionMonsterIndex();
		ClearOldMonsterSerialId();
		// Starts with an empty material list; SetUpgradeMaterial replaces it with the caller's
		// list.
		_checkMonsterList = new ArrayList ();
		RaldanoNGUIUtility.setActive(_cell.cardList.getCardPage(0).gameObject,true);
    }

	public void ClearOldMonsterSerialId()
	{
		_oldMonsterSerialId = -2;
	}

	//アップグレード専用のボタン押されたときの処理を追加するメソッド
	public void SetUpgrade()
	{
		_buttonMessageName = "NextUpgrade";
	}
	//進化専用のボタン押されたときの処理を追加するメソッド
	public void SetEvolution()
	{
		_buttonMessageName = "NextEvolution";
	}
	//アップグレード素材リスト登録専用のボタン押されたときの処理を追加するメソッド
	public void SetUpgradeMaterial(ArrayList setList)
	{
		_checkMonsterList = setList;
		_buttonMessageName = "CheckMonster";
	}

	public void RevisionMonsterIndex()
	{
		_revisionIdx.Clear();

		// The loop stops one short and checks row i+1, storing i. If row 2 is "No Name" but rows 1
		// and 3 are named, the list gets 0 and 2; row 0 is never checked.
		for( int i=0; i<Share.get().dataTableManager.monsterTable.Length-1; i++)
		{
			if( Share.get().dataTableManager.monsterTable[i+1].MonsterName != "No Name" ){
				_revisionIdx.Add( i );
			}
		}
	}
	public int GetRevisionMonsterCount()
	{
		return _revisionIdx.Count;
	}

	public void setUp(ArrayList arrayList,int monsterCount,bool zukanMode = true) {
		int maxCount = 0;
		
		_monster = Utility.monster();
		_monsterCount = monsterCount;
		
		_page = 0;

		maxCount = (zukanMode)? _revisionIdx.Count: _monsterCount;

		// Ceiling division: 47 entries at 25 per page gives 1 plus 1 for the remainder, so 2
		// pages. Zero entries gives 0 pages, and both paging buttons then return at once.
		_maxPage = maxCount / _cell.cardList.getCount() + ((maxCount % _cell.cardList.getCount() != 0)? 1:0);
		_arrayList = arrayList;
		_dialogMonster = Utility.dialogMonster();
		_zukanMode = zukanMode;
		_monster.setSortLabel();
		// setPage refills the cards again through pageUpdate, and outside collection mode sort
		// refills them once more after sorting.
		cardData();
		setPage();
		if(!zukanMode) {
			sort();
		}
	}
	public void setBoxValue(int v,int max) {
		_cell.setPage(v,max);
	}
	private void sortButton() {
		_monster.sortButton();
		sort();
	}
	private void sortButtonZukan() {
		_monster.sortButtonZukan();
		sort();
	}
	private void sort() {
		_monster.sort(_arrayList);
		pageUpdate();
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
	}
	private void pageLeftButton(GameObject obj) {
		if(_maxPage == 0){
			return;
		}
		// tmpPage lets the sound play only on a real change. Left from page 0 wraps to the last
		// page, and with one page the page stays 0 and no sound plays.
		int tmpPage = _page;
		_page--;
		if(_page < 0) {
			_page = _maxPage - 1;
		}
		setPage();
		if(tmpPage != _page){
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
		}
	}
	private void pageRightButton(GameObject obj) {
		if(_maxPage == 0) {
			return;
		}

		int tmpPage = _page;
		_page++;
		if(_page > _maxPage - 1) {
			_page = 0;
		}
		setPage();
		if(tmpPage != _page){
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
		}
	}
	private void setPage() {
		pageUpdate();
		// The page label is updated only in collection mode or one of the three picker modes;
		// other callers set it through setBoxValue.
		if(_zukanMode){
			_cell.setPage(_page+1,_maxPage);
		}
		else if(_buttonMessageName == "NextUpgrade" || _buttonMessageName == "NextEvolution" || _buttonMessageName == "CheckMonster"){
			_cell.setPage(_page+1,_maxPage);
		}
	}
	private void pageUpdate() {
		cardData();
	}
	private void cardData() {
		MenuMonster m = Utility.monster();
		CardPage p;
		TestDrag obj;
		MonsterCard data;
		int id,num,k;
		string message = string.Empty;
		
        
		p = _cell.cardList.getCardPage(0);
		
		Shader shader_lol  = Shader.Find("Custom/GrayscaleLol");
		Shader shader      = Shader.Find("Unlit/Transparent Colored");

		message = (_buttonMessageName == string.Empty)? "cardTap": _buttonMessageName;

		for(int j = 0 ; j < _cell.cardList.getCount() ; j++) {
			// num always equals j because j is already below the count; every page index is drawn
			// on card page 0.
			num = j%(_cell.cardList.getCount());
			
			data = null;
			if(p != null) {
				obj = p.getCard(num);
				obj.touch = false;
				
				// k is the absolute position: slot 3 on page 2 at 25 per page is 3+50=53.
				k = j+_page*_cell.cardList.getCount();
				obj.tagTmp = -1;
				
				if(_zukanMode){
					// 図鑑共通でアセットに存在しないモンスターを外す
					k = (k >= _revisionIdx.Count)? (_monsterCount): (_revisionIdx[k]);
				}
				
				// Positions at or past _monsterCount are empty slots with id -1. Upgrade and
				// evolution grey them and hide the select sprite, and the check mode greys them
				// and hides both marks.
				if(k >= _monsterCount){
					id = -1;
					obj.cardInfo.setTeamMark(false);
					if(message == "NextUpgrade" || message == "NextEvolution"){
						obj.cardInfo.transform.FindChild("_card_gray").gameObject.SetActive(true);
						obj.cardInfo.transform.FindChild("_sprite_select_monster").gameObject.SetActive(false);
					}
					else if(message == "CheckMonster"){
						obj.cardInfo.transform.FindChild("_card_gray").gameObject.SetActive(true);
						obj.cardInfo.transform.FindChild("_markForeground").gameObject.SetActive(false);
						obj.cardInfo.transform.FindChild("marks").gameObject.SetActive(false);
					}
				}else if(k >= _arrayList.Count) {
					// A position inside the count but past the list is also empty, but without the
					// greying.
					id = -1;
					obj.cardInfo.setTeamMark(false);
				}else{
					data = (MonsterCard)_arrayList[k];
					// pictorial 0 to 2 show the real id; any other value gives id 0, which gets no
					// tap message or number label here, and cardTap ignores it.
					switch(data.pictorial){
						case 0:
						case 1:
						case 2:
							id = data.id;
							break;
						default:
							id = 0;
							break;
					}
					
					if(!_zukanMode) {
						obj.cardInfo.setTeamMark(Utility.isTeamAllCheck(data.serialId));
					}
					
					// Both shaders are looked up by name on every refill.
					if(data.pictorial == 1){
						obj.getTexture().shader = shader_lol;
					}
					else{
						obj.getTexture().shader = shader;
					}
					
					if(message == "NextUpgrade"){
						MONSTER_DATA next_data = Share.get().dataTableManager.monsterTable[data.id];
						// Upgrade mode greys cards at or above the MaxLv of their table row.
						if(next_data.MaxLv <= data.level)
						{
							obj.cardInfo.transform.FindChild("_card_gray").gameObject.SetActive(true);
						}
						else
						{
							obj.cardInfo.transform.FindChild("_card_gray").gameObject.SetActive(false);
						}
						if(_oldMonsterSerialId == data.serialId){
							obj.cardInfo.transform.FindChild("_sprite_select_monster").gameObject.SetActive(true);
						}else{
							obj.cardInfo.transform.FindChild("_sprite_select_monster").gameObject.SetActive(false);
						}
					}
					else if(message == "NextEvolution"){
						MONSTER_DATA next_data = Share.get().dataTableManager.monsterTable[data.id];
						// Evolution mode greys rows of Type 2, cards without evolveFlag and cards
						// below MaxLv, so only max-level cards with the flag stay bright.
						if(next_data.Type == 2)
						{
							obj.cardInfo.transform.FindChild("_card_gray").gameObject.SetActive(true);
						}
						else if(!data.evolveFlag || data.level < next_data.MaxLv)
						{
							obj.cardInfo.transform.FindChild("_card_gray").gameObject.SetActive(true);
						}
						else
						{
							obj.cardInfo.transform.FindChild("_card_gray").gameObject.SetActive(false);
						}
						if(_oldMonsterSerialId == data.serialId){
							obj.cardInfo.transform.FindChild("_sprite_select_monster").gameObject.SetActive(true);
						}else{
							obj.cardInfo.transform.FindChild("_sprite_select_monster").gameObject.SetActive(false);
						}
					}
					else if(message == "CheckMonster"){
						obj.cardInfo.transform.FindChild("_card_gray").gameObject.SetActive(false);
						obj.cardInfo.transform.FindChild("_markForeground").gameObject.SetActive(false);
						obj.cardInfo.transform.FindChild("marks").gameObject.SetActive(true);
						// A serial id found in the material list greys the card and shows the
						// foreground mark; the loop doesn't stop, so duplicates only set the same
						// state again.
						for(int i=0; i<_checkMonsterList.Count; i++)
						{
							if(data.serialId == (long)_checkMonsterList[i]){
								obj.cardInfo.transform.FindChild("_card_gray").gameObject.SetActive(true);
								obj.cardInfo.transform.FindChild("_markForeground").gameObject.SetActive(true);
							}
						}
					}
					// Tap handlers find the card by this serial id; empty slots keep -1.
					obj.tagTmp = data.serialId;
				}
				obj.resetPos2();
				
				// tagZ is -1 for empty slots, 0 for other pictorial values, and otherwise the
				// monster id; setTouch and the tap handlers read it.
				obj.tagZ = id;
				obj.cardInfo.setNumOff();
				Utility.setCardTexture(obj.getTexture(),id);
				
				if(obj.tagZ != 0) {
					RaldanoNGUIUtility.setButtonMessage(obj.gameObject,gameObject,message);
					if(data != null) {
						// The number shown follows the menu's sort label: 0 none, 1 level, 2
						// speed, 3 life, 4 cost.
						switch(m.getLabel()) {
							case 4:
								obj.cardInfo.setNum(data.cost);
								break;
							case 3:
								obj.cardInfo.setNum(data.life);
								break;
							case 0:
								obj.cardInfo.setNumOff();
								break;
							case 1:
								obj.cardInfo.setLv(data.level);
								break;
							case 2:
								obj.cardInfo.setNum(data.speed);
								break;
						}
					}
				}
			}
		}
	}
	private void dialogMonsterButton(GameObject obj) {
		_dialogMonster.close(string.Empty);
		// Restores the colliders that cardTap turned off when it opened the dialog.
		setBoxCollider(true);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);
	}
	private void setBoxCollider(bool flag) {
		// Footer, menu buttons and both page buttons are toggled together, so none of them can be
		// pressed while the dialog is open.
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(),flag);
		Utility.monster().setButtonCollider(flag);
		RaldanoNGUIUtility.setBoxCollider(_cell.leftBtn.gameObject,flag);
		RaldanoNGUIUtility.setBoxCollider(_cell.rightBtn.gameObject,flag);
	}
	private void cardTap(GameObject obj) {
		if(_dialogMonster.isOpen()) {
			return;
		}
		TestDrag d = obj.GetComponent<TestDrag>();
		if(d.tagZ == -1 || d.tagZ == 0) {
			return;
		}
		_dialogMonster.open(string.Empty,string.Empty,gameObject,"dialogMonsterButton");
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_008);
		int monsterLevel = 1;
		// Finds the level by serial id; with no match it stays 1, and collection mode passes 1
		// anyway.
		for(int i = 0 ; i < _arrayList.Count ; i++) {
			MonsterCard card = (MonsterCard)_arrayList[i];
			if(card.serialId == d.tagTmp) {
				MONSTER_DATA data = Share.get().dataTableManager.monsterTable[card.id];
				monsterLevel = Utility.getMonsterLevel(data.ExpType, card.exp, data.MaxLv);
				break;
			}
		}
		Utility.monsterDialogParam(_dialogMonster,(int)d.tagZ, (_zukanMode)? 1: monsterLevel);
		setBoxCollider(false);
	}

	//選択したモンスターを次にレベルアップさせるメソッド
	public void NextUpgrade(GameObject obj)
	{
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_006);
		TestDrag d = obj.GetComponent<TestDrag>();
		if(d.tagZ == -1 || d.tagZ == 0) {
			return;
		}
		MonsterCard card = Utility.findMonsterCard(d.tagTmp);
		MONSTER_DATA data = Share.get().dataTableManager.monsterTable[card.id];
		// The selection is recorded and forwarded only below max level, which matches the cards
		// cardData leaves ungreyed in upgrade mode.
		if(card.level < data.MaxLv)
		{
			_oldMonsterSerialId = d.tagTmp;
			((MenuMonster_upgrade)_monster.transform.FindChild("UPGRADE").GetComponent<MenuMonster_upgrade>()).NextUpGradeMonster(d.tagTmp,obj.transform.position);
		}
	}
	//選択したモンスターを次に進化させるメソッド
	public void NextEvolution(GameObject obj)
	{
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_006);
		TestDrag d = obj.GetComponent<TestDrag>();
		if(d.tagZ == -1 || d.tagZ == 0) {
			return;
		}
		// Unlike upgrade, the selection is recorded without a level check, and the evolution menu
		// gets the tapped object itself.
		_oldMonsterSerialId = d.tagTmp;
		((MenuMonster_evolution)_monster.transform.FindChild("EVOLUTION").GetComponent<MenuMonster_evolution>()).ButtonSelectTargetMonster(obj);
	}
	//アップグレード素材として使用されているかを調べるメソッド
	public void CheckMonster(GameObject obj)
	{
		// Plays the sound and passes the tapped object to the upgrade menu, with no empty-slot
		// check here.
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_006);
		((MenuMonster_upgrade)_monster.transform.FindChild("UPGRADE").GetComponent<MenuMonster_upgrade>()).SetMonsterCheck(obj);
	}
}
