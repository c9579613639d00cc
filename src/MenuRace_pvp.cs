/*
 * Runs the PvP pre-race page: it shows the player's decks as a sliding carousel, the rival's name,
 * record and four cards, and the race distance for the current title. Awake builds one deck panel
 * per team by cloning win0. init fills every panel, resets the carousel to deck 0 and loads the
 * rival data. Arrow presses go through changeDeck, which tweens the old and new panels and
 * finishes in DeckMove. RaceStart copies the chosen deck into the main game and loads that scene.
 * Leaving is guarded by ExitConfirmation, whose dialog callback Exit sets _exit and then runs
 * backButton again or changes tab.
 */
using UnityEngine;

public class MenuRace_pvp : BasePage
{
	MenuRace _race = null;			//! レースシステム用
	GameObject _back = null;		//! 戻るボタン
	RaldanoBackButton _backButton = null;//! 戻るボタン(Ruby)
	GameObject _playerDeck = null;
	GameObject _range = null;
	GameObject[] _decks = null;		//! デッキのデータ（保持）
	int _deckNo = 0;				//! 現在のデッキのーーーもちろん保持
	int _deckNo2 = 0;				//! 切り替えるデッキセンター
	GameObject _rivalDeck = null;	//! 対戦相手のデッキ
	DialogMonster _dialogMonster = null;
	Dialog _dialog = null;			//! エラーダイアログ
	/// <summary>
	/// Tab asked for when the exit dialog opened; -1 stands for the back button.
	/// </summary>
	int _tab = 0;
	/// <summary>
	/// Set once leaving is confirmed and reset by init; while it is true, ExitConfirmation returns
	/// true without asking.
	/// </summary>
	bool _exit = false;

	/// <summary>
	/// awake
	/// </summary>
	void Awake()
	{
		//情報取得
		foreach (Transform tran in gameObject.GetComponentsInChildren<Transform>())
		{
			// Children named Common_player, Range and Common_rival are cached; win0 is then looked
			// up under Common_player.
			switch(tran.name)
			{
			case "Common_player":
				_playerDeck = tran.gameObject;
				break;
			case "Range":
				_range = tran.gameObject;
				break;
			case "Common_rival":
				_rivalDeck = tran.gameObject;
				break;
			}
		}

		//! 戻るボタンRubyで右上にあるもの
		_backButton = Utility.addBackButton(gameObject);

		//デッキのデータの初期化
		GameObject win0 = (GameObject)_playerDeck.transform.FindChild("win0").gameObject;
		//チーム数分作る
		_decks = new GameObject[Share.get().param.teamList.Count];
		//自身をデッキのスタートにする
		_decks[0] = win0;
		//チーム数分回す
		for(int i = 1; i < Share.get().param.teamList.Count; i++)
		{
			// Clones win0 for teams 1 to n-1 and parents each clone under Common_player. Each
			// clone is renamed from win0(Clone) to winN, gets the team sprite RACE_order_teamN,
			// has its scale reset to 1 and starts inactive. With 5 teams, win1 to win4 are made.
			GameObject work = Instantiate(win0,new Vector3(0,0,0),Quaternion.identity) as GameObject;
			work.transform.parent = _playerDeck.transform;
			work.name = work.name.Replace("win0(Clone)", "win" + i);
			work.transform.FindChild("team").GetComponent<UISprite>().spriteName = string.Format("RACE_order_team{0:0}", i);
			work.transform.localScale = new Vector3(1f,1f,1f);
			_decks[i] = work;
			work.SetActive(false);
		}
		_deckNo = 0;

		// ダイアログ
		_dialogMonster = Utility.dialogMonster();
		_dialog = Utility.dialog();

		//Telopの設定
		transform.Find ("ORDER/telop").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("RACE_telop");
	}

	/// <summary>
	/// 初期
	/// </summary>
	public override void init()
	{
		_race = Utility.race();
		
		// 戻るボタン初期化
		_backButton.clear();
		_race.setBackButton(true, gameObject, "backButton");
		
		// 距離を設定する
		_range.GetComponent<NumberFont>().Value = getRange(Share.get().param.mainGame.titleId);
		_exit = false;

		// 戻るボタンの場所の更新
		_back = _race.GetBackButton ();
		// The back button is moved to y 394 and its collider enabled; backButton disables it and
		// Exit toggles it.
		_back.transform.localPosition = new Vector3(_back.transform.localPosition.x, 394, _back.transform.localPosition.z);
		//戻るボタンのコライダーをON！！
		_back.GetComponent<BoxCollider>().enabled = true;
		_race.backButtonMoveIn();
		_race.dispObjMoveUp();
		Utility.tab().headerMoveUp();
	
		// 黒フェード
		_race.blackFade().setFade(false, gameObject, string.Empty, true);
		
		// ページタイトルの設定
		_race.setPageTitleName(true, 8);
		
		// デッキの設定
		//初期化
		_decks[0].SetActive(true);
		// Deck 0 sits at x 0 and every other panel at x 1000, off to the right, all using deck 0's
		// y and z.
		_decks[0].transform.localPosition = new Vector3(0, _decks[0].transform.localPosition.y, _decks[0].transform.localPosition.z);
		for(int i = 1; i < _decks.Length; i++)	_decks[i].transform.localPosition = new Vector3(1000, _decks[0].transform.localPosition.y, _decks[0].transform.localPosition.z);
		_deckNo = 0;
		_deckNo2 = 0;
		// setDeck activates each panel while filling it and deactivates it at the end, so deck 0
		// has to be activated again afterwards.
		for(int i = 0; i < _decks.Length; i++)	setDeck(i, _decks[i]);
		_decks[0].SetActive(true);

		// 対戦相手の情報設定
		setRivalData();
	}

	private int getRange(int title){
		for (int i=0; i<Share.get().dataTableManager.pvpTable.Length; i++) {
			if (Share.get().dataTableManager.pvpTable[i].Title == title) {
				return Share.get().dataTableManager.pvpTable[i].Distance;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// 戻るボタンが押されました
	/// </summary>
	private void backButton()
	{
		// モンスター詳細画面を開いている場合は、またずにおしてもだめにしている
		// (after OK, Exit calls this again while its own dialog is still closing)
		if (!_exit && (Utility.dialog().isOpen() || Utility.dialogMonster().isOpen())) {
			_backButton.clear();
			return;
		}

		_back.GetComponent<BoxCollider>().enabled = false;

		// On the first press ExitConfirmation opens the dialog and returns false, so nothing more
		// happens. After OK, _exit is true and the second call goes on through the navigation
		// below.
		if (!ExitConfirmation (-1)) {
			return;
		}
		
		// レースシーンに戻る
		_race.pageMgr().moveRight(8);
		//戻るボタン移動
		Utility.startTweenPosition(_back,_back.transform.localPosition, new Vector3(-409,_back.transform.localPosition.y, _back.transform.localPosition.z),false);
		// Undoes init's moves: the header and title frame go back down, the black fade is set with
		// true where init used false, and the map page gets focus and becomes page 0.
		Utility.tab().headerMoveDown();
		
		_race.setPageTitleName(true, 0);
		// フレームを下げる
		_race.titlMoveDown();
		_race.blackFade().setFade(true, gameObject, string.Empty, true);
		((MenuRace_map)_race.getPage(0)).setFocus(true);
		Utility.race().pageMgr().initPage(0);
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
	}

	/// <summary>
	/// タイトルの名前を変えている
	/// </summary>
	private void setTitle()
	{
		_race.setPageTitleName(true, 0);
	}
	
	/// <summary>
	/// デックの切り替え
	/// </summary>
	private void changeDeck(GameObject obj)
	{
		// _deckNo2 keeps the outgoing panel index for DeckMove. On the right arrow, _deckNo wraps
		// from the last index to 0, so with 5 decks, 4 becomes 0. The incoming panel starts 1000
		// to the right of the outgoing one and tweens into its place, while the outgoing one
		// slides 1000 left and calls DeckMove when done.
		_deckNo2 = _deckNo;	//デッキのナンバー
		switch(obj.name)
		{
		case "yaji_r":	//矢印ボタン　右
			_deckNo++;
			if (_deckNo >= _decks.Length)	_deckNo = 0;
			_decks[_deckNo].SetActive(true);
			_decks[_deckNo].transform.localPosition = RaldanoUtility.v3(_decks[_deckNo2].transform.localPosition, 1000, 0, 0);
			Utility.startTweenPosition(_decks[_deckNo], RaldanoUtility.v3(_decks[_deckNo2].transform.localPosition, 1000, 0, 0), _decks[_deckNo2].transform.localPosition, null, string.Empty, false);	//先に召還したユニットを移動させる
			RaldanoNGUIUtility.setBoxColliderInChildren(_decks[_deckNo2], false);	//_deckNo2の変数で時間差参照されるので0を参照しません
			Utility.startTweenPosition(_decks[_deckNo2], _decks[_deckNo2].transform.localPosition, RaldanoUtility.v3(_decks[_deckNo2].transform.localPosition, -1000, 0, 0), gameObject, "DeckMove", false);
			break;
		// The left arrow mirrors this: _deckNo wraps from 0 to the last index, the incoming panel
		// starts at -1000 and the outgoing one slides to +1000.
		case "yaji_l":	//矢印　左
			_deckNo--;
			if (_deckNo < 0)	_deckNo = _decks.Length - 1;
			_decks[_deckNo].SetActive(true);
			_decks[_deckNo].transform.localPosition = RaldanoUtility.v3(_decks[_deckNo2].transform.localPosition, -1000, 0, 0);
			Utility.startTweenPosition(_decks[_deckNo], RaldanoUtility.v3(_decks[_deckNo2].transform.localPosition, -1000, 0, 0), _decks[_deckNo2].transform.localPosition, null, string.Empty, false);
			RaldanoNGUIUtility.setBoxColliderInChildren(_decks[_deckNo2], false);
			Utility.startTweenPosition(_decks[_deckNo2], _decks[_deckNo2].transform.localPosition, RaldanoUtility.v3(_decks[_deckNo2].transform.localPosition, 1000, 0, 0), gameObject, "DeckMove", false);
			break;
		// Any other sender name changes nothing, but the sound still plays.
		default:
			break;
		}
		// 効果音
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);		
	}
	
	/// <summary>
	/// デッキが完全に移動した時の対処
	/// </summary>
	private void DeckMove()
	{
		// Turns input on for the newly centered panel and hides the outgoing one once its tween
		// ends.
		RaldanoNGUIUtility.setBoxColliderInChildren(_decks[_deckNo], true);
		_decks[_deckNo2].SetActive(false);
	}
	
	/// <summary>
	/// 対戦準備
	/// </summary>
	private void RaceStart()
	{
		//チェック
		if(Utility.findMonsterCard(Utility.getTeamDeck(_deckNo).serialId1) == null)
		{
			// Only the first slot is required: if serialId1 finds no card, an error dialog opens
			// with StartError as its callback, and footer and page input are blocked until
			// StartError.
			_dialog.open(Share.get().dataTableManager.GetString("RACE_02000_pvp_caution1"), Share.get().dataTableManager.GetString("RACE_02000_pvp_ng_deck"), gameObject, "StartError", BaseDialog.Label.ok, BaseDialog.Label.none, BaseDialog.Pivot.Center);
			// 効果音
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
			RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
			return;
		}

		// Each of the four slots copies the card id and exp into mainGame.deck[0..3], with 0 for a
		// missing card. Slot 4 is cleared and isPVP is set before MainGame is loaded.
		int id = 0, ex = 0;MonsterCard a; MonsterCard b;
		a = Utility.findMonsterCard(Utility.getTeamDeck(_deckNo).serialId1);
		b = Share.get().param.mainGame.deck[0];
		id = a != null ? a.id : 0;
		ex = a != null ? a.exp : 0;
		Utility.setMonsterData(b, id, ex);
		a = Utility.findMonsterCard(Utility.getTeamDeck(_deckNo).serialId2);
		b = Share.get().param.mainGame.deck[1];
		id = a != null ? a.id : 0;
		ex = a != null ? a.exp : 0;
		Utility.setMonsterData(b, id, ex);
		a = Utility.findMonsterCard(Utility.getTeamDeck(_deckNo).serialId3);
		b = Share.get().param.mainGame.deck[2];
		id = a != null ? a.id : 0;
		ex = a != null ? a.exp : 0;
		Utility.setMonsterData(b, id, ex);
		a = Utility.findMonsterCard(Utility.getTeamDeck(_deckNo).serialId4);
		b = Share.get().param.mainGame.deck[3];
		id = a != null ? a.id : 0;
		ex = a != null ? a.exp : 0;
		Utility.setMonsterData(b, id, ex);
		Share.get().param.mainGame.deck[4].clear();
		Share.get().param.mainGame.isPVP = true;

		Share.get().sceneManager.SetScene("MainGame");
	}

	private void StartError ()
	{
		_dialog.close (string.Empty);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
	}
	
	/// <summary>
	/// デッキのセット
	/// </summary>
	private void setDeck (int deckID, GameObject deckParentObj)
	{
		long id = -1;
		// The panel is activated first because GetComponentsInChildren skips inactive children by
		// default. DropRoot0 to DropRoot3 map to serialId1 to serialId4, and any other name
		// continues the loop.
		deckParentObj.SetActive (true);
		
		foreach (Transform tran in deckParentObj.GetComponentsInChildren<Transform>()) {
			switch (tran.name) {
			case "DropRoot0":	// 1
				id = Utility.getTeamDeck (deckID).serialId1;
				break;
			case "DropRoot1":	// 2
				id = Utility.getTeamDeck (deckID).serialId2;
				break;
			case "DropRoot2":	// 3
				id = Utility.getTeamDeck (deckID).serialId3;
				break;
			case "DropRoot3":	// 4
				id = Utility.getTeamDeck (deckID).serialId4;
				break;
			default:
				continue;
			}
			// A missing card gets texture -1. A found card gets its id's texture, and its serial
			// id is written into the child label, where MyMonsterClick later parses it.
			if( Utility.findMonsterCard(id) == null)
			{
				Utility.setCardTexture(tran.GetComponentInChildren<UITexture>(), -1);
			}
			else
			{
				Utility.setCardTexture(tran.GetComponentInChildren<UITexture>(), Utility.findMonsterCard(id).id);
				//id読み込み先を変更したのでserialIDをラベルに入れておく
				tran.GetComponentInChildren<UILabel>().text = "" + id; 
			}
		}
		
		if (_playerDeck == null)	return;
		// Wins, losses and title are written under Common_player, not under this panel; the panel
		// is deactivated again at the end.
		foreach (Transform tran in _playerDeck.GetComponentsInChildren<Transform>()) {
			switch (tran.name) {
			case "num_win":	// wincount
				tran.GetComponent<NumberFont>().Value = Share.get().param.user.wins;
				break;
			case "num_lose":	// losecount
				tran.GetComponent<NumberFont>().Value = Share.get().param.user.loses;
				break;
			case "player_title":	// nametext
				tran.GetComponent<UILabel>().text = Utility.GetTitle(Share.get().param.user.title);
				break;
			}
		}
		deckParentObj.SetActive (false);
	}

	/// <summary>
	/// クリックされたのはMyモンスターか
	/// </summary>
	void MyMonsterClick(GameObject obj)
	{
		//nullが入っている場所のクリックは反応させない
		if(obj.GetComponentInChildren<UILabel>().text == "") return ;
		//クリックされたモンスターのidの取得
		int serialid = int.Parse(obj.GetComponentInChildren<UILabel>().text);
		// An empty label means an empty slot. The label holds the serial id written by setDeck,
		// and the card's id and level fill the monster dialog; dialogMonsterButton restores input.
		if(Utility.findMonsterCard(serialid) == null )return ;
		//もんすたー	詳細画面を出す
		_dialogMonster.open (string.Empty, string.Empty, gameObject, "dialogMonsterButton");
		Utility.monsterDialogParam(Utility.dialogMonster(), Utility.findMonsterCard(serialid).id, Utility.findMonsterCard(serialid).level);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
	}
	
	/// <summary>
	/// クリックされたのはRivalモンスターか
	/// </summary>
	void RivalMonsterClick(GameObject obj)
	{
		//nullが入っている場所のクリックは反応させない
		if(obj.GetComponentInChildren<UILabel>().text == "") return ;
		//typeとidに情報を受け取る
		string[] str = obj.GetComponentInChildren<UILabel>().text.Split(',');
		// The label is "type,level" as written by setRivalData, for example "12,1". An empty slot
		// has type -1 and fails the < 1 test. The second value goes where MyMonsterClick passes
		// the level.
		int typ = int.Parse(str[0]),id = int.Parse(str[1]);
		//モンスターじゃない場合反応させない
		if(typ < 1 || id < 1) return;
		//もんすたー	詳細画面を出す
		_dialogMonster.open (string.Empty, string.Empty, gameObject, "dialogMonsterButton");
		Utility.monsterDialogParam(Utility.dialogMonster(), typ, id);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
	}
	
	void dialogMonsterButton()
	{
		// Closes the monster dialog and re-enables the footer and page colliders that the click
		// handlers turned off.
		_dialogMonster.close(string.Empty);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
	}

	/// <summary>
	/// 対戦相手のデータ設定
	/// </summary>
	public void setRivalData()
	{
		// デッキがなければ意味がない
		if (_rivalDeck == null)	return;
		
		// Fills the rival name, record and title from mainGame.pvpEnemy and finds the Card parent;
		// it returns early if Common_rival or Card is missing.
		GameObject deck = null;
		PvpEnemy enemy = Share.get().param.mainGame.pvpEnemy;
		
		foreach (Transform tran in _rivalDeck.GetComponentsInChildren<Transform>()) {
			switch (tran.name) {
			case "Card":			// カードの親を取得
				deck = tran.gameObject;
				break;
			case "rival_name":
				tran.GetComponent<UILabel>().text = enemy.name;
				break;
			case "num_win":
				tran.GetComponent<NumberFont>().Value = enemy.wins;
				break;
			case "num_lose":
				tran.GetComponent<NumberFont>().Value = enemy.loses;
				break;
			case "rival_title":	// nametext
				tran.GetComponent<UILabel>().text = Utility.GetTitle(enemy.title);
				break;
			}
		}
		
		// 対象の場所がヌルならば抜ける
		if (deck == null)	return;

		int type = -1;
		// Every rival card is shown with level 1.
		int level = 1;

		MonsterCard[] card = Share.get().param.mainGame.enemyDeck;

		foreach (Transform tran in deck.GetComponentsInChildren<Transform>()) {
			switch (tran.name) {
			case "DropRoot0":	// 1
				type = card[0].id;
				break;
			case "DropRoot1":	// 2
				type = card[1].id;
				break;
			case "DropRoot2":	// 3
				type = card[2].id;
				break;
			case "DropRoot3":	// 4
				type = card[3].id;
				break;
			default:
				continue;
			}
			// A card id of 0 becomes -1, the value used for an empty slot texture, so its label
			// reads "-1,1".
			if (type == 0) {
				type = -1;
			}

			// テクスチャーをセットする
			Utility.setCardTexture (tran.GetComponentInChildren<UITexture> (), type);
			tran.GetComponentInChildren<UILabel> ().text = "" + type + "," + level;
		}
	}

	public bool ExitConfirmation (int tab)
	{
		// Returns true at once after confirmation. Otherwise it opens the confirm dialog with Exit
		// as its callback, blocks footer and page input, records the tab and returns _exit, which
		// is false here.
		if(_exit)
		{
			return true;
		}
		
		_dialog.open (Share.get().dataTableManager.GetString("RACE_02000_pvp_caution1"), Share.get().dataTableManager.GetString("RACE_02000_pvp_exit"), gameObject, "Exit", BaseDialog.Pivot.Center);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);

		_tab = tab;
		return _exit;
	}
	
	/// <summary>
	/// On OK, sets _exit and then either runs backButton again for tab -1 or switches to the stored
	/// tab. The back collider is enabled first and disabled again after a confirmed exit. In both
	/// cases the dialog is closed and footer and page input restored.
	/// </summary>
	private void Exit (GameObject obj)
	{
		//戻るボタンのコライダーをON！！
		_back.GetComponent<BoxCollider>().enabled = true;
		// ダイアログの設定
		if (_dialog.isOK(obj)){
			_exit = true;
			switch (_tab)
			{
				//戻るボタンで帰る
				case -1:
					backButton();
					break;
				
				default:
					Utility.tab().changeTab(_tab);
					break;
			}
			
			_back.GetComponent<BoxCollider>().enabled = false;
		}

		// とじる
		_dialog.close(string.Empty); 
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
	}
}
