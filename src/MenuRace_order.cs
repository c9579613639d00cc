/*
 * Drives the race team-order page: it hooks a back button, a supporter button and a sort button
 * into the shared race page, loads five team decks into the Order component, and decides on
 * leaving whether the edited order must be sent to the server. init prepares the Order, calling
 * create only on the first init, and didInit saves its JSON and team as the baseline. isSendOrder
 * compares the current state with that baseline and sends changes through NetUtility.sendUserTeam,
 * with responseTeam as the callback. On success responseTeam adopts the sent order as the new
 * baseline and, if asked, moves on through nextScene.
 */
using UnityEngine;

public class MenuRace_order : BasePage
{
	/// <summary>
	/// Codes kept in _msg to mark which dialog is open; dialogButton closes the dialog and restores
	/// colliders for each of the three.
	/// </summary>
	class Msg{
		public const int OrderNG = 0;
		public const int NetConnect = 100;
		public const int NetError = 101;
	}

	// ボタン
	RaldanoBackButton _backButton = null;
	// 応援ボタン
	GameObject _friendBtn = null;
	
	// オーダー監視用
	private Order _order = null;
	
	// レースページ
	private MenuRace _race = null;
	
	// ダイアログ
	private Dialog _dialog;
	
	// ダイアログのメッセージ
	private int _msg;
	
	// シーン遷移の有無
	private bool _nextScene;

	// ページの切り替わりのラベル
	private int[] _label = new int[] { 0,1,2,3,4 };
	
	// 切り替わっているラベルの場所
	private int _sort;
	
	/// <summary>
	/// Set by init after the first _order.create(), so create runs once even though init runs on
	/// every entry.
	/// </summary>
	private bool _initAwake;

	void Awake()
	{
		// ボタン情報を拾う
		foreach (Transform tran in gameObject.GetComponentsInChildren<Transform>()) {
			// Every child transform is scanned for btn_supp; if none matches, _friendBtn stays
			// null.
			switch (tran.name) {
			// 応援ボタン
			case "btn_supp":
				_friendBtn = tran.gameObject;
				break;
			}
		}
	
		// 戻るボタン
		_backButton = Utility.addBackButton(gameObject);
		// 応援ボタン
		RaldanoNGUIUtility.setButtonMessage(_friendBtn, gameObject, "friendButton");
		
		// Order must sit on this same object; awake(0) runs here, while create waits for the first
		// init.
		_order = (Order)gameObject.GetComponent<Order>();
		_order.awake(0);
	}

	void Start()
	{
		InitText_MenuRace_order();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void init()
	{
		// 遅いのでじぶんでちぇっく
		if (! _initAwake) {
			_order.create();
			_initAwake = true;
		}
		
		// 戻るボタンを押して無しにしておく
		_backButton.isDisabled = true;
		
		// The dialog and race page are fetched again on every init, and the race page's back and
		// sort buttons are pointed at this page's backButton and sortButton methods by name.
		_dialog = Utility.dialog();
		_race = Utility.race();
		_race.setBackButton(true, gameObject, "backButton");
		_race.setSortButton(true, gameObject, "sortButton");
		_race.sortButtonMoveIn();
		_race.setPageTitleName(true, 2);
		RaldanoNGUIUtility.setActive(_race.common(), true);
		
		// オーダーを順番に直しておく
		_sort = Share.get().param.mainGame.raceOrderSort;
		
		// マップからの場合は、下からスライドしてくる
		if (_race.pageMgr().getPage() == 1)
		{
			// Page 1 of the race page manager is entry from the map: the order is reset to page 0
			// and the saved team, and setDeck fills all five decks before setUp and initUpdate
			// build the cells.
			Utility.tab().headerMoveUp();
			// フレームを上げる
			_race.dispObjMoveUp();
			// ポジションを同じにしておく
			_race.common().transform.localPosition = transform.localPosition;
			_order.setPage(0);
			_order.setTeam(Share.get().save.team);
			_race.move = 1;
			setDeck();
			_order.setUp(_race.cell(), _race.cellPos());
			_order.initUpdate(_label[_sort]);
			// Textures stay hidden until didInit calls setTexEnabledShow.
			_order.setTexEnabledHide();
		} else {
			// ODERからのタブで移動してきたら、横からスライドしてくる
			setDeck();
			_order.setUp(_race.cell(), _race.cellPos());
			_order.initUpdate(_label[_sort]);
		}
		// -1 hides the supporter slot texture; sort then applies the restored sort label and
		// redraws the list.
		setSupporter(-1);
		sort();
	}

	// テキストの初期化
	void InitText_MenuRace_order ()
	{
		UnityEngine.GameObject go = gameObject.transform.FindChild ("btn_supp_Label").gameObject;
		go.GetComponent<UILabel> ().text = Share.get ().dataTableManager.GetString ("RACE_btn00");
	}

	// 応援の設定
	private void setSupporter(int id)
	{
		// Works on the cell of the saved team; drop root 4 is the fifth slot, which setDeck sets
		// to serial 0 for every team.
		CellRace_order cell = Utility.race().cell()[Share.get().save.team];
		
		// ドロップスポットを検索
		foreach (Transform tran in cell.dropRoot[4].gameObject.GetComponentsInChildren<Transform>()) {
			// ドロップスポットを見つける
			TestDrag drag = tran.gameObject.GetComponent<TestDrag>();
			// Only the first child carrying TestDrag is changed; GetComponentsInChildren includes
			// the root itself, so the root can be that first match.
			if (drag) {
				UITexture tex = tran.gameObject.GetComponent<UITexture>();
				// id -1 hides the texture; any other id shows it and hands the id to
				// Utility.setCardTexture.
				if (id == -1) {
					tex.enabled = false;
				} else {
					tex.enabled = true;
					Utility.setCardTexture(tex, id);
				}
				// 見つけたら終わり
				break;
			}
		}
	}

	/// <summary>
	/// タブ切り替え
	/// </summary>
	public override void didInit()
	{
		// 戻るボタンの設定
		_backButton.clear();
		// init disabled the back button, so presses are ignored until didInit runs.
		_backButton.isDisabled = false;
		
		// テクスチャを有効化する
		_order.setTexEnabledShow();
		
		// オーダーをファイルに書き込む時用に
		// チームや、モンスターの設定が終わっているので保存しておく
		_order.originJson = _order.getJsonFormat();
		_order.originTeam = _order.getTeam();
		
		// Colliders on the order, the footer and the race back button are turned back on here;
		// nextScene and isSendOrder turn them off again.
		_order.userDrag().setTexEnabledPage();
		
		_order.setBoxCollider(true);

		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
		_race.setBackCollider(true);
	}

	// イグジット
	public override void exit(){
		// オーダーをソートしたかを保存しておく
		Share.get().param.mainGame.raceOrderSort = _sort;
		
		// The page number the race page manager reports at exit decides what to hide: 2 hides only
		// the Order, 1 hides the shared race common object, 3 hides nothing.
		switch (Utility.race().pageMgr().getPage())
		{
		// 応援選択からのexit
		case 2:
			_order.setActive(false);
			break;
		case 1:
			RaldanoNGUIUtility.setActive(_race.common(), false);
			break;
		case 3:
			break;
		}
	}

	/// <summary>
	/// 戻るボタン
	/// </summary>
	private void backButton()
	{
		// モンスター詳細画面を開いている場合は、またずにおしてもだめにしている
		if (Utility.dialog().isOpen() || Utility.dialogMonster().isOpen()) {
			_backButton.clear();
			return;
		}
		
		// 効果音
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);

		// isSendOrder(false) returns false only when the order is valid and unchanged, and only
		// then does the page slide right at once. Otherwise a dialog or request is pending, and
		// responseTeam will not navigate because _nextScene is false.
		if(!isSendOrder(false))
		{
			_race.pageMgr().moveRight(1,2);
			_order.setTexEnabledHide();
			_race.move = 1;
		}

		// The race back collider is turned off on every path here; didInit turns it back on.
		_race.setBackCollider (false);
	}

	/// <summary>
	/// モンスターリストを並び替える
	/// </summary>
	private void sortButton()
	{
		// Cycles _sort through the _label indices: from 4, the increment gives 5, which is over
		// _label.Length - 1 = 4, so it wraps to 0.
		_sort ++;
		
		if (_sort > _label.Length - 1) {
			_sort = 0;
		}
		sort ();
		// 効果音

		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
	}

	/// <summary>
	/// ページを並び替える
	/// </summary>
	private void sort()
	{
		_race.setSortLabel (_label [_sort]);
		// Maps each label to a monsterListSort mode: 0→2, 1→3, 2→4, 3→1, 4→0. Since _label holds
		// 0..4, the label equals _sort.
		switch (_label [_sort]) {
		case 4:
			_order.userDrag().monsterListSort (0);
			break;
		case 3:
			_order.userDrag().monsterListSort (1);
			break;
		case 0:
			_order.userDrag().monsterListSort (2);
			break;
		case 1:
			_order.userDrag().monsterListSort (3);
			break;
		case 2:
			_order.userDrag().monsterListSort (4);
			break;
		}
		_order.pageUpdate (_label [_sort], true);
	}

	/// <summary>
	///応援ボタン
	/// </summary>
	private void friendButton()
	{
		// オーダーが送るかを確認して送ったらfalse
		if(!isSendOrder(true))
		{
			// When nothing needs sending, the back button is disabled and the page moves on at
			// once; otherwise nextScene waits for a successful responseTeam with _nextScene true.
			_backButton.isDisabled = true;
			nextScene();
		}
	}

	/// <summary>
	/// ダイアログボタン押された
	/// </summary>
	private void dialogButton(GameObject obj)
	{
		// Each of the three Msg codes closes the dialog and re-enables the tab colliders; any
		// other _msg value leaves the dialog open.
		bool flag = false;
		switch(_msg)
		{
		case Msg.OrderNG:
		case Msg.NetConnect:
		case Msg.NetError:
			flag = true;
			break;
		}
		
		if (flag)
		{
			_dialog.close(string.Empty);
			setBoxCollider(true);
		}
	}

	/// <summary>
	/// 次のシーンへスライド
	/// </summary>
	private void nextScene()
	{
		// Blocks input on this page, slides the race pages left, turns off cursor and touch in the
		// Order, then stores the selected team index and writes the save file.
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
		Utility.race().pageMgr().moveLeft(3,2);
		_order.setCursor(false);
		_order.setTouch(false);
		
		// 変更したチーム設定
		Share.get().save.team = _order.getTeam();
		// ファイルに書き出し
		Share.get().file.save();
		
		_race.move = 0;
	}

	// レスポンス
	private void responseTeam()
	{
		RaldanoNetwork net = Share.get().network;
		bool flag = false;
		
		// ネットワークの状況
		if (net.getStatus() == RaldanoNetwork.Status.Done) {
			JSONObject jsonResult = new JSONObject (net.textUTF8());
			int result = NetUtility.getStatus (jsonResult);
			
			// Status 0 makes the sent order the new baseline, so a later isSendOrder with no
			// further edits skips sending. Codes 2, 3, 22, 25 and 99 go to Share.alertDialog and
			// return. Code 17, any other code, or a network status other than Done shows the
			// generic network error.
			switch (result) {
				// 成功
			case 0:
				_order.originJson = _order.getJsonFormat();
				_order.originTeam = _order.getTeam();
				
				_dialog.close(string.Empty);
				setBoxCollider(true);
				
				if (_nextScene)
				{
					nextScene();
				}
				break;
			
			// 失敗
			case 17:
				flag = true;
				break;
			
			// そのた失敗
			case 2:
			case 3:
			case 22:
			case 25:
			case 99:
				Share.get().alertDialog (result);
				return;
				
			default:
				flag = true;
				break;
			}
		} else {
			flag = true;
		}
		
		// 失敗
		if (flag)
		{
			_dialog.close(string.Empty);
			// With _msg set to NetError, dialogButton closes this error dialog and restores the
			// colliders.
			_msg = Msg.NetError;
			_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			// 効果音

			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}

	/// <summary>
	/// Boxs the collider.
	/// </summary>
	/// <param name='flag'>
	/// Flag.
	/// </param>
	private void setBoxCollider(bool flag)
	{
		// Toggles colliders under the race tab and the footer together, blocking input while a
		// dialog or request is pending.
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().race(), flag);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
	}

	/// <summary>
	/// Ders the set.
	/// </summary>
	private void setDeck()
	{
		// For each of the five teams, copies the four deck serial ids from Utility.getTeamDeck
		// into the Order and sets the fifth slot to 0.
		for (int team = 0; team<5; ++team) {
			_order.setDeckSerialId (team,0,Utility.getTeamDeck(team).serialId1);
			_order.setDeckSerialId (team,1,Utility.getTeamDeck(team).serialId2);
			_order.setDeckSerialId (team,2,Utility.getTeamDeck(team).serialId3);
			_order.setDeckSerialId (team,3,Utility.getTeamDeck(team).serialId4);
			_order.setDeckSerialId (team,4,0);
		}
	}

	// オーダーを送信する必要があるかをチェックする
	public bool isSendOrder(bool nextScene){
		// Returns true when it opened a dialog (cost error, empty team or sending) and false only
		// when nothing changed. The argument is kept in _nextScene for responseTeam.
		string nowJson = _order.getJsonFormat();
		bool flag = false;
		string caution = string.Empty;
		string[] team = new string[] {"A","B","C","D","E"};
		_nextScene = nextScene;
		
		// オーダーが送る必要があるか
		for (int i=0; i<_order.cost.Length; i++) {
			if (_order.cost [i] > Share.get ().param.user.deckCost) {
				caution += Share.get ().dataTableManager.GetString ("MONSTER_03020_order_ng_team");
				caution += " "+team [i] + "\n";
				flag = true;
			}
		}
		
		// 送った時、編成が足りない場合
		if (flag) {
			// 0 is Msg.OrderNG.
			_msg = 0;
			_dialog.open (string.Empty, caution + Share.get().dataTableManager.GetString ("MONSTER_03020_order_ng_cost"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			// 効果音

			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			
			setBoxCollider(false);
			return true;
		}	

		// Only the selected team is checked here; a cost of 0 counts as an empty team.
		if (_order.cost [_order.getTeam()] == 0){
			//編成が正しくありません
			//カード検索でエラーはじく。ここではモンスター枚数0の時だけひっかける。
			_msg = 0;
			string text1 = Share.get ().dataTableManager.GetString ("MONSTER_03020_order_ng_deck0");
			string text2 = Share.get ().dataTableManager.GetString ("MONSTER_03020_order_ng_deck1");
			_dialog.open ( Share.get ().dataTableManager.GetString ("MONSTER_03020_order_ng_deck0"),  Share.get ().dataTableManager.GetString ("MONSTER_03020_order_ng_deck1"),gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			// 効果音
			
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			
			setBoxCollider(false);
			return true;		
		}

		// 前と同じかどうかを確認する
		if (nowJson == _order.originJson &&
			_order.getTeam() == _order.originTeam) {
			// おなじだったら何もしない
			setDeck();
			// Unchanged order: decks are reloaded and the page refreshed, and the caller goes on
			// with no request.
			_order.refresh(_label[_sort]);
			return false;
		}
		
		setDeck();
		
		// 違った時は送信する
		_msg = Msg.NetConnect;
		// The connecting dialog has no button; responseTeam closes it. The team is sent 1-based,
		// so getTeam 0 sends 1.
		_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
		NetUtility.sendUserTeam (gameObject, "responseTeam", nowJson, _order.getTeam() + 1);
		
		setBoxCollider(false);
		
		return true;
	}
}
