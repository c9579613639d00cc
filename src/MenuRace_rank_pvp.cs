/*
 * Runs the PvP team order screen, where the player arranges teams of four monsters and the page
 * checks the chosen team against cost and slot rules before a PvP race starts. init and didInit
 * load the saved PvP team decks into the Order component and record a baseline JSON and team, so
 * later edits can be detected. Starting a race first goes through isSendOrder, which reports a
 * problem, saves a changed team to the server, or returns false when nothing changed.
 * NextStartStep then asks whether to spend a ticket, and ButtonUsePvpTicket copies the team into
 * the shared game deck and requests a match. Server replies arrive in ResponsePvpTeam and
 * ResponsePvpRaceStart, and the _msg and _nextStep fields carry state between the requests and the
 * dialog callbacks.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class MenuRace_rank_pvp : BasePage {
	private MenuRace _race;
	private Order _order;
	/// <summary>
	/// Holds five team cells, but Awake assigns only index 0, from the child named win0.
	/// </summary>
	private CellRace_order[] _cell = new CellRace_order[5];
	private Origin _origin;
	private Dialog _dialog;
	private bool _initAwake;
	/// <summary>
	/// Records which action, back or start, to resume after a team save succeeds. isSendOrder sets
	/// it and ResponsePvpTeam reads it.
	/// </summary>
	private MenuRace_rank.NEXT_STEP _nextStep;
	private class Msg {
		public const int OrderNG = 0;
		public const int NetConnect = 100;
		public const int NetError = 101;
	}
	/// <summary>
	/// Holds the kind of the open dialog as one of the Msg constants; dialogButton reads it.
	/// </summary>
	private int _msg;
	private int _sort;
	/// <summary>
	/// Maps each sort index to the same sort mode, so _sort also serves as the mode value.
	/// sortEvent cycles through its five entries.
	/// </summary>
	private int[] _label = new int[]{0,1,2,3,4};
	
	// 他の画面から参照される
	public MenuRace_rank _rankManager;
	
	// Information for PvPDeck
	public GameObject _playerDeck;
	public GameObject _common;
	public struct Origin {
		public Vector3 pos;
	}
	
	//=========================================================================
	private void Awake(){
		foreach(Transform child in _common.GetComponentsInChildren<Transform>()){
			switch(child.name){
				case "win0" : _cell[0] = child.gameObject.GetComponent<CellRace_order>(); break;
			}
		}
		_order = this.gameObject.GetComponent<Order>();
		_order.awake(0);
	}
	
	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	}
	
	private bool androidBackKey = false;
	
	public override void init(){
		// The stored team index is one-based, so one is subtracted and the result is clamped at
		// zero. For example, 3 gives team 2, while 0 or 1 both give team 0.
		int teamNum = (Share.get().param.pvpData.PvpSelectTeamIndex - 1) > 0 ? (Share.get().param.pvpData.PvpSelectTeamIndex - 1) : 0;
		// Runs one-time setup: it creates the order UI, remembers the first cell's position as the
		// layout origin and fetches the shared dialog.
		if(!_initAwake){
			_order.create();
			_origin.pos = _cell[0].transform.localPosition;
			_dialog = Utility.dialog();
			
			Utility.cellOrder(_cell, _order.gameObject);
			
			_initAwake = true;
		}
		_sort = Share.get().param.mainGame.raceOrderSort;
		Utility.tab().headerMoveUp();
		_race = Utility.race();
		_race.dispObjMoveUp();
		_race.common().transform.localPosition = this.transform.localPosition;
		_race.move = 1;
		_order.setPage(0);
		
		// The team decks must be loaded into Order before setTeam and setUp build the cells from
		// them.
		SetPlayerDeck(true);
		_order.setTeam(teamNum);
		
		_order.setUp(_cell, _origin.pos);
		_order.initUpdate(_label[_sort]);
		
		// The textures stay hidden until didInit shows them.
		_order.setTexEnabledHide();
		sort();
	}
	
	public override void didInit(){
		_order.setTexEnabledShow();
		// Takes the baseline snapshot. isSendOrder compares against it so it can skip the save
		// request when nothing changed.
		_order.originJson = _order.getJsonFormatPvp();
		_order.originTeam = _order.getTeam();
		_order.userDrag().setTexEnabledPage();
		_order.setBoxCollider(true);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
	}
	
	public override void exit(){
		// Stores the chosen sort so init restores it next time.
		Share.get().param.mainGame.raceOrderSort = _sort;
	}
	
	/// <summary>
	/// Returns true when it has opened a dialog, either an error or a pending save, and the caller
	/// must wait. Returns false only when the order is valid and unchanged. After a successful
	/// save, ResponsePvpTeam continues with nextStep.
	/// </summary>
	public bool isSendOrder(MenuRace_rank.NEXT_STEP nextStep){
		string j = _order.getJsonFormatPvp();
		bool isNg = false;
		string ngText = string.Empty;
		
		_nextStep = nextStep;
		// Lists by name every team, not only the selected one, whose cost exceeds the user's deck
		// cost limit.
		for(int i=0;i<_order.cost.Length;i++){
			if(_order.cost[i] > Share.get().param.user.deckCost){
				ngText += Share.get().dataTableManager.GetString("RACE_order_team" + i) + "\n";
				isNg = true;
			}
		}
	
		int deckCountCheck = 0;
		// Counts the empty slots among the four slots of the current team.
		for (int i = 0; i < 4 ; i++)
		{
			if(_order.getDeckSerialId(_order.getTeam(), i) <= 0){
				deckCountCheck++;	
			}
		}
		
		bool isNotEnoughDeckCount = false;
		// Rejects a partly filled team. A fully empty team, with a count of 4, passes here and is
		// caught by the zero-cost check below. For example, two empty slots give 2, so the
		// deck-fail dialog opens.
		if(0 < deckCountCheck && deckCountCheck < 4 ){
			isNotEnoughDeckCount = true;
		}
		
		if(isNg){
			_msg = Msg.OrderNG;
			_dialog.open(string.Empty, 
						 ngText + Share.get().dataTableManager.GetString("MONSTER_03020_order_ng_cost"), 
						 this.gameObject, 
						 "dialogButton", 
						 BaseDialog.Label.ok, 
						 BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			setBoxCollider(false);
			return true;	
		}
		else if(isNotEnoughDeckCount){
			_msg = Msg.OrderNG;
			_dialog.open(string.Empty, 
						 Share.get().dataTableManager.GetString("PVP_DECK_FAIL"), 
						 this.gameObject, 
						 "dialogButton", 
						 BaseDialog.Label.ok, 
						 BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			setBoxCollider(false);
			return true;	
		}
		else if(_order.cost[_order.getTeam()] == 0){
			_msg = Msg.OrderNG;
			_dialog.open(Share.get().dataTableManager.GetString("MONSTER_03020_order_ng_deck0"), 
						 Share.get().dataTableManager.GetString("MONSTER_03020_order_ng_deck1"), 
						 this.gameObject, 
						 "dialogButton", 
						 BaseDialog.Label.ok, 
						 BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			setBoxCollider(false);
			return true;
		}
		else if(j == _order.originJson && _order.getTeam() == _order.originTeam){
			return false;	
		}

		SetPlayerDeck(true);
		_msg = Msg.NetConnect;
		_dialog.open(string.Empty, 
					 Share.get().dataTableManager.GetString("NET_connect"), 
					 this.gameObject, 
					 "dialogButton", 
					 BaseDialog.Label.none, 
					 BaseDialog.Pivot.Center);
		// The server team number is one-based, hence the +1. ResponsePvpTeam handles the reply.
		NetUtility.sendUserPvpTeam(this.gameObject, "ResponsePvpTeam", j, _order.getTeam() + 1);
		setBoxCollider(false);
		return true;	
	}

	public bool IsPossibleDeckCount(){
		
		bool isOK = false;
		int cnt = 0;
		
		// Each empty slot resets the count to zero, so cnt reaches 4 only when all four saved
		// serials are positive. For example, serials 5, 8, 0, 9 give counts 1, 2, 0, 1, and the
		// check fails. It reads the saved PvP deck, not the unsaved edits in Order.
		cnt = (Utility.getPvpTeamDeck( _order.getTeam() ).serialId1 > 0) ? cnt + 1 : 0;
		cnt = (Utility.getPvpTeamDeck( _order.getTeam() ).serialId2 > 0) ? cnt + 1 : 0;
		cnt = (Utility.getPvpTeamDeck( _order.getTeam() ).serialId3 > 0) ? cnt + 1 : 0;
		cnt = (Utility.getPvpTeamDeck( _order.getTeam() ).serialId4 > 0) ? cnt + 1 : 0;
		
		if(cnt >= 4){
			isOK = true;
		}
		else {
			isOK = false;
		}
		
		return isOK;

	}
	
	public void ButtonPvpRaceStart(){
		// False means nothing needed saving, so the start step runs now. Otherwise ResponsePvpTeam
		// calls NextStartStep after the save.
		if (!isSendOrder (MenuRace_rank.NEXT_STEP.START)) {
		NextStartStep();		
		}
	}
	
	public void NextStartStep(){
		string txt1 = string.Empty;
		string txt2 = string.Empty;
		
		if (IsPossibleDeckCount()) {
			txt1 = Share.get().dataTableManager.GetString("RANK_PVP_PVPTICKET_USE");
			txt2 = Share.get().dataTableManager.GetString("RANK_PVP_PVPTICKET_PLAYER") + "\n" + 
				Share.get().dataTableManager.GetString("RANK_PVP_PVPTICKET_USE2") + "\n" +
					"PVP TICKET : " + Share.get().param.user.pvpTicket;
			
			
			// Input is blocked on the page, footer and race buttons while the dialog is open, and
			// the callbacks re-enable all three.
			setBoxCollider(false);
			Utility.race().setButtonCollider(false);
			
			_dialog.open(txt1, 
					txt2, 
					this.gameObject, 
						"ButtonUsePvpTicket", 
					BaseDialog.Label.ok, 
					BaseDialog.Label.cancel, 
					BaseDialog.Pivot.Center);
		}
		else{
			
			txt1 = string.Empty;
			txt2 = "Not Enough PvP Deck Count";
			
			setBoxCollider(false);
			Utility.race().setButtonCollider(false);
			_dialog.open(txt1,
						txt2,
						this.gameObject,
						"ButtonNotEnoughDeckCount",
						BaseDialog.Label.ok,
						BaseDialog.Pivot.Center);
		}
	}
	
	
	public void ButtonUsePvpTicket(GameObject obj){
		
		if (_dialog.isOK(obj)){
			
			// Checks the ticket count on the client before any request is sent. notEnoughButton
			// restores input.
			if(Share.get().param.user.pvpTicket <= 0){
				setBoxCollider(false);
				_dialog.open("WARNING", 
							Share.get().dataTableManager.GetString("RACE_02000_pvp_ng_ticket"),  
							this.gameObject, 
						 "notEnoughButton", 
						 BaseDialog.Label.ok, 
						 BaseDialog.Pivot.Center);
				
				return;
			}
			
			_msg = Msg.NetConnect;
			_dialog.open(string.Empty, 
						 Share.get().dataTableManager.GetString("NET_connect"), 
						 this.gameObject, 
						 "dialogButton", 
						 BaseDialog.Label.none, 
						 BaseDialog.Pivot.Center);
			
			// 自分のデッキ情報をDeckデータクラスに保存しておく
			int teamNum = (Share.get().param.pvpData.PvpSelectTeamIndex - 1) > 0 ? (Share.get().param.pvpData.PvpSelectTeamIndex - 1) : 0;
			// Picks the cell by the selected team, derived the same way as in init.
			CellRace_order cell = _cell[teamNum];
			MonsterCard t;
			// Clears every deck slot id first so slots left empty in the cell do not keep monsters
			// from an earlier race.
			for(int i=0;i<Share.get().param.mainGame.deck.Length;i++){
				Share.get().param.mainGame.deck[i].id = 0;
			}
			// Deck slot i mirrors drop root i. Each dragged card's tagZ is its serial id, which is
			// looked up to copy the card's id and exp into the shared deck.
			for(int i=0;i<cell.dropRoot.Length;i++){
				if(cell.dropRoot[i].isCard()){
					foreach(Transform child2 in cell.dropRoot[i].gameObject.GetComponentsInChildren<Transform>()){
						TestDrag x = child2.gameObject.GetComponent<TestDrag>();
						if((bool)x){
							MonsterCard s = Utility.findMonsterCard(x.tagZ);
							t = Share.get().param.mainGame.deck[i];
							t.serialId = x.tagZ;
							t.id = s.id;
							t.exp = s.exp;
							Utility.setMonsterData(t, t.id, t.exp);
						}
					}
				}
			}
			
			// 対戦相手（ダミー or PVPユーザー）デッキ選出
			NetUtility.sendPvpRaceStart(this.gameObject, "ResponsePvpRaceStart");
			
			// Analytics are sent only for login type 3.
			if(Share.get().save.loginType == 3){
				GTokenAnalytics.levelStartTracking("PVP_Race", 0);
			}
			
		}
		else if (_dialog.isCancel(obj)){
			_dialog.close(string.Empty);
			setBoxCollider(true);
			Utility.race().setButtonCollider(true);
		}
		else{
			_dialog.close(string.Empty);
			setBoxCollider(true);
			Utility.race().setButtonCollider(true);
		}
	}
	
	public void ButtonNotEnoughDeckCount(GameObject obj){
		if (_dialog.isOK(obj)){
			_dialog.close(string.Empty);
			setBoxCollider(true);
			Utility.race().setButtonCollider(true);
		}
	}
	
	//------------------------------------------------------------
	// 選出モンスター変更
	private void SetPlayerDeck(bool isPvp){
		
		// Copies the four serial ids of each of the five teams, from either the PvP or the regular
		// team deck, into Order.
		if(isPvp){
			for(int i=0;i<5;i++){
				_order.setDeckSerialId(i, 0, Utility.getPvpTeamDeck(i).serialId1);
				_order.setDeckSerialId(i, 1, Utility.getPvpTeamDeck(i).serialId2);
				_order.setDeckSerialId(i, 2, Utility.getPvpTeamDeck(i).serialId3);
				_order.setDeckSerialId(i, 3, Utility.getPvpTeamDeck(i).serialId4);
			}
		}
		else{
			for(int i=0;i<5;i++){
				_order.setDeckSerialId(i, 0, Utility.getTeamDeck(i).serialId1);
				_order.setDeckSerialId(i, 1, Utility.getTeamDeck(i).serialId2);
				_order.setDeckSerialId(i, 2, Utility.getTeamDeck(i).serialId3);
				_order.setDeckSerialId(i, 3, Utility.getTeamDeck(i).serialId4);
			}	
		}
	}

	public void sortEvent(){
		
		_sort++;
		// Wraps after the last label: 4 becomes 5, which exceeds 4, so _sort returns to 0.
		if(_sort > _label.Length - 1){
			_sort = 0;
		}
		sort();
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
	}
	
	private void sort(){
		_race.setSortLabel(_label[_sort]);
		// Maps each sort mode to a list sort; the TYPE mode uses the style-then-attack order.
		switch(_label[_sort]){
			case (int) Order.SORTMODE.STYLE:
				_order.userDrag().monsterListSort((int) Order.LISTSORT.STYLE);
				break;
			case (int) Order.SORTMODE.TYPE:
                _order.userDrag().monsterListSort((int)Order.LISTSORT.STYLE_ATK);
                break;
			case (int) Order.SORTMODE.LV:
				_order.userDrag().monsterListSort((int) Order.LISTSORT.LEVEL);
				break;
			case (int) Order.SORTMODE.HP:
				_order.userDrag().monsterListSort((int) Order.LISTSORT.HP);
				break;
			case (int) Order.SORTMODE.ATK:
				_order.userDrag().monsterListSort((int) Order.LISTSORT.ATK);
				break;
		}
		
		// Redraws the page in the new order.
		_order.pageUpdate(_label[_sort], true);
	}
	
	/// <summary>
	/// Toggles input on this page and the tab footer together. Callers handle the race button
	/// colliders separately.
	/// </summary>
	private void setBoxCollider(bool flag){
		RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, flag);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
	}
	
	//------------------------------------------------------------------------------------------
	// ダイアログ
	private void SetMainData ()
	{
		
	}
	
	private void notEnoughButton(GameObject obj){
		_dialog.close(string.Empty);
		setBoxCollider(true);
		Utility.race().setButtonCollider(true);
	}
	
	private void dialogButton(GameObject obj){
		bool isClose = false;
		// Every Msg kind closes the dialog and restores page input; the race button colliders are
		// not touched here.
		switch(_msg){
			case Msg.OrderNG :
				isClose = true;
				break;	
			case Msg.NetConnect :
				isClose = true;
				break;	
			case Msg.NetError :
				isClose = true;
				break;	
		}
		if(isClose){
			_dialog.close(string.Empty);
			setBoxCollider(true);
		}
	}
	
// -------- NET ----------	
	private void ResponsePvpTeam(){
		RaldanoNetwork net = Share.get().network;
		bool isNg = false;
		// Parses only a finished request; any other network status counts as an error.
		if(net.getStatus() == RaldanoNetwork.STATUS_END){
			JSONObject json = new JSONObject(net.textUTF8());
			int status = NetUtility.getStatus(json);
			
				switch (status) {
					case NetDefine.API_OK:
						// The saved state becomes the new baseline, and the team index is stored
						// one-based, as init expects.
						_order.originJson = _order.getJsonFormatPvp();
						_order.originTeam = _order.getTeam();
				
						Share.get().param.pvpData.PvpSelectTeamIndex = _order.getTeam() + 1;
				
						_dialog.close(string.Empty);
						setBoxCollider(true);
						
						// Resumes the step that triggered the save.
						switch(_nextStep){
							case MenuRace_rank.NEXT_STEP.BACK :
								_rankManager.BackStepPvpRace();
								break;	
							case MenuRace_rank.NEXT_STEP.START :
								NextStartStep();
								break;
						}
						break;
					// Unknown statuses fall through to the generic network error below, while the
					// named codes get the shared alert dialog instead. Case order does not matter
					// in a C# switch.
					default:
						isNg = true;
						break;
				
					case NetDefine.API_NG:
						Share.get().alertDialog(status);
						break;
					case NetDefine.API_ERROR:
						Share.get().alertDialog(status);
						break;
					case NetDefine.API_MATE_NA:
						Share.get().alertDialog(status);
						break;
					case NetDefine.API_NOT_EXIST:
						Share.get().alertDialog(status);
						break;
					case NetDefine.API_CLIENT_UPDATE:
						Share.get().alertDialog(status);
						break;
						
			}
		}
		else{
			isNg = true;	
		}
		
		if(isNg){
			_dialog.close(string.Empty);
			_msg = Msg.NetError;
			_dialog.open(Share.get().dataTableManager.GetString("NET_title"), 
						 Share.get().dataTableManager.GetString("NET_error"), 
						 this.gameObject, 
						 "dialogButton", 
						 BaseDialog.Label.ok, 
						 BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}
	
	private void ResponsePvpRaceStart(){
		RaldanoNetwork net = Share.get().network;
		bool isNg = false;
		if(net.getStatus() == RaldanoNetwork.STATUS_END){
			
			JSONObject json = new JSONObject(net.textUTF8());
			int status = NetUtility.getStatus(json);
			
			MonsterCard[] _card = Share.get().param.mainGame.enemyDeck;
			
			switch (status) {
				
				case NetDefine.API_OK:
				JSONObject j;
				int k;
				int monsterId;
				int exp;
				// Clears all enemy slots, then fills them in server order from the monsters list.
				for(int i=0;i<_card.Length;i++){
					_card[i].clear();
				}
				k = 0;
				if((j = json.GetField("monsters")) != null){
					foreach(JSONObject n in j.list){
						monsterId = NetUtility.getFieldInt(n, "monster_id");
						exp = NetUtility.getFieldInt(n, "exp");
						_card[k].id = monsterId;
						_card[k].exp = exp;
						Utility.setMonsterData(_card[k], monsterId, exp);
						k++;
					}
				}
					
				// Fills in the opponent profile for the race screen. If the enemy field is
				// missing, the previous values stay.
				if((j = json.GetField ("enemy")) != null)
				{
					
					Share.get().param.mainGame.pvpEnemy.userId = NetUtility.getFieldInt(j, "battle_user_id");
					Share.get().param.mainGame.pvpEnemy.name = NetUtility.getFieldStrDec(j, "name");
					Share.get().param.mainGame.pvpEnemy.level = NetUtility.getFieldInt(j, "level");
					Share.get().param.mainGame.pvpEnemy.ranking = NetUtility.getFieldInt(j, "battle_user_rank");
					Share.get().param.mainGame.pvpEnemy.pvpPoint = NetUtility.getFieldInt(j, "battle_user_pvp_point");
				}
				
				// The server's ticket count replaces the local one.
				Share.get().param.user.pvpTicket = NetUtility.getFieldInt(json, "pvp_ticket");
					Share.get().param.mainGame.dummyUserMatch = (NetUtility.getFieldInt(json, "is_dummy") == 1 ? true : false);
			
				// Marks the race as PvP and resets the per-race parameters, then swaps the rank
				// page for the PvP start page.
				Share.get().param.mainGame.isPVP = true;
				Share.get().param.mainGame.clearMainGameParam();
				Utility.tab().headerParam();
				_race.pageMgr().ClosePage((int) MenuRace.Page.rank);
				_rankManager.HidePage_Left(_rankManager.GetCurrentState());
				_race.pageMgr().OpenPage((int) MenuRace.Page.start_pvp);
					_dialog.close (string.Empty);
					
					break;
					
				// Status 13 shows its own message, which closes through dialogButton.
				case 13:
					{
						setBoxCollider(false);
						_dialog.open (string.Empty,
						              Share.get().dataTableManager.GetString ("RACE_02010_rp_ng"),
						              this.gameObject,
						              "dialogButton",
						              BaseDialog.Label.ok,
						              BaseDialog.Pivot.Center);
						Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_011);
					}
					
					break;
					
				case NetDefine.API_TIME_X: // PVP 時間外
					{
						setBoxCollider(false);
						_dialog.open(string.Empty, 
						             "(code)PvP Time X",
						             this.gameObject,
						             "dialogButton",
						             BaseDialog.Label.ok,
						             BaseDialog.Pivot.Center);
						Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
				}	
					break;
					
				// These codes return directly, so the generic error dialog below is skipped.
				case NetDefine.API_NG:
					Share.get().alertDialog(status);
					return;	
					
				case NetDefine.API_ERROR:
					Share.get().alertDialog(status);
					return;	
					
				case NetDefine.API_MATE_NA:
					Share.get().alertDialog(status);
					return;	
					
				case NetDefine.API_NOT_EXIST:
					Share.get().alertDialog(status);
					return;	
					
				case NetDefine.API_CLIENT_UPDATE:
					Share.get().alertDialog(status);
					return;	
					
					
				default:
					isNg = true;
					break;
						
			}
		}
		else{
			isNg = true;	
		}
		
		// Replaces any open dialog with a network error whose OK button goes to dialogButton.
		if(isNg){
			_dialog.close(string.Empty);
			_msg = Msg.NetError;
			_dialog.open(Share.get().dataTableManager.GetString("NET_title"), 
						 Share.get().dataTableManager.GetString("NET_error"), 
						 this.gameObject, 
						 "dialogButton", 
						 BaseDialog.Label.ok, 
						 BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}
}
