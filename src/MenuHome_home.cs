/*
 * Runs the home menu page. Awake finds child widgets by name, shows the tutorial overlay or turns
 * input off, and prepares the login-bonus dialog. init() opens a "connecting" dialog and requests
 * the user's home data. responseUserHome then refills the shared Share.get().param lists and user
 * fields, builds the information scroll list, updates the "new" and "mission cleared" markers, and
 * turns input back on or opens the login bonus. Tapping an information cell opens a dialog; its OK
 * path either sends a confirmation or gift request (answered in InfoResponse) or moves to the
 * friend tab or mission page. Box colliders on this page and the footer are turned off while a
 * dialog is up and back on when it closes, and on Android the back key closes the top-most open
 * dialog or asks to quit.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnionAssets.FLE;

public class MenuHome_home : BasePage
{

	/// <summary>
	/// Codes kept in _msg so that dialogButton knows whether the shared dialog's button closes the
	/// connecting dialog or resends the home request.
	/// </summary>
	private class Msg {					// @referable ダイアログメッセージ
		public const int NetConnect	= 100;	// @delete @referable
		public const int NetError		= 101;	// @delete @referable
		}

	/// <summary>
	/// Same values as the literals infType takes in ButtonInfo and InfoDialog for friend (2) and
	/// mission (3).
	/// </summary>
	public	const		int		ATHER					= 1;							// @delete @referable other（カメラ引っ張り）
	public	const		int		FRIEND					= 2;							// @delete @referable フレンド
	public  const       int     MISSION					= 3;							// @delete @referable ミッション
	/// <summary>
	/// Kind of information dialog now open: 1 information entry, 2 friend summary, 3 mission
	/// summary; InfoDialog reads it when OK is pressed.
	/// </summary>
	private				int		infType;												// shot1
	/// <summary>
	/// Set by ButtonCreate when at least one mission has status 1; it adds one summary cell after
	/// the information entries, and ButtonInfo uses it to map a cell index to its kind.
	/// </summary>
	private				bool	missionInfo;											// shot1
	/// <summary>
	/// Set by ButtonCreate when at least one entry in RequestFriendsList has status 1; it adds one
	/// friend summary cell.
	/// </summary>
	private				bool	friendInfo;												// shot1
	/// <summary>
	/// Information entry picked in ButtonInfo; InfoDialog sends its infoId, and InfoResponse uses
	/// its itemType and infoId.
	/// </summary>
	private				Information	infData;											// shot1
	/// <summary>
	/// Its collider is enabled while the home request runs and disabled once responseUserHome has
	/// applied the data.
	/// </summary>
	private				FadeOut		fo;													// camera move
	private				int				_msg;											// @delete @referable
	/// <summary>
	/// Login bonus dialog cloned in Awake; opened by responseUserHome when newDailyReward is 1.
	/// </summary>
	private             DialogLogin     diaLogin;


	private				GameObject	infoObj;											// @delete @referable
	/// <summary>
	/// Cells of the information list, rebuilt by ButtonCreate and cleared through
	/// Utility.removeCell before each home request.
	/// </summary>
	private				BaseCell[]	_cell;												// @delete @referable
	private				Scroll		_scroll;											// @delete @referable
	private				Dialog		_dialog;											// @delete @referable
	/// <summary>
	/// True from the moment init sends the home request until responseUserHome succeeds; while set,
	/// init sends nothing, ButtonMove is ignored and the back key does nothing.
	/// </summary>
	private				bool		_initConnect;										// @delete @referable
	/// <summary>
	/// True while the native quit dialog is open, so repeated back presses do not stack quit
	/// dialogs.
	/// </summary>
	private bool checkGameQuitPop = false;

	[SerializeField] GameObject _missionCleared;	// @delete
	[SerializeField] GameObject _infoNew;	// @delete

	private bool checkTutorialDialog = false;
	/// <summary>
	/// Debounce for the back key: set when a press closes a dialog and cleared 0.5 s later by
	/// AndroidBackKeyInit, so one press closes only one layer.
	/// </summary>
	private bool androidBackKey = false;

	private void Awake()	// @rename initScene
	{
		UIGrid			grid		= null;
		UIScrollBar		scrollbar	= null;
		
		infData		= new Information();
		infData.clear();

		// GetComponentsInChildren includes this object itself and, with no argument, only active
		// children; widgets are picked by exact name, and the calls after the loop assume "info"
		// and "mission" were found.
		foreach(Transform tr in gameObject.GetComponentsInChildren<Transform>()) {
			switch(tr.name) {
			case "info":			// information
				_scroll			= tr.gameObject.GetComponent<Scroll>();
				_infoNew        = tr.FindChild("sprite_new").gameObject;
				break;
			case "grid":			// information
				grid			= tr.gameObject.GetComponent<UIGrid>();
				break;
			case "scr_info":		// information
				scrollbar		= tr.gameObject.GetComponent<UIScrollBar>();
				break;
			case "btn_info":		// information
				infoObj			= tr.gameObject;
				break;
			case "mission":			// mission
				_missionCleared	= tr.FindChild("sprite_cleared").gameObject;
				break;
			}
		}

		// The grid and scrollbar found above are wired to the scroll before ButtonCreate clones
		// any cell into it.
		_scroll.attachComponent(grid, scrollbar);
		_missionCleared.SetActive(false);
		_infoNew.SetActive(false); 

		// When tutorialFlg is not 100, only the footer is disabled and the tutorial menu prefab is
		// cloned under Anchor/Dialog; otherwise both page and footer stay disabled until the home
		// response or a dialog close turns them back on.
		if(Share.get().save.tutorialFlg != 100)
		{
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
			
			GameObject	objDialog0		= Resources.Load("prefab/TUTORIAL_MENU") as GameObject;
			GameObject	goBlackLid	= RaldanoUtility.clone(objDialog0, GameObject.Find("Anchor/Dialog").transform, true);
			DialogTutorial tutorialDialog = goBlackLid.GetComponent<DialogTutorial>();
		}
		else
		{
			setBoxCollider(false);
		}

		fo				= GameObject.Find("Dialog/FadeOut").GetComponent<FadeOut>();								// camera move

		// login bonus
		GameObject	objDiaLogin		= (GameObject)Resources.Load("prefab/Dialog_LB");
		// The login bonus dialog is cloned once here and reused by every later home response.
		GameObject	diaLoginObj		= RaldanoUtility.clone(objDiaLogin, GameObject.Find("Anchor/Dialog").transform, true);
		diaLogin				= diaLoginObj.GetComponent<DialogLogin>();

		_cell		= null;																									// @delete @referable セルの初期化用

		Vector3 AnchorPosition0 = Camera.allCameras[0].ScreenToWorldPoint(diaLogin.transform.position);
		Vector3 AnchorPosition1 = Camera.allCameras[1].ScreenToWorldPoint(diaLogin.transform.position);

		print(name);
	}




	/// <summary>
	/// Start runs after Awake, so the labels are set after child lookup has finished.
	/// </summary>
	private void Start() // @rename initFoot
	{
		InitText_MenuHome_home();
	}

	/// <summary>
	/// On Android, an Escape release is ignored when the debounce is set, the page manager is not
	/// on page 0, the home request is pending, or tutorialFlg is not 100. Otherwise the first open
	/// layer is closed in this order: shared dialog, info dialog, login bonus, bottom banner
	/// window, events window. With none open, the quit dialog opens.
	/// </summary>
	private void Update()	// @shot1
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp (KeyCode.Escape))
			{
				checkTutorialDialog = false;

				if(androidBackKey || Utility.home().pageMgr().getPage() != 0 || _initConnect || Share.get().save.tutorialFlg != 100){
				} else {
					// checkTutorialDialog was reset above, so it suppresses the quit prompt only
					// when the tutorial menu child exists and is active.
					if(GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU") != null)
					{
						checkTutorialDialog = GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU").gameObject.activeSelf;
					}
					if(_dialog != null && _dialog.gameObject.activeSelf){
						androidBackKey = true;
						Invoke("AndroidBackKeyInit", 0.5f);

						// Sends the cancel button's own UIButtonMessage function to its target,
						// with the button as argument, so the registered handler runs as if cancel
						// had been tapped.
						string method = _dialog.cancel().GetComponent<UIButtonMessage>().functionName;
						var target = _dialog.cancel().GetComponent<UIButtonMessage>().target;
						
						if ( target != null ) {
							target.SendMessage(method, _dialog.cancel());
						}
					} else if(Utility.dialogInfo() != null && Utility.dialogInfo().gameObject.activeSelf){
						androidBackKey = true;
						Invoke("AndroidBackKeyInit", 0.5f);
						EventCloseInfo();
					} else if(diaLogin != null && diaLogin.gameObject.activeSelf){
						androidBackKey = true;
						Invoke("AndroidBackKeyInit", 0.5f);
						EventCloseLoginBonus();
					} else if (transform.FindChild("BottomBanner").GetComponent<EventsHeld>().isDialogBannerActive()){
						androidBackKey = true;
						Invoke("AndroidBackKeyInit", 0.5f);
						transform.FindChild("BottomBanner").GetComponent<EventsHeld>().EventCloseWindow();
					} else if (transform.FindChild("EventsHeld").GetComponent<EventsHeld>().isDialogBannerActive()){
						androidBackKey = true;
						Invoke("AndroidBackKeyInit", 0.5f);
						transform.FindChild("EventsHeld").GetComponent<EventsHeld>().EventCloseWindow();
					} else{
						// checkGameQuitPop is cleared only in OnGameQuitDialogClose.
						if(checkGameQuitPop == false && checkTutorialDialog == false){ 
							AndroidDialog quitDialog = AndroidDialog.Create("GAME QUIT","GAME QUIT");
							quitDialog.addEventListener("complete", OnGameQuitDialogClose);
							checkGameQuitPop = true;
						}
					}
				}
			}
		}
	}

	private void AndroidBackKeyInit()
	{
		androidBackKey = false;
	}

	/// <summary>
	/// Labels get localized strings by key from dataTableManager; each FindChild path must match
	/// the prefab hierarchy.
	/// </summary>
	private void InitText_MenuHome_home(){
		(gameObject.transform.FindChild("info").FindChild("btn_m").FindChild("_title_info_label").GetComponent<UILabel>() as UILabel).text = Share.get().dataTableManager.GetString("HOME_title_information");	
		(gameObject.transform.FindChild("mission").FindChild("btn_m").FindChild("_title_mission_label").GetComponent<UILabel>() as UILabel).text = Share.get().dataTableManager.GetString("HOME_title_mission");	

		(gameObject.transform.FindChild("btn_help").FindChild("btn_help_label").GetComponent<UILabel>() as UILabel).text = Share.get().dataTableManager.GetString("HOME_btn_help");
		(gameObject.transform.FindChild("btn_option").FindChild("btn_option_label").GetComponent<UILabel>() as UILabel).text = Share.get().dataTableManager.GetString("HOME_btn_option");
	}

	/// <summary>
	/// The listener is removed first, so the handler runs once per dialog; YES quits the
	/// application and NO lets a later back press ask again.
	/// </summary>
	private void OnGameQuitDialogClose(CEvent e){
		(e.dispatcher as AndroidDialog).removeEventListener("complete", OnGameQuitDialogClose);
		AndroidDialogResult result = (AndroidDialogResult) (int) e.data;

		switch (result) {
		case AndroidDialogResult.YES:
			checkGameQuitPop = false;
			Application.Quit();	
			break;
		case AndroidDialogResult.NO:
			checkGameQuitPop = false;
			break;
		}
	}

	/// <summary>
	/// Sends the home request only when none is pending and tutorialFlg is 100. It disables input,
	/// sets _msg to NetConnect, opens a buttonless connecting dialog and removes the old cells
	/// before sending.
	/// </summary>
	public override void init()			// @referable
	{
		if( _initConnect == false){
			if(Share.get().save.tutorialFlg == 100)
			{
				setBoxCollider(false);

				_msg			= Msg.NetConnect;
				_dialog			= Utility.dialog();
				Utility.removeCell(ref _cell);
				_dialog.open("", Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton",BaseDialog.Label.none, BaseDialog.Pivot.Center);

				fo.collider.enabled	= true;													// camera move

				// The reply is delivered by method name to responseUserHome on this game object.
				NetUtility.sendUserHome(gameObject, "responseUserHome");

				_initConnect	= true;
			}
		}
	}

	public override void didInit()
	{
	}

	public override void exit()	// @referable
	{
	}

	/// <summary>
	/// Maps the tapped button's name to a page index: btn_m to 1, btn_option to 2, btn_help to 3,
	/// and any other name to 0. Only this page's colliders are turned off; the footer is left as
	/// is.
	/// </summary>
	private void ButtonMove(GameObject obj)
	{	
		if( _initConnect ) {
			return;
		}

		int p = 0;

		switch(obj.name){
		case "btn_m":
			p = 1;	
			break;
		case "btn_option":
			p = 2;	
			break;
		case "btn_help":
			p = 3;	
			break;
		}

		Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_004);
		Utility.home().pageMgr().moveLeft (p, 0);
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
	}

	private void EventOpenInfo()
	{
		setBoxCollider(false);
		// The info dialog calls EventCloseInfo on this object when it closes.
		Utility.dialogInfo().OpenDialog(gameObject,"EventCloseInfo");
	}

	private void EventCloseInfo()
	{
		// The "new" marker is refreshed before the dialog closes and input comes back.
		CheckInformationNew();
		Utility.dialogInfo().close();
		setBoxCollider(true);
	}


	/// <summary>
	/// Cell count is the number of information entries, plus 1 if any mission has status 1, plus 1
	/// if any friend request has status 1. Example: 3 entries, 2 cleared missions and no requests
	/// give cnt 4, where cells 0 to 2 are entries and cell 3 is the mission summary showing 2.
	/// </summary>
	private void ButtonCreate()
	{
		_scroll.init();
		Utility.removeCell(ref _cell);

		int cnt = Share.get().param.informationsList.Count;
		int missionCnt = 0;
		int friendCnt = 0;
		missionInfo = false;
		friendInfo = false;


		for (int i = 0;i < Share.get().param.missionsList.Count; i++) 
		{
			if(((MissionList)Share.get().param.missionsList[i]).status == 1)
			{
				missionCnt++;
			}
		}
		
		if(missionCnt > 0)
		{
			missionInfo = true;
			cnt++;
		}       

		for (int i = 0;i < Share.get().param.RequestFriendsList.Count; i++) 
		{
			if(((Friend)Share.get().param.RequestFriendsList[i]).status == 1)
			{
				friendCnt++;
			}
		}

		if(friendCnt > 0)
		{
			friendInfo = true;
			cnt++;
		}


		_cell		= new BaseCell[cnt];
		RaldanoNGUIUtility.setActive(infoObj, true);
		// infoObj is the cell template; it is active only while cloning and is deactivated again
		// at the end.
		_scroll.cloneCell(infoObj, _cell, new Vector3(0, 0, 0));
		for(int i = 0; i < _cell.Length; i++) {
			BaseCell cell	= _cell[i];
			cell.awake();
			// Cells are stacked 70 units apart going down, so cell 2 sits at y = -140.
			cell.gameObject.transform.localPosition		= new Vector3(0.0f, -70 * i, 0);

			string str = string.Empty;

			if(i < Share.get().param.informationsList.Count){
				Information info = Share.get().param.informationsList[i];
				str = info.message;
				// Messages over 23 characters are cut to their first 23 characters plus a
				// localized suffix.
				if(str.Length > 23)
				{
					str = str.Substring(0, 23) + Share.get().dataTableManager.GetString("HOME_08005_info_info2");
				}
			} else if(i < (Share.get().param.informationsList.Count + 1) && missionInfo){
				// With exactly one cleared mission, "missions" in the localized text becomes
				// "mission"; the friend line does the same for "requests". This only changes texts
				// that contain those English words.
				string sp = (missionCnt < 2) ? Share.get().dataTableManager.GetString("HOME_08000_info_mission2").Replace("missions", "mission") : Share.get().dataTableManager.GetString("HOME_08000_info_mission2");
				str = Share.get().dataTableManager.GetString("HOME_08000_info_mission1") + missionCnt + sp;
			} else if(i < (Share.get().param.informationsList.Count + 2) || friendInfo){
				string sp = (friendCnt < 2) ? Share.get().dataTableManager.GetString("HOME_08000_info_friend2").Replace("requests", "request") : Share.get().dataTableManager.GetString("HOME_08000_info_friend2");
				str = Share.get().dataTableManager.GetString("HOME_08000_info_friend1") + friendCnt + sp;
			} else {
				break;
			}

			foreach(Transform tr in cell.gameObject.GetComponentsInChildren<Transform>()) {
				switch(tr.name) {
				case "text":
					tr.gameObject.GetComponent<UILabel>().text = str;
					break;
				}
			}
		}
		
		// Every transform under the scroll gets ButtonInfo as its tap message, so a tap on any
		// cell reaches ButtonInfo with the tapped object.
		foreach(Transform tr in _scroll.gameObject.GetComponentsInChildren<Transform>()) 
			RaldanoNGUIUtility.setButtonMessage(tr.gameObject, gameObject, "ButtonInfo");

		RaldanoNGUIUtility.setActive(infoObj, false);
	}

	
	/// <summary>
	/// The cell's name is parsed as its index. An index below the entry count opens that entry
	/// (infType 1). The index equal to the count with missionInfo set opens the mission summary
	/// (3); otherwise friendInfo opens the friend summary (2). Summary dialogs reuse the cell's
	/// label text plus one localized line.
	/// </summary>
	private void ButtonInfo(GameObject obj)
	{
		if(RaldanoUtility.stringToInt(obj.name) < Share.get().param.informationsList.Count)
		{
			string title = Share.get().dataTableManager.GetString("HOME_08005_info_info1");
			infData = Share.get().param.informationsList[RaldanoUtility.stringToInt(obj.name)];
			_dialog.open(title, infData.message, gameObject, "InfoDialog", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
			infType = 1;
		}else if(RaldanoUtility.stringToInt(obj.name) < (Share.get().param.informationsList.Count + 1) && missionInfo){
			string title = Share.get().dataTableManager.GetString("HOME_08005_info_mission1");
			string message = obj.GetComponentInChildren<UILabel>().text + "\n" + Share.get().dataTableManager.GetString("HOME_08005_info_mission2");
			_dialog.open(title, message, gameObject, "InfoDialog", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
			infType = 3;
		} else if(friendInfo){
			string title = Share.get().dataTableManager.GetString("HOME_08005_info_friend1");
			string message = obj.GetComponentInChildren<UILabel>().text + "\n" + Share.get().dataTableManager.GetString("HOME_08005_info_friend2");
			_dialog.open(title, message, gameObject, "InfoDialog", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
			infType = 2;
		}

		// Page and footer input stay off until InfoDialog's cancel path or InfoResponse turns them
		// back on.
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), false);
	}

	/// <summary>
	/// On OK, type 1 sends a confirmation request when itemType is 0 and a gift request otherwise;
	/// both are answered in InfoResponse, and the dialog stays open until then. Type 2 switches to
	/// tab 5 and type 3 moves to page 1; neither turns input back on here. Cancel closes the dialog
	/// and turns input back on.
	/// </summary>
	private void InfoDialog(GameObject obj)
	{
		if (_dialog.isOK(obj)) {
			switch(infType)
			{
			case 1:	// information
				if(infData.itemType == 0)
				{
					NetUtility.sendInfoConfirmation(gameObject, "InfoResponse", infData.infoId);
				}
				else
				{
					NetUtility.sendGetGift(gameObject, "InfoResponse", infData.infoId);
				}
				break;
			case 2: // friend
				Utility.tab().changeTab(5);
				_dialog.close("");
				break;
			case 3: // mission
				Utility.home().pageMgr().moveLeft (1, 0);
				_dialog.close("");
				break;
			}
		} else if(_dialog.isCancel(obj)){
			_dialog.close("");
			RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
			RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
		}
	}

	/// <summary>
	/// getStatus() == 1 means a reply arrived. Status 0 applies any gift, removes the entry and
	/// closes the dialog. flag marks a gift reply with no usable payload: no or empty "gifts", or
	/// type 6 without a "gift" field. In that case an error dialog is shown after the switch.
	/// </summary>
	private void InfoResponse()
	{
		RaldanoNetwork nw	= Share.get().network;
		bool flag = false;

		if( nw.getStatus() == 1 ) {																																// レスポンス確認
			JSONObject			js	= new JSONObject(nw.textUTF8());																								// レスポンスをJSONObjectに代入
			int				status	= NetUtility.getStatus(js);

			switch( status ) {																																		// ステータス確認
			case 0:

				if(infData.itemType != 0)
				{
					JSONObject j1;
					if((j1 = js.GetField("gifts")) != null && j1.Count != 0){
						// Only the first gift's type is read. Type 6 adds every element's "gift"
						// as a monster. Types 1 to 5 add the first element's amount to gold,
						// friendPoint, crystal, pvpPoint or pvpTicket; for example
						// {"type":1,"gift":500} adds 500 gold.
						int type = NetUtility.getFieldInt(j1[0], "type");
						if(type == 6)
						{
							if(j1[0].GetField("gift") != null){
								foreach(JSONObject m in j1.list){
									Utility.addMonster(m.GetField("gift"));
								}
							}else{
								flag = true;
							}
						}
						else
						{
							int gift = NetUtility.getFieldInt(j1[0], "gift");
							switch(type)
							{
							case 1:
								Share.get().param.user.gold += gift;
								break;
							case 2:
								Share.get().param.user.friendPoint += gift;
								break;
							case 3:
								Share.get().param.user.crystal += gift;
								break;
							case 4:
								Share.get().param.user.pvpPoint += gift;
								break;
							case 5:
								Share.get().param.user.pvpTicket += gift;
								break;
							default:
								flag = false;
								break;
							}
						}
					}else{
						flag = true;
					}
				}

				// This removes the claimed or confirmed entry by infoId so it is not offered
				// again.
				for (int i = 0; i < Share.get().param.informationsList.Count; i++) 
				{
					if(infData.infoId == Share.get().param.informationsList[i].infoId)
					{
						Share.get().param.informationsList.RemoveAt(i);
					}
				}

				// For status 0 the dialog is closed here and again after the switch, where a set
				// flag reopens it as an error.
				_dialog.close("");
				RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
				break;
			// Status 23 shows the generic network error and returns with input still off; that
			// dialog's button goes to dialogButton.
			case 23:																																				// 所持可能最大数超過
				_dialog.close("");
				_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_011);
				return;
			// These statuses are passed to Share.alertDialog, and this method returns without
			// closing the dialog or turning input back on.
			case 2:
			case 3:
			case 22:
			case 25:
			case 99:
				Share.get().alertDialog(status);																														// アラートを表示
				return;
			}
			
			// Statuses not matched in the switch also reach here with flag false, so the dialog
			// closes and input comes back.
			if(flag){
				_dialog.close("");
				_dialog.open(  Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_011);
			}else{
				_dialog.close("");

				RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
			}
			
		} else {																																				// レスポンスがなければ中断
			_dialog.close("");
			_dialog.open( Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_011);
		}
		
	}

	/// <summary>
	/// Acts on the last value of _msg, which init and the error path of responseUserHome set.
	/// NetConnect closes the dialog and turns input back on. NetError resends the home request with
	/// the same callback, so the user can retry until it succeeds.
	/// </summary>
	void dialogButton(GameObject obj)
	{
		bool flag = false;

		switch( _msg ) {
		case Msg.NetConnect:	flag = true;				break;
				
		case Msg.NetError:
			_dialog.close("");
			NetUtility.sendUserHome(gameObject, "responseUserHome");
			break;
		}

		if(flag){
			_dialog.close("");
			setBoxCollider(true);
		}
	}

	// ホーム情報のレスポンス
	private void responseUserHome()
	{
		RaldanoNetwork nw = Share.get().network;
		JSONObject js = (nw.getStatus() == 1) ? new JSONObject(nw.textUTF8()) : null;
		// With no reply, js is null and status becomes -1, which takes the default retry path.
		int status = (js == null) ? -1 : NetUtility.getStatus(js);
		switch( status ) {
		case 0:
			break;
		case 2:
		case 3:
		case 22:
		case 25:
		case 99:
			_dialog.close("");
			Share.get().alertDialog(status);
			return;
		default:
			// 通信エラー: OKで再送
			_msg = Msg.NetError;
			_dialog.close("");
			_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se (SoundControl_menu.SOUND_LIST_SE.NO_011);
			return;
		}

		// From here the home reply has status 0; its user fields overwrite the shared user record.
		Param param = Share.get().param;
		Param.SvUser user = param.user;
		user.name				= NetUtility.getFieldStrDec(js, "name");
		user.rank				= NetUtility.getFieldInt(js, "level");
		user.exp				= NetUtility.getFieldInt(js, "exp");
		user.gold				= NetUtility.getFieldInt(js, "gold");
		user.crystal			= NetUtility.getFieldInt(js, "crystal");
		user.friendPoint		= NetUtility.getFieldInt(js, "point");
		user.pvpPoint			= NetUtility.getFieldInt(js, "pvp_point");
		user.pvpTicket			= NetUtility.getFieldInt(js, "pvp_ticket");
		user.feverKey			= NetUtility.getFieldInt(js, "fever");
		user.box				= NetUtility.getFieldInt(js, "box");
		user.upgradeStone1		= NetUtility.getFieldInt(js, "enchant_01");
		user.upgradeStone2		= NetUtility.getFieldInt(js, "enchant_02");
		user.upgradeStone3		= NetUtility.getFieldInt(js, "enchant_03");
		user.evolutionStone1	= NetUtility.getFieldInt(js, "evolution_01");
		user.evolutionStone2	= NetUtility.getFieldInt(js, "evolution_02");
		user.evolutionStone3	= NetUtility.getFieldInt(js, "evolution_03");
		user.racePoint			= NetUtility.getFieldInt(js, "rp");
		// racePointNow starts equal to the racePoint the server returned.
		user.racePointNow		= user.racePoint;
		user.update_d			= NetUtility.GetFieldLong(js, "update_d");
		user.racePointMax		= Utility.getUserTableRacePointMax(user.rank);
		// getUserTableNextExp is read as a cumulative threshold per rank, and pre is the previous
		// rank's threshold (0 at rank 1). Example: rank 3, a threshold of 300 for rank 2 and 700
		// for rank 3, and exp 450 give nextNeedExp 400 and nowExp 150.
		int pre					= (user.rank != 1) ? Utility.getUserTableNextExp(user.rank - 1) : 0;
		user.nextNeedExp		= Utility.getUserTableNextExp(user.rank) - pre;
		user.nowExp				= user.exp - pre;
		user.newDailyReward		= NetUtility.getFieldInt(js, "new_daily_reward");
		user.dailyRewardId		= NetUtility.getFieldInt(js, "daily_reward_id");
		user.dailyRewardType	= NetUtility.getFieldInt(js, "daily_reward_type");

		JSONObject list;
		// The reply must contain "monsters", "missions", "friends" and "informations", since they
		// are used without a null check; "guerrilla", "events" and "banners" are optional.
		param.monstersList.Clear();
		foreach(JSONObject m in js.GetField("monsters").list)	Utility.addMonster(m);
		MissionDataListCreate(js.GetField("missions"));
		// MissionCliate is called only after missionsList has been rebuilt from this reply.
		Utility.home().MissionCliate();
		FriendDataListCreate(js.GetField("friends"));
		param.informationsList.Clear();
		foreach(JSONObject m in js.GetField("informations").list)	Utility.addInformation(m);
		param.guerrillaList.Clear();
		if((list = js.GetField("guerrilla")) != null){
			foreach(JSONObject m in list.list)	Utility.addGuerrilla(m);
		}
		Utility.addRaceClear(js.GetField("races"));

		// イベントバナー（上: events, 下: banners）
		string[] banner = { "EventsHeld", "events", "BottomBanner", "banners" };
		// The array holds pairs of a child name and a JSON key, hence the step of 2: EventsHeld
		// takes "events" and BottomBanner takes "banners". A missing key gives that child an empty
		// list.
		for(int i = 0; i < banner.Length; i += 2){
			System.Collections.Generic.List<EventData> events = new System.Collections.Generic.List<EventData>();
			if((list = js.GetField(banner[i + 1])) != null){
				foreach(JSONObject m in list.list)	events.Add(Utility.ExchangeJsonToEventData(m));
			}
			transform.FindChild(banner[i]).GetComponent<EventsHeld>().SetEventData(events);
		}

		// ButtonCreate and CheckInformationNew count from the mission and friend request lists
		// rebuilt above, so they must run after them.
		ButtonCreate();
		CheckInformationNew();
		CheckSpeedHack();
		Utility.tab().headerParam();

		_dialog.close("");
		fo.collider.enabled	= false;
		_initConnect		= false;
		// When a daily reward is new, input stays off behind the login dialog until
		// EventCloseLoginBonus turns it back on.
		if(user.newDailyReward == 1){
			diaLogin.open(gameObject, "EventCloseLoginBonus");
		} else {
			setBoxCollider(true);
		}
	}

	/// <summary>
	/// Builds missionsList with one entry per row of missionTable, using the row index as mission
	/// id. A server entry with the same id gives that row its status, and rows with no match get
	/// status 0. Elements printed as "null" are skipped.
	/// </summary>
	void MissionDataListCreate(JSONObject jo){

		ArrayList mLists = new ArrayList();


		foreach(var m in jo.list){
			if(m.ToString() != "null"){
				MissionList ml = new MissionList();
				ml.misstionID = NetUtility.getFieldInt(m, "mission_id");
				ml.status = NetUtility.getFieldInt(m, "status");

				mLists.Add(ml);
			}
		}

		_missionCleared.SetActive(false);

		Share.get().param.missionsList.Clear ();
		for (int i = 0; i < Share.get().dataTableManager.missionTable.Length; i++) {
			MissionList ml2 = new MissionList();
			ml2.misstionID = i; 
			ml2.status = 0;

			for(int j = 0; j < mLists.Count; j++){
				if(((MissionList)mLists[j]).misstionID == i){
					ml2.status = ((MissionList)mLists[j]).status;
					// A matched entry is removed so that later ids search a shorter list.
					mLists.RemoveAt(j);
				}
			}
			Share.get().param.missionsList.Add(ml2);

			// _missionCleared is switched on the first time any mission has status 1 and stays on
			// after that.
			if(_missionCleared.activeSelf || ml2.status != 1)
			{
			} else {
				_missionCleared.SetActive(true);
			}
		}
	}


	/// <summary>
	/// Entries with status 2 go to friendsList and entries with status 1 go to RequestFriendsList;
	/// other statuses and "null" elements are dropped.
	/// </summary>
	void FriendDataListCreate(JSONObject jo){
		Share.get().param.friendsList.Clear ();
		Share.get().param.RequestFriendsList.Clear ();

		foreach(JSONObject m in jo.list){
			if(m.ToString() != "null"){
				int status = NetUtility.getFieldInt(m, "status");
				if(status == 2){
					Utility.addFriend(Share.get().param.friendsList, m, 2);
				} else if(status == 1) {
					Utility.addFriend(Share.get().param.RequestFriendsList, m, 1);
				} else {
					continue;
				}
			}
		}
	}

    private void setBoxCollider(bool flag)
    {
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, flag);
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
    }

	/// <summary>
	/// _infoNew shows whenever there is any information entry, any mission with status 1 or any
	/// friend request with status 1, matching the cells ButtonCreate adds.
	/// </summary>
	private void CheckInformationNew()
	{
		int missionCnt = 0;
		int friendCnt = 0;
		bool flag = false;

		for (int i = 0;i < Share.get().param.missionsList.Count; i++) 
		{
			if(((MissionList)Share.get().param.missionsList[i]).status == 1)
			{
				missionCnt++;
			}
		}

		// Pending requests are counted from RequestFriendsList, as in ButtonCreate.
		for (int i = 0;i < Share.get().param.RequestFriendsList.Count; i++) 
		{
			if(((Friend)Share.get().param.RequestFriendsList[i]).status == 1)
			{
				friendCnt++;
			}
		}

		if(Share.get().param.informationsList.Count > 0 || missionCnt > 0 || friendCnt > 0)
		{
			flag = true;
		}

		_infoNew.SetActive(flag);
	}

	/// <summary>
	/// Debug button, drawn only when isDebugSwitch is on. Each press raises tutorialFlg and wraps
	/// any value above 1 back to 0, so it alternates 0 and 1. It then sets every description flag
	/// to true and saves the file.
	/// </summary>
	void OnGUI() {	// @delete
		if( (RaldanoNoUtility.isDebugSwitch) && (GUI.Button (new Rect( 0, 200, 200, 100), "TUTORIAL "+Share.get().save.tutorialFlg)) ) {
			Share.get().save.tutorialFlg++;
			if(Share.get().save.tutorialFlg > 1){
				Share.get().save.tutorialFlg = 0;
			}
			
			for(int i = 0; i < Share.get().save.description.Length; i++) {
				Share.get().save.description[i] = true;
			}
			
			Share.get().file.save();
		}
	}

    /// <summary>
    /// Used both as the login dialog's close callback and by the back key.
    /// </summary>
    private void EventCloseLoginBonus()
    {
        diaLogin.close();
        setBoxCollider(true);
    }

	/// <summary>
	/// The shared dialog is handed to antiCheatManager only when a speed hack is detected and its
	/// warning flag is not already set.
	/// </summary>
	public void CheckSpeedHack ()
	{
		if (Share.get().antiCheatManager.isSpeedHackDetect && !Share.get().antiCheatManager.isSpeedHackWarning) {
			Share.get().antiCheatManager.SetWarningDialog (_dialog);
		}
	}
}
