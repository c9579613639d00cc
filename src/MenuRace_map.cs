/*
 * Runs the race world-map page: a carousel of map panels found under MAP by name, each holding
 * area buttons, with PVP and event slots on map 0. Awake wires every button to this object's
 * message handlers. init builds the visible state from shared save and table data through areaCap,
 * SetArea and SetPvpArea, then asks the server for the PVP state, whose reply refreshes the PVP
 * slot. The left/right buttons and swipes slide between maps with paired position tweens; _moving
 * guards each slide, and the tweenMoved callbacks change _mapId when it ends. Tapping an area
 * either opens that area's race page or, for PVP, runs a dialog flow keyed on _msg that chains
 * ticket exchange and PVP start requests.
 */
using UnityEngine;

public class MenuRace_map : BasePage
{
	private const int MAX_map = 6;
	private const int MAP_id7 = 7;
	private const int EVENT_RACE_START_INDEX = 500;

	/// <summary>
	/// Master input gate checked by every button and swipe handler; setFocus, ColliderSet and init
	/// set it, and it stays false while a dialog is open or the monster box is full.
	/// </summary>
	bool					_focus;
	CellRace_root			_root;
	/// <summary>
	/// Indexed by the two-digit suffix of the scene object name (index 3 looks up "MAP/map03"); a
	/// slot stays null when no such object exists, so only found indices may be used as map ids.
	/// </summary>
	CellRace_map[]			_map = new CellRace_map[99];
	DialogOver				_dialogOver;
	Dialog					_dialog;
	/// <summary>
	/// Index into _map of the map currently shown; Awake sets it to 1 and setMapId can change it
	/// before init.
	/// </summary>
	int						_mapId;
	int						_nextMapId;		// the map sliding in, current once tweenMovedLeft runs
	/// <summary>
	/// Number of maps the carousel cycles through, recomputed by areaCap; getMapId wraps ids into
	/// 0.._maxCapMap-1.
	/// </summary>
	int						_maxCapMap;
	/// <summary>
	/// One of the Msg constants; pvpDialog reads it to decide what a press on the shared _dialog
	/// means.
	/// </summary>
	int						_msg;
	bool					_moving;
	/// <summary>
	/// Pvparea ignores taps while this is false; init clears it before the request, and only an OK
	/// reply in responseGetPvpState sets it again.
	/// </summary>
	bool					_pvpResponse = true;//前回のPvp状態が受信出来たか

	void Awake()
	{
		// The root cell must be awake before its buttons are read at the end of this method.
		_root = gameObject.GetComponent<CellRace_root>();
		_root.awake();
		for( int i=0; i<_map.Length; i++ ){
			GameObject map = GameObject.Find("MAP/map"+string.Format("{0:D2}", i));
			_map[i] = null;
			if( map ){
				_map[i] = map.GetComponent<CellRace_map>();
				_map[i].awake();
				// Every button inside a map sends "area" to this page; SetPvpArea later reroutes
				// the PVP button to "Pvparea".
				UIButtonMessage[] btns = map.GetComponentsInChildren<UIButtonMessage>();
				foreach( UIButtonMessage btn in btns ){
					RaldanoNGUIUtility.setButtonMessage(btn.gameObject, gameObject, "area");
				}
				Utility.initTweenPosition(_map[i].gameObject, RaldanoUtility.v3(_map[i].transform.localPosition, 0, 0, 0));
				// All maps start hidden; init shows only the one at _mapId.
				RaldanoHelper.setActive(_map[i].gameObject, false);
			}
		}
		RaldanoNGUIUtility.setButtonMessage(_root.imageBtn.gameObject, gameObject, "imageButton");
		RaldanoNGUIUtility.setButtonMessage(_root.leftBtn, gameObject, "leftButton");
		RaldanoNGUIUtility.setButtonMessage(_root.rightBtn, gameObject, "rightButton");
		
		// These defaults apply until init and areaCap overwrite them.
		_mapId = 1;
		_maxCapMap = 1;
		_focus = false;
		_pvpResponse = true;
	}

	public override void init()
	{
		Utility.race().setPageTitleName(true, MenuRace.Page.map);
		_dialogOver = Utility.dialogOver();
		_dialog = Utility.dialog();

		_root.setMode(Share.get().save.gameMode);
		// Only the current map gets its easy/normal area state here; moveLeft, moveRight and
		// moveEventPage refresh the incoming map the same way.
		_map[_mapId].AreaEasyActive(Share.get().save.gameMode);
		
		_moving = false;
		// A full monster box opens the over-limit dialog and turns off footer input; _focus stays
		// false until dialogOverButton and a later setFocus/init clear the block.
		if( Utility.isMonsterBoxFull() ){
			_dialogOver.open(Utility.overMonsterCount(), gameObject, "dialogOverButton");
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
			_focus = false;
		}else{
			_focus = true;
		}

		// Shows only the current map and puts every map back at the origin, since an earlier slide
		// leaves maps parked at ±1000 on x.
		for( int i=0; i<_map.Length; i++ ){
			if( _map[i] != null ){
				RaldanoHelper.setActive(_map[i].gameObject, _mapId == i ? true : false);
				_map[i].transform.localPosition = new Vector3(0, 0, 0);
				Utility.initTweenPosition(_map[i].gameObject, RaldanoUtility.v3(_map[i].transform.localPosition, 0, 0, 0));
			}
		}
		
		// Must run before any tap: it fixes _maxCapMap and renames area objects to the RaceGroupID
		// that area() parses.
		areaCap();
		Utility.tab().OpenPageDescription(1);

		// Tutorial (ワールドマップ表示)
		if(Share.get().save.tutorialFlg != 100 && GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU") == null)
		{
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
			GameObject obj = Resources.Load ("prefab/TUTORIAL_MENU") as GameObject;
			GameObject clone =  RaldanoUtility.clone(obj, GameObject.Find("Anchor/Dialog").transform, true);
			DialogTutorial drawDialog = clone.GetComponent<DialogTutorial>();
		}
		// The PVP state is requested only when not coming from the result page; its reply arrives
		// in responseGetPvpState.
		if (!Share.get().param.resultPage) {
			_pvpResponse = false;
			NetUtility.sendGetPvpState (gameObject, "responseGetPvpState");
		} else {
			// ResultPage経由で来た場合にはPVPデータの通信を行わない
			// Quick-PVPはここでOFFにする
			Utility.race().QuickPvpActive(false);
		}
	}
	
	/// <summary>
	/// クイックPVPボタンのON/OFF
	/// </summary>
	/// <param name="checkId">マップID</param>
	public void CheckQuickButton(int checkId){
		// フラグ状態,状態によって処理を変更する
		if ((Share.get().save.tutorialFlg == 100)
			&& Utility.race().pageMgr().getPage() == 0
			&& checkId != 0 ) {
			// クイックPVPボタンのON
			Utility.race().QuickPvpActive(true);
		} else {
			// クイックPVPボタンのOFF
			Utility.race().QuickPvpActive(false);
		}
	}
	/// <summary>
	/// PVPステータス受信
	/// </summary>
	public void responseGetPvpState() {
		RaldanoNetwork net = Share.get().network;
		// A failed request or a non-OK status leaves _pvpResponse false, so the PVP slot's Pvparea
		// keeps ignoring taps.
		if (net.getStatus() == RaldanoNetwork.NETWORK_SUCCESS) {
			// Json型変換
			JSONObject response = new JSONObject(net.textUTF8());
			int status = NetUtility.getStatus(response);
			switch( status ){
				case NetUtility.STATUS_OK:{
					// クイックPVPボタン状態更新
					CheckQuickButton(_mapId);

					// 受信内容を保存
					Share.get().param.pvpData.PvpRankingState = NetUtility.getFieldInt(response, "pvp_status");
					_pvpResponse = true;
					// Redraws the PVP slot with the state just stored.
					SetPvpArea();
				}break;
				default:{
				}break;
			}
		} else {
		}
	}
	
	public override void exit()
	{
		print("MenuRace_map exit");
	}

	/// <summary>
	/// Only stores the index; init reads it to choose the visible map, so it has to be called
	/// before init to take effect.
	/// </summary>
	public void setMapId(int mapId)
	{
		_mapId = mapId;
	}

	/// <summary>
	/// When the monster box is full, focus is forced off and the button colliders are left as they
	/// are, whatever flag says.
	/// </summary>
	public void setFocus(bool flag)
	{
		if( Utility.isMonsterBoxFull() ){
			_focus = false;
			return;
		}
		
		RaldanoNGUIUtility.setBoxCollider(_root.leftBtn.gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_root.rightBtn.gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_root.imageBtn.gameObject, flag);
		_focus = flag;
	}

	public void setActiveMap(int mapId)
	{
		int mapNo = getMapId(_mapId);
		RaldanoHelper.setActive(_map[mapNo].gameObject, true);
	}	
	
	/// <summary>
	/// Wraps an out-of-range id to the other end of the carousel. Example with _maxCapMap 3: -1
	/// gives 2, 3 gives 0, and 1 stays 1.
	/// </summary>
	int getMapId(int id)
	{
		if( id < 0 ){
			return _maxCapMap-1;
		}else if( id >= _maxCapMap ){
			return 0;
		}
		return id;
	}
	
	void area(GameObject obj)
	{
		if( !_focus )
			return;
		if( Utility.isMonsterBoxFull() )
			return;
		if( _moving )
			return;
		// An area button's parent is the area object, which areaCap renames to its RaceGroupID, so
		// the parsed number is the group id and not the slot number.
		int areaNo = 0;
		switch(obj.name)
		{
			case "vs":
				areaNo = -1;
				break;
			default:
				areaNo = int.Parse(obj.transform.parent.name);
				break;
		}
		if (areaNo == -1) {	// PVP
			pvpArea();
		} else {
			// The map and area are stored in shared params before moving to page 1, which reads
			// them from there.
			Share.get().param.mainGame.mapId = _mapId;
			Share.get().param.mainGame.areaId = areaNo;
			Utility.race().pageMgr().moveLeft(1);
			setFocus(false);
		}
		// クイックPVP非表示
		Utility.race().QuickPvpActive(false);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);		
	}

	/// <summary>
	/// Target of the PVP slot button after SetPvpArea rewires it; unlike area(), it goes straight
	/// to page 9 without the ticket dialogs and needs the PVP state reply first.
	/// </summary>
	void Pvparea(GameObject obj)
	{
		if( !_focus )
			return;
		if( _moving )
			return;
		if( !_pvpResponse )			// まだPVP状態を受信してない
			return;					// 無反応
		Share.get().param.mainGame.mapId = _mapId;
		Utility.race().pageMgr().moveLeft(9);
		setFocus(false);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);		
	}
	
	void areaCap()
	{
		// Counts maps whose clear state is at least 2, with a floor of 2. Example: states
		// {3,2,1,0} give 2, and {3,0,0,0} give 1, raised to 2.
		_maxCapMap = 0;
		for( int i=0; i<Share.get().param.mapClearState.Length; i++ ){
			if( Share.get().param.mapClearState[i] >= 2 ){
				_maxCapMap++;
			}
		}
		_maxCapMap = (_maxCapMap<2) ? 2 : _maxCapMap;				// 最低２マップは表示

		// RaceTable rows are walked in order from index 1. A new MapID selects that map and
		// restarts slots at 1. Each new RaceGroupID takes the next slot; slots 1 to 9 get data.
		// Example: rows of map 2 with groups 10,10,11 put group 10 in slot 1 and group 11 in slot
		// 2.
		int beforeRaceGroupID = -1;	// 前回のRaceGroupID
		int beforeMapID = -1;
		int areaIndex = 1;
		int	mapIndex = 0;

		// RACE_TABLE順番に走査して、各areaIndexのマップ情報をセットしてく
		for(int i=1;i< Share.get().dataTableManager.raceTable.Length;i++)
		{
			if (Share.get().dataTableManager.raceTable[i].MapID != beforeMapID) {
				beforeMapID = Share.get().dataTableManager.raceTable[i].MapID;
				mapIndex = beforeMapID;
				areaIndex = 1;
			}

			// Quest Map Out of the Range
			if (beforeMapID == 7) {
				continue;
			}

			if( Share.get().dataTableManager.raceTable[i].RaceGroupID != beforeRaceGroupID ){
				beforeRaceGroupID = Share.get().dataTableManager.raceTable[i].RaceGroupID;

				// 最後のエリアはPvPなのでEvent Stageのセットは行わない
				if (areaIndex <= 9) {
					SetArea(beforeRaceGroupID, mapIndex, areaIndex);

					// 表示
					string areaName = (areaIndex < 10) ? "0"+areaIndex : ""+areaIndex;
					// The label shows the slot number and the area name, e.g. "4 " followed by the
					// AreaName of that group.
					_map[mapIndex].area[areaIndex].transform.FindChild(areaName+"_name2").GetComponent<UILabel>().text = areaIndex +" "+ Share.get().dataTableManager.areaTable[beforeRaceGroupID].AreaName;
					_map[mapIndex].area[areaIndex].name = beforeRaceGroupID.ToString();
				}
				areaIndex++;
			}
		}
		
		// Every slot on map 0 is hidden first; the event loop and SetPvpArea below show again only
		// those that apply.
		int areaLength = _map[0].area.Length;
		for (int i = 0; i< areaLength; i++) {
			if (_map[0].area[i] != null) {
				_map[0].area[i].SetActive(false);
			}
		}

		AREA_DATA[] areaList = Share.get().dataTableManager.areaTable;
		areaLength = areaList.Length;
		 
		//曜日を取得
		int weekDay = RaldanoDate.GetDayOfWeekToday(-Share.get().param.user.diffTime);
		for(int i = 0; i < areaLength; i++) {

			int areaIndex_event = -1, weekType = -1;

			// Only areas with AreaID of 500 or more are event areas; AreaID 503 maps to slot
			// 503-500+1 = 4 on map 0.
			if (areaList [i].AreaID >= EVENT_RACE_START_INDEX) {
				// 振り分けるエリア番地に変換
				areaIndex_event = areaList [i].AreaID - EVENT_RACE_START_INDEX + 1;
				if (areaList [i].WeekType > 0) {
					weekType = areaList [i].WeekType;
				}
			}

			if (areaIndex_event != -1) { 
				if (weekType != -1) {
					// 曜日対象ステージ
					if (weekType == weekDay || (weekDay == 0 && weekType == 6)) {
						string areaName = (areaIndex_event < 10) ? "0" + areaIndex_event : "" + areaIndex_event;
						// Here the areaTable index i, not a group id, selects the entry in
						// areaClearState.
						SetArea(i, 0, areaIndex_event);
						_map[0].area[areaIndex_event].transform.FindChild(areaName).GetComponent<UISprite>().spriteName = areaList[i].RaceGroupIcon;
						_map[0].area[areaIndex_event].transform.FindChild(areaName + "_name2").GetComponent<UILabel>().text = areaList[i].AreaName;
						_map[0].area[areaIndex_event].name = areaList[i].RaceGroupID.ToString();
					}
				} else {
					// ゲリラ開催対象ステージ
					if (Utility.CheckGuerrilla(areaList[i].RaceGroupID)) {
						string areaName = (areaIndex_event < 10) ? "0" + areaIndex_event : "" + areaIndex_event;
						SetArea(i, 0, areaIndex_event);
						_map[0].area[areaIndex_event].transform.FindChild(areaName).GetComponent<UISprite>().spriteName = areaList[i].RaceGroupIcon;
						_map[0].area[areaIndex_event].transform.FindChild(areaName + "_name2").GetComponent<UILabel>().text = areaList[i].AreaName;
						_map[0].area[areaIndex_event].name = areaList[i].RaceGroupID.ToString();
					}
				}

				// Runs once per event entry, so without any event entry the PVP slot hidden above
				// is not shown again by areaCap; responseGetPvpState also calls it.
				SetPvpArea();
			}
		}
	}

	/// <summary>
	/// （マップ0の）pvparea表示を更新する
	/// </summary>
	public void SetPvpArea(){
		// pvpareaセットアップ
		int mapIndex = 0;
		// The slot used for PVP on map 0 comes from config; it is zero-padded like the others,
		// e.g. 5 gives "05".
		int areaIndex = Share.get().dataTableManager.GetConfigData_Int("PVP_ICON_POSITION");

		// 状態が処理間に変化するとバグる可能性があるので一応保存
		string areaName_void = "RACE_map_area41";
		string esName_pvp = "RACE_pvp_icon";
		string esName_fever = "RACE_fever_icon";
		string areaIndex_s = (areaIndex < 10) ? "0"+areaIndex : ""+areaIndex;		// area00みたいな名前にしたいので
		int battleState = Share.get().param.pvpData.PvpRankingState;				// 状態を保存しておく
		// Pvp Start
		_map[mapIndex].area[areaIndex].SetActive(true);
		_map[mapIndex].area[areaIndex].transform.Find(areaIndex_s + "_name2").GetComponent<UILabel>().text =  Share.get().dataTableManager.GetString("RANK_MAIN_PVPRACE");
		// Reroutes this slot's button from area() to Pvparea.
		_map[mapIndex].area[areaIndex].transform.Find(areaIndex_s).GetComponent<UIButtonMessage>().functionName = "Pvparea";
		_map[mapIndex].area[areaIndex].transform.Find(areaIndex_s).GetComponent<UISprite>().spriteName = areaName_void;	// VoidArea で表示
		GameObject clearIcon = _map[mapIndex].area[areaIndex].transform.Find("iconClear").gameObject;
		GameObject newIcon = _map[mapIndex].area[areaIndex].transform.Find("iconNEW").gameObject;
		TweenScale est = _map[mapIndex].area[areaIndex].transform.Find(areaIndex_s).GetComponent<TweenScale>();
		// Scaleの設定
		est.from = new Vector3(175, 147, 1);
		est.to = new Vector3(189, 162, 1);
		// 表示設定
		switch (battleState) {
			case (int)MenuRace.PvpState.NONE:
				break;
			case (int)MenuRace.PvpState.PVP:
				RaldanoHelper.setActive(clearIcon, false);
				RaldanoHelper.setActive(newIcon, true);
				newIcon.GetComponent<UISprite>().spriteName = esName_pvp;			// pvpエスケープアイコン
				break;
			case (int)MenuRace.PvpState.FEVER:
				RaldanoHelper.setActive(clearIcon, false);
				RaldanoHelper.setActive(newIcon, true);
				newIcon.GetComponent<UISprite>().spriteName = esName_fever;			// feverエスケープアイコン
				break;
			case (int)MenuRace.PvpState.RATE:
				break;
			case (int)MenuRace.PvpState.CLOSE:
				break;
		}
	}

	/// <summary>
	/// Shows or hides one area slot by its clear state: NEVER and ENABLED hide it, CHALLENGED shows
	/// the NEW icon, CLEARED shows neither icon, PERFECTED shows the clear icon. Any other value
	/// changes nothing.
	/// </summary>
	void SetArea(int areaClearId, int mapIndex, int areaIndex)
	{
		switch( Share.get().param.areaClearState[areaClearId] ){			// エリアクリア処理
			case GameConstants.NEVER:												// まだ挑戦していないスペシャルエリアはnull
			case GameConstants.ENABLED:
				RaldanoHelper.setActive(_map[mapIndex].area[areaIndex], false);
				break;
			case GameConstants.CHALLENGED:
				RaldanoNGUIUtility.setActive(_map[mapIndex].area[areaIndex], true);
				RaldanoHelper.setActive(_map[mapIndex].area[areaIndex].transform.Find("iconClear").gameObject, false);
				RaldanoHelper.setActive(_map[mapIndex].area[areaIndex].transform.Find("iconNEW").gameObject, true);
				break;
			case GameConstants.CLEARED:
				RaldanoNGUIUtility.setActive(_map[mapIndex].area[areaIndex], true);
				RaldanoHelper.setActive(_map[mapIndex].area[areaIndex].transform.Find("iconClear").gameObject, false);
				RaldanoHelper.setActive(_map[mapIndex].area[areaIndex].transform.Find("iconNEW").gameObject, false);
				break;
			case GameConstants.PERFECTED:
				RaldanoNGUIUtility.setActive(_map[mapIndex].area[areaIndex], true);
				RaldanoHelper.setActive(_map[mapIndex].area[areaIndex].transform.Find("iconClear").gameObject, true);
				RaldanoHelper.setActive(_map[mapIndex].area[areaIndex].transform.Find("iconNEW").gameObject, false);
				break;
		}
	}

	/// <summary>
	/// Refreshes the root and the current map from the saved game mode without changing it.
	/// </summary>
	public void setGameMode()
	{
		_root.setMode(Share.get().save.gameMode);
		_map[_mapId].AreaEasyActive(Share.get().save.gameMode);
	}

	void imageButton(GameObject obj)
	{
		if( !_focus )
			return;
		// Toggles between Normal and Easy; any value other than Normal becomes Normal. The new
		// mode is saved to file before the display is refreshed.
		Share.get().save.gameMode = (Share.get().save.gameMode==GameConstants.Normal) ? GameConstants.Easy : GameConstants.Normal;

		Share.get().file.save();
		_root.setMode(Share.get().save.gameMode);
		_map[_mapId].AreaEasyActive(Share.get().save.gameMode);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
	}

	/// <summary>
	/// The left button shows the previous map, so it slides maps to the right.
	/// </summary>
	void leftButton(GameObject obj)
	{
		if( !_focus )
			return;
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);		
		moveRight();
	}

	void rightButton(GameObject obj)
	{
		if( !_focus )
			return;
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);		
		moveLeft();
	}

	/// <summary>
	/// Each choice leads to another tab: 3 for the box, or 2 and then monster page 3 to sell or
	/// page 1 to fuse. Any button then turns footer input back on and closes the dialog.
	/// </summary>
	void dialogOverButton(GameObject obj)
	{
		if( _dialogOver.isBox(obj) ){
			Utility.tab().changeTab(3);
		}else if( _dialogOver.isSell(obj) ){
			Utility.tab().changeTab(2);
			Utility.monster().pageMgr().moveLeft(3);
		}else if( _dialogOver.isGousei(obj) ){
			Utility.tab().changeTab(2);
			Utility.monster().pageMgr().moveLeft(1);
		}
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
		_dialogOver.close();
		
	}
	
	/// <summary>
	/// The current map slides to -1000 while the next enters from +1000 over 0.3s. Only the
	/// outgoing tween has a callback, and that callback clears _moving and makes the next map current.
	/// </summary>
	void moveLeft()
	{
		// A second request during a slide is dropped; _moving is cleared only by the tween
		// callback.
		if( _moving ){
			return;
		}
		
		_moving = true;
		int mapNo = getMapId(_mapId+1);
		// Kept for tweenMovedLeft, which makes this map current when the slide ends.
		_nextMapId = mapNo;
		RaldanoHelper.setActive(_map[mapNo].gameObject, true);
		_map[mapNo].AreaEasyActive(Share.get().save.gameMode);
		
		// クイックPVPボタン状態更新
		CheckQuickButton(mapNo);
		
		Utility.startTweenPosition(_map[_mapId].gameObject, 	new Vector3(0,0,0), new Vector3(-1000,0,0), gameObject, "tweenMovedLeft", UITweener.Method.EaseIn, 0.3f, true);
		// The incoming tween has no callback, so both tweens must share the same 0.3s duration for
		// the state change to fit the picture.
		Utility.startTweenPosition(_map[mapNo].gameObject, 		new Vector3(1000,0,0), new Vector3(0,0,0),	gameObject, "", 			UITweener.Method.EaseIn, 0.3f, true);
	}

	void moveRight()
	{
		if( _moving ){
			return;
		}
		_moving = true;
		// Example with _maxCapMap 3 and _mapId 0: the previous map is 2.
		int mapNo = getMapId(_mapId-1);
		print(mapNo+"  "+_mapId);
		RaldanoHelper.setActive(_map[mapNo].gameObject, true);
		_map[mapNo].AreaEasyActive(Share.get().save.gameMode);
		
		// クイックPVPボタン状態更新
		CheckQuickButton(mapNo);
		
		Utility.startTweenPosition(_map[_mapId].gameObject, 	new Vector3(0, 0, 0), new Vector3(1000, 0, 0),	gameObject, "tweenMovedRight", 	UITweener.Method.EaseIn, 0.3f, true);
		Utility.startTweenPosition(_map[mapNo].gameObject, 		new Vector3(-1000, 0, 0), new Vector3(0, 0, 0),		gameObject, "", 				UITweener.Method.EaseIn, 0.3f, true);
	}

	/// <summary>
	/// Runs when the outgoing tween ends. It hides the old map, then makes the map that slid in
	/// (moveLeft's next one, or moveEventPage's) current.
	/// </summary>
	void tweenMovedLeft()
	{
		_moving = false;
		RaldanoHelper.setActive(_map[_mapId].gameObject, false);
		_mapId = _nextMapId;
	}

	/// <summary>
	/// Steps _mapId back with the same wraparound getMapId uses, so it lands on the map moveRight
	/// slid in.
	/// </summary>
	void tweenMovedRight()
	{
		_moving = false;
		RaldanoHelper.setActive(_map[_mapId].gameObject, false);
		_mapId--;
		if( _mapId < 0 )  _mapId = _maxCapMap-1;
	}
	
	/// ////////////////////////////////////////////////////           スワイプ関連
	void OnEnable() {
		// Handlers are added on enable and removed on disable, so a hidden page does not react to
		// gestures.
		FingerGestures.OnFingerSwipe += FingerGestures_OnFingerSwipe;
		FingerGestures.OnDragBegin += FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove += FingerGestures_OnDragMove;
		FingerGestures.OnDragEnd += FingerGestures_OnDragEnd;
	}

	void OnDisable()
	{
		FingerGestures.OnFingerSwipe -= FingerGestures_OnFingerSwipe;
		FingerGestures.OnDragBegin -= FingerGestures_OnDragBegin;
		FingerGestures.OnDragMove -= FingerGestures_OnDragMove;
		FingerGestures.OnDragEnd -= FingerGestures_OnDragEnd;
	}
	
	void FingerGestures_OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity) {
		if( !_focus ) return;
		// Swipes are ignored while description flag 1 is set.
		if( Share.get().save.description[1] ) return;
		
		// Only swipes starting between 17% and 85% of the screen height and faster than 300 count;
		// Unity's y runs from the bottom of the screen.
		float y = startPos.y / Screen.height;			// とりあえず簡単な領域分け（全画面でスワイプ出来るようにすると大変だから）
		if( 0.17f < y && y < 0.85f ){
			if( 300.0f < velocity ){
				switch( direction )	
				{
				// A left swipe shows the next map, matching the right button.
				case FingerGestures.SwipeDirection.Left:			// スワイプで右に
					moveLeft();
					break;
				case FingerGestures.SwipeDirection.Right:
					moveRight();
					break;
				}
			}
		}
	}
	
	void FingerGestures_OnDragBegin(Vector2 fingerPos, Vector2 startPos){} 
	void FingerGestures_OnDragMove(Vector2 fingerPos, Vector2 delta){}
	void FingerGestures_OnDragEnd(Vector2 fingerPos){}


	/// <summary>
	/// Values for _msg: the first three name the dialog pvpArea opened, and 100 and 101 mark
	/// waiting for the server and showing an error.
	/// </summary>
	private class Msg
	{
		public const int Pvp			= 0;
		public const int PvpTicket_ng1	= 1;
		public const int PvpTicket_ng2	= 2;
		public const int NetConnect		= 100;
		public const int NetError		= 101;
	}

	/// <summary>
	/// Chooses the dialog by what the user holds: a ticket gives the PVP confirmation, no ticket
	/// but crystals gives the exchange offer, and neither gives the shop prompt. Page and footer
	/// input stay off until pvpDialog turns them back on.
	/// </summary>
	void pvpArea()
	{
		if( 0 < Share.get().param.user.pvpTicket ){
			_msg = Msg.Pvp;
			_dialog.open(Share.get().dataTableManager.GetString("RACE_02000_pvp_caution1"), Share.get().dataTableManager.GetString("RACE_02000_pvp_caution2"), gameObject, "pvpDialog", BaseDialog.Pivot.Center);
		}else if( 0 < Share.get().param.user.crystal ){
			_msg = Msg.PvpTicket_ng1;
			_dialog.open(Share.get().dataTableManager.GetString("RACE_02000_pvp_ng_ticket"), Share.get().dataTableManager.GetString("RACE_02000_pvp_ng_ticket1"), gameObject, "pvpDialog", BaseDialog.Pivot.Left);
		}else{
			_msg = Msg.PvpTicket_ng2;
			_dialog.open(Share.get().dataTableManager.GetString("RACE_02000_pvp_ng_ticket"), Share.get().dataTableManager.GetString("RACE_02000_pvp_ng_ticket2"), gameObject, "pvpDialog", BaseDialog.Pivot.Center);
		}
		ColliderSet(false);
	}

	/// <summary>
	/// Every dialog opened on this page reports here, and _msg says which one it was.
	/// </summary>
	void pvpDialog(GameObject obj)
	{
		switch(_msg)
		{
			// OK switches to the connecting dialog and sends the PVP start request, which
			// pvpResponse receives; Cancel closes and turns input back on.
			case Msg.Pvp:{
				if( _dialog.isOK(obj) ){
					_msg = Msg.NetConnect;
					_dialog.open("", Share.get().dataTableManager.GetString("NET_connect"), gameObject, "pvpDialog", BaseDialog.Label.none, BaseDialog.Pivot.Center);
					// Runとして通信
					NetUtility.sendRacePvpStart(gameObject, "pvpResponse", 10001);		// カテゴリーは10001で送信
					ColliderSet(false);     // コライダーが残っていたので、消すように
				}else if( _dialog.isCancel(obj) ){
					_dialog.close();
					ColliderSet(true);
				}
			}break;
			// OK sends a ticket exchange whose reply goes to responsePvp; any other button closes
			// the dialog.
			case Msg.PvpTicket_ng1:{
				if( _dialog.isOK(obj) ){
					_msg = Msg.NetConnect;
					_dialog.open("", Share.get().dataTableManager.GetString("NET_connect"), gameObject, "pvpDialog", BaseDialog.Label.none, BaseDialog.Pivot.Center);
					// ポイント交換
					NetUtility.sendShopPvpTicket(gameObject, "responsePvp", 5);			// MasterID５に変更したので５を送信
					Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
				}else{
					_dialog.close();
					ColliderSet(true);
				}
			}break;
			// Any button closes and opens the shop.
			case Msg.PvpTicket_ng2:{
				_dialog.close();
				ColliderSet(true);
				Utility.tab().shopButton();
			}break;
			// Presses are ignored while a request is pending.
			case Msg.NetConnect:{
			}break;
			case Msg.NetError:{
				_dialog.close();
				ColliderSet(true);
			}break;
		}
	}

	/// <summary>
	/// Reply to the ticket exchange. On success it updates crystal and ticket counts and at once
	/// sends the PVP start request, so the user goes from exchange to match without another tap.
	/// </summary>
	void responsePvp()
	{
		RaldanoNetwork net = Share.get().network;
		bool isError = false;
		if( net.getStatus() == RaldanoNetwork.NETWORK_SUCCESS ){
			JSONObject response = new JSONObject(net.textUTF8());
			int status = NetUtility.getStatus(response);
			switch( status ){
				case NetUtility.STATUS_OK:{
					Share.get().param.user.crystal = NetUtility.getFieldInt(response, "crystal");
					Share.get().param.user.pvpTicket = NetUtility.getFieldInt(response, "pvticket");
					Utility.tab().headerParam();
					_msg = Msg.NetConnect;
					_dialog.open("", Share.get().dataTableManager.GetString("NET_connect"), gameObject, "pvpDialog", BaseDialog.Label.none, BaseDialog.Pivot.Center);
					NetUtility.sendRacePvpStart(gameObject, "pvpResponse", 10001);		// カテゴリーは10001(pvp)で送信
				}break;
				// These statuses go to the shared alert dialog and return at once, skipping the
				// error dialog below.
				case 2:
				case 3:
				case 22:
				case 25:
				case 99:
					Share.get().alertDialog(status);
					return;
				// Status 13 replaces the connecting dialog with a message the user can close
				// through the NetError branch of pvpDialog.
				case 13:
					_dialog.close();
					_msg = Msg.NetError;
					_dialog.open("", Share.get().dataTableManager.GetString("SHOP_04005_point_ng_point"), gameObject, "pvpDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
					break;
				default:
					isError = true;
					break;
			}
		}else{
			isError = true;
		}
		// Transport failures and unknown statuses end here with the generic network error dialog.
		if( isError ){
			_dialog.close();
			_msg = Msg.NetError;
			_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "pvpDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}
	
	// フリー対戦開始の受信 (MenuRace_rank_pvp.ResponsePvpRaceStartと同じ内容)
	void pvpResponse()
	{
		RaldanoNetwork net = Share.get().network;
		bool isError = false;
		if( net.getStatus() == RaldanoNetwork.NETWORK_SUCCESS ){
			JSONObject response = new JSONObject(net.textUTF8());
			int status = NetUtility.getStatus(response);
			switch( status ){
				case NetUtility.STATUS_OK:{
					// The enemy deck is cleared, then filled in list order. "null" entries are
					// skipped, and filling stops at the deck's length. Example: monsters [A, null,
					// B] fill card 0 with A and card 1 with B.
					MonsterCard[] card = Share.get().param.mainGame.enemyDeck;
					for( int i=0; i<card.Length; i++ ) card[i].clear();
					JSONObject j = response.GetField("monsters");
					if( j != null ){
						int k = 0;
						foreach( JSONObject n in j.list ){
							if( n.ToString() == "null" || k >= card.Length ) continue;
							Utility.setMonsterData(card[k], NetUtility.getFieldInt(n, "monster_id"), NetUtility.getFieldInt(n, "exp"));
							k++;
						}
					}
					// Enemy fields are only overwritten when the reply has an "enemy" object.
					if( (j = response.GetField("enemy")) != null ){
						PvpEnemy enemy = Share.get().param.mainGame.pvpEnemy;
						enemy.userId = NetUtility.getFieldInt(j, "battle_user_id");
						enemy.name = NetUtility.getFieldStrDec(j, "name");
						enemy.level = NetUtility.getFieldInt(j, "level");
						enemy.ranking = NetUtility.getFieldInt(j, "battle_user_rank");
						enemy.pvpPoint = NetUtility.getFieldInt(j, "battle_user_pvp_point");
						enemy.title = NetUtility.getFieldInt(j, "title");
						enemy.wins = NetUtility.getFieldInt(j, "wins");
						enemy.loses = NetUtility.getFieldInt(j, "loses");
					}
					Share.get().param.user.pvpTicket = NetUtility.getFieldInt(response, "pvp_ticket");
					Share.get().param.mainGame.dummyUserMatch = NetUtility.getFieldInt(response, "is_dummy") == 1;
					Share.get().param.mainGame.isPVP = true;
					Share.get().param.mainGame.clearMainGameParam();
					Utility.tab().headerParam();
					_dialog.close();
					// 対戦前ページへ
					Utility.race().pageMgr().moveLeft(MenuRace.Page.pvp);
					RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
				}break;
				case 2:
				case 3:
				case 22:
				case 25:
				case 99:
					Share.get().alertDialog(status);
					return;
				case 13:
					_dialog.close();
					_msg = Msg.NetError;
					_dialog.open("", Share.get().dataTableManager.GetString("RACE_02000_pvp_ng_ticket"), gameObject, "pvpDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
					break;
				default:
					isError = true;
					break;
			}
		}else{
			isError = true;
		}
		if( isError ){
			_dialog.close();
			_msg = Msg.NetError;
			_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "pvpDialog", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
	}

	/// <summary>
	/// Turns colliders on this page and the footer on or off together and keeps _focus matching.
	/// </summary>
	void ColliderSet(bool b)
	{
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, b);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), b);
		_focus = b;
	}
	
	/// <summary>
	/// True while either the general dialog or the over-limit dialog is active.
	/// </summary>
	public bool isActiveDialog()
	{
		if( _dialog.gameObject.activeSelf || _dialogOver.gameObject.activeSelf ){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Slides the target map in like moveLeft. Completion goes through tweenMovedLeft, which makes
	/// it current.
	/// </summary>
	public void moveEventPage(int selectID)
	{
		if( _moving ){
			return;
		}
		
		_moving = true;
		// The id is used as given, with no getMapId wraparound, so it must name a found map.
		int mapNo = selectID;
		_nextMapId = mapNo;
		RaldanoHelper.setActive(_map[mapNo].gameObject, true);
		_map[mapNo].AreaEasyActive(Share.get().save.gameMode);
		
		// クイックPVPボタン状態更新
		CheckQuickButton(mapNo);
		
		// Same tween pair as moveLeft; tweenMovedLeft then makes selectID the current map through
		// _nextMapId.
		Utility.startTweenPosition(_map[_mapId].gameObject, 	new Vector3(0,0,0), new Vector3(-1000,0,0), gameObject, "tweenMovedLeft", UITweener.Method.EaseIn, 0.3f, true);
		Utility.startTweenPosition(_map[mapNo].gameObject, 		new Vector3(1000,0,0), new Vector3(0,0,0),	gameObject, "", 			UITweener.Method.EaseIn, 0.3f, true);
	}
}
