/*
 * A menu page that shows the monster encyclopedia. init builds the view once, sets up the menu
 * monster's buttons and shows an empty list. didInit opens a connecting dialog, turns colliders
 * off and sends the encyclopedia request. responsePictorial turns the reply into one card per
 * monster table row, then either restores input or opens an error dialog. dialogButton closes
 * either dialog and restores colliders. On Android, Escape presses the cancel button of an open
 * dialog.
 */
using UnityEngine;
using System.Collections;

public class MenuMonster_zukan : BasePage {
	
	private RaldanoBackButton	_backButton;		// 戻る用
	private MenuMonster		_monster;			// メニューモンスター
	private Zukan			_zukan;				// 図鑑
	private Dialog			_dialog;			// ダイアログ
	private bool			_start;
	private int				_msg;				// ダイアログに表示するメッセージ
	private bool			_initAwake;

	/// <summary>
	/// The card list handed to the Zukan view. It is cleared on each init and again when a reply is
	/// handled.
	/// </summary>
	private ArrayList			_arrayList = new ArrayList();

	// ダイアログに使うメッセージ
	private class Msg {
		public const int	NetConnect			= 100;
		public const int	NetError			= 101;
	}

	//----------
	void Awake() {
		_zukan = gameObject.GetComponent<Zukan>();
		_zukan.awake();
		
		_backButton = Utility.addBackButton(gameObject);
		_start = false;
	}
	
	/// <summary>
	/// Set for 0.5 seconds after an Escape press, so a second press within that time is ignored.
	/// </summary>
	private bool androidBackKey = false;//androidの戻るボタンによる2度押し防止
	void Update() {
		if(_start == false) { return; }

		if(Application.platform == RuntimePlatform.Android) {
			// Android特殊キー
			if(Input.GetKeyUp(KeyCode.Escape)) {
				if(androidBackKey == true)									return;
				// Escape acts only when page 5 is current, tutorialFlg equals 100 and the dialog
				// is active.
				if(Utility.monster().pageMgr().getPage() != 5)				return;
				if(Share.get().save.tutorialFlg != 100)					return;
				if((_dialog != null) && (_dialog.gameObject.activeSelf)) {
					androidBackKey = true;
					Invoke("AndroidBackKeyInit",0.5f);
					dialogButton(_dialog.cancel());
				}
			}
		}
	}
	void AndroidBackKeyInit(){
		androidBackKey = false;
	}

	//----------
	public override void init() {
		// _zukan.create runs once per object. Later inits reuse the created view.
		if(_initAwake == false) {
			_zukan.create();
			_initAwake = true;
		}
		
		_backButton.clear();
		
		// メニューモンスターおとす
		_monster = Utility.monster();
		_monster.dispObjMoveDown();
		_monster.setBackButton(true, gameObject, "backButton");
		_monster.setSortButton(true, gameObject, "sortButtonZukan");		// 保有カードソートボタン表示
		_monster.setPageTitleName(true, MENU_MONSTER_PAGE.ZUKAN);
		
		_dialog = Utility.dialog();

		// タブとヘッダ
		Utility.tab().headerMoveUp();

		_arrayList.Clear();
		// Shows an empty list with count 0 until the reply arrives.
		_zukan.setUp(_arrayList, 0, true);
		_start = true;
	}
	public override void didInit() {
		_monster.setButtonCollider(true);

		// 図鑑取得
		_msg = Msg.NetConnect;
		_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
		NetUtility.sendUserPictorial(gameObject, "responsePictorial");
		// Input stays off while waiting. dialogButton or a successful reply turns it back on.
		setBoxCollider(false);
	}

	//----------
	public override void exit() {
		_monster.dispObjMoveDown();
		_monster.setBackButton(false, gameObject, "backButton");
		_monster.setSortButton(false,gameObject, "sortButtonZukan");
	}
	
	//----------
	// イベント
	//----------
	// 戻るボタン
	private void backButton() {
		// ダイアログがあった場合は受け流す
		if(Utility.dialog().isOpen() || Utility.dialogMonster().isOpen()) {
			// Clears the back-button state so the press is dropped while any dialog is open.
			_backButton.clear();
			return;
		}
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
		_monster.pageMgr().moveRight(MENU_MONSTER_PAGE.MAIN, MENU_MONSTER_PAGE.ZUKAN);
		_monster.setButtonCollider(false);
	}
	
	// ダイアログボタン
	private void dialogButton(GameObject obj) {
		bool		flag = false;

		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
		// Both message kinds close the dialog and restore input. Any other _msg value leaves the
		// dialog open.
		switch(_msg) {
			case Msg.NetConnect:
				flag = true;
				break;
			case Msg.NetError:
				flag = true;
				break;
		}

		if(flag == true) {
			_dialog.close(string.Empty);
			setBoxCollider(true);
		}
	}

	// 図鑑受信: pictorial[] {monster_id, pictorial} をテーブル順のカードにする
	private void responsePictorial() {
		RaldanoNetwork net = Share.get().network;
		if(net.getStatus() == RaldanoNetwork.REQUEST_STATE_SUCCESS) {
			JSONObject json = new JSONObject(net.textUTF8());
			if(NetUtility.getStatus(json) == NetUtility.STATUS_OK) {
				MONSTER_DATA[] table = Share.get().dataTableManager.monsterTable;
				JSONObject list = json.GetField("pictorial");
				_arrayList.Clear();
				// Table row 0 is skipped, because card i takes row i+1. For example, a 10-row
				// table gives 9 cards in table order.
				for(int i = 0; i < table.Length - 1; i++) {
					MonsterCard card = new MonsterCard();
					card.clear();
					Utility.setMonsterData(card, table[i+1].MonsterID, 0);
					// Monsters missing from the reply keep -1. If several entries share an id, the
					// last entry's value wins.
					card.pictorial = -1;		// 未発見
					if(list != null && list.list != null) {
						foreach(JSONObject jo in list.list) {
							if(NetUtility.getFieldInt(jo, "monster_id") == card.id) {
								card.pictorial = NetUtility.getFieldInt(jo, "pictorial");
							}
						}
					}
					_arrayList.Add(card);
				}
				_zukan.setUp(_arrayList, table.Length - 1, true);
				_dialog.close(string.Empty);
				setBoxCollider(true);
				return;
			}
		}
		// 通信エラー
		_dialog.close(string.Empty);
		_msg = Msg.NetError;
		_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
	}

	//----------
	private void setBoxCollider(bool flag) {
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, flag);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
		Utility.monster().setButtonCollider(flag);
	}
}
