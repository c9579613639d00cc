/*
 * Runs the gacha menu page. On init it asks the server for the current gacha events and fills the
 * top banner. Each of the three buttons then checks the player's balance, builds a confirmation
 * text and opens a dialog whose answer sends the draw request. The shared _msg field records which
 * dialog is open, so the single dialogButton callback knows how to read the pressed button, and
 * _gachPlayCnt carries the draw count from the button to the request. A successful draw updates
 * monsters or stones and balances, plays the gacha scenes, and after a fade removes them. Touch
 * colliders are off while a dialog or request is pending and come back on when it ends.
 */
using UnityEngine;


public class MenuGacha_top : BasePage
{
    /// <summary>
    /// Scene objects created by GachaLoad and destroyed together by DeleteGathaObj.
    /// </summary>
    private GameObject gachaObj;
    private GameObject gachaOpenObj;

    // 必要となるポイント数
    private const int NECESSARY_FRIEND_POINT = 200;			// 友人ポイントから必要なポイント
    private const int NECESSARY_CRYSTAL_POINT = 5;				// 課金クリスタルが必要なクリスタル
    private const int NECESSARY_VSL_POINT = 200;					// VSLポイント

    // NGUI
    private Dialog			_dialog;
    private DialogGacha		_dialogGacha;
    private DialogOver		_dialogOver;
    
    private UIButtonMessage _friendBtn;
    private UIButtonMessage _rareBtn;
    private UIButtonMessage _eventBtn;
    /// <summary>
    /// Dialog states kept in _msg; the value set just before a dialog opens decides what
    /// dialogButton does with the press. _ng is a shortfall notice, _ok a single-draw OK/cancel
    /// dialog, and _ex the three-button multi-draw dialog.
    /// </summary>
    private class Msg {
        public const int FriendGacha_ng 	= 0;
        public const int FriendGacha_ok 	= 1;
        public const int FriendGacha_ex 	= 2;
        public const int RareGacha_ng 		= 3;
        public const int RareGacha_ok 		= 4;
        public const int RareGacha_ex 		= 5;
        public const int VsGacha_ng			= 6;
        public const int VsGacha_ok			= 7;
        public const int VsGacha_ex			= 8;
        public const int NetConnect			= 100;
        public const int NetError			= 101;
    }
    /// <summary>
    /// Starts at 0, which equals FriendGacha_ng, until a dialog sets it.
    /// </summary>
    private int _msg = 0;
	/// <summary>
	/// Draw count for the next request: the balance divided by the cost and capped at 10, or 1 when
	/// the single-draw button is pressed.
	/// </summary>
	private int _gachPlayCnt;
	
	/// <summary>
	/// Fade overlay; its collider is on while the event request is pending, and its fade leads to
	/// the teardown after a draw.
	/// </summary>
	private FadeOut fo;
	/// <summary>
	/// Set once the event request is sent, so repeated init calls do not send it again; a failed
	/// response resets it.
	/// </summary>
	private bool _initConnect = false;
	
	private bool checkTutorialDialog = false;
	/// <summary>
	/// Set for 0.5 seconds after a back key press acts on a dialog, so that a second press within
	/// that time is ignored.
	/// </summary>
	private bool androidBackKey = false;
	
	void AndroidBackKeyInit()
	{
		androidBackKey = false;	
	}
	
    /// <summary>
    /// Android back key: with a dialog open it acts as that dialog's cancel or center button;
    /// otherwise, if no over-limit dialog, banner dialog or tutorial dialog is showing, it goes to
    /// the home tab. Nothing happens unless the tutorial flag equals 100.
    /// </summary>
    void Update() {
		if(Application.platform == RuntimePlatform.Android)
		{
	        if (Input.GetKeyDown(KeyCode.Escape))
			{
				//チュートリアルダイアログ表示中はreturn
				if(this.androidBackKey || Share.Instance.save.tutorialFlg != 100)
				{
					return;	
				}
				
				this.checkTutorialDialog = false;
				
				// The tutorial child may be absent, so the lookup is checked before its active
				// state is read.
				if(GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU")!= null){
					this.checkTutorialDialog = GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU").gameObject.activeSelf;
				}
				
	            if (_dialog.gameObject.activeSelf) {
					
					androidBackKey = true;
					Invoke("AndroidBackKeyInit", 0.5f);
		            // Hands the dialog's cancel button to dialogButton as if it had been tapped.
		            dialogButton(_dialog.cancel());
					
	            } else if(_dialogGacha.gameObject.activeSelf){
					
					androidBackKey = true;
					Invoke("AndroidBackKeyInit", 0.5f);
		            // The center button is the close choice in the _ex cases of dialogButton.
		            dialogButton(_dialogGacha.GetCenter());
					
				} else if(!_dialogOver.gameObject.activeSelf && !base.gameObject.transform.FindChild("TopBanner").GetComponent<EventsHeld>().isDialogBannerActive() && !this.checkTutorialDialog){
	            	Utility.tab().homeButton();
				}
			}
		}
    }

    /// <summary>
    /// Caches the shared dialogs and the fade object, which SendGachaEvent and the callbacks below
    /// use, then requests the events.
    /// </summary>
    public override void init() {
		_dialog			= Utility.dialog();
		_dialogGacha	= Utility.dialogGacha();
		_dialogOver		= Utility.dialogOver();
		fo = GameObject.Find("FadeOut").GetComponent<FadeOut>();
		SendGachaEvent();
    }
	/// <summary>
	/// Opens a connecting dialog with no buttons and sends the event request with
	/// responseGachaEvent as its callback. Input stays off until the response arrives.
	/// </summary>
	void SendGachaEvent(){
		if(!_initConnect){
		    _msg = Msg.NetConnect;
		    _dialog.open("", Share.Instance.dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
			fo.collider.enabled = true;
		    NetUtility.sendGachaEvent(gameObject, "responseGachaEvent");	
	 	    setBoxCollider( false );
			_initConnect = true;
		}
	}

    public override void didInit() {
    }

    public override void exit() {
    }

    /// <summary>
    /// Finds the three buttons by child name and routes their taps to btn; setBoxCollider later
    /// dereferences all three, so each child must exist.
    /// </summary>
    void Awake() {
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>()) {
            switch ( child.name ) 
			{
			case "btn_friend":
				_friendBtn = child.gameObject.GetComponent<UIButtonMessage>();
		        break;
			case "btn_rare":
				_rareBtn = child.gameObject.GetComponent<UIButtonMessage>();
		        break;
			case "btn_event":
				_eventBtn =  child.gameObject.GetComponent<UIButtonMessage>();
		        break;
            }
        }
		RaldanoNGUIUtility.setButtonMessage(_friendBtn, gameObject, "btn");
		RaldanoNGUIUtility.setButtonMessage(_rareBtn, gameObject, "btn");
		RaldanoNGUIUtility.setButtonMessage(_eventBtn, gameObject, "btn");
    }
    /// <summary>
    /// Single callback for _dialog and _dialogGacha; what obj means depends on _msg. Draw requests
    /// pass type 1 (friend), 2 (rare) or 3 (event) together with _gachPlayCnt.
    /// </summary>
    private void dialogButton(GameObject obj) {
        switch (_msg) {
		    case Msg.FriendGacha_ng:
				_dialog.close("");
				_dialogGacha.close("");
				setBoxCollider( true );
				break;
			case Msg.FriendGacha_ok:
				if (_dialog.isOK(obj) || _dialogGacha.isOK(obj)) {
					NetUtility.sendShopGacha(gameObject, "GachaResponse", 1, _gachPlayCnt);
	                // Disabling the pressed button keeps it from sending a second request; input
	                // as a whole stays off until DeleteGathaObj runs or the error dialog is
	                // closed.
	                obj.GetComponent<BoxCollider>().enabled = false;
		        } else if (_dialog.isCancel(obj)) {
					_dialog.close("");
					_dialogGacha.close("");
					setBoxCollider( true );
		        }
				break;
			case Msg.FriendGacha_ex:
				// Left is the multi-draw button labelled with _gachPlayCnt, center closes, and
				// right is a single draw. Right is tested by its own if, apart from the
				// left/center chain.
				if (_dialogGacha.isLeft(obj)) {
	                NetUtility.sendShopGacha(gameObject, "GachaResponse", 1, _gachPlayCnt);
	                obj.GetComponent<BoxCollider>().enabled = false;
		        } else if (_dialogGacha.isCenter(obj)) {
					_dialogGacha.close("");
					setBoxCollider( true );
		        }
				if (_dialogGacha.isRight(obj)) {
					// Overwrites the count so the right button sends one draw. This matches its
					// DIA_btn_text15 key, which is also what the formula in btn gives for a count
					// of 1.
					_gachPlayCnt = 1;
	                NetUtility.sendShopGacha(gameObject, "GachaResponse", 1, _gachPlayCnt);
	                obj.GetComponent<BoxCollider>().enabled = false;
		        }
				break;
		    case Msg.RareGacha_ng:
				_dialog.close("");
				_dialogGacha.close("");
				setBoxCollider( true );
				
				// Besides closing, a rare shortfall switches to tab 3 and turns colliders back on
				// in this page and the footer.
				GameObject.Find("MENU_TAB").GetComponent<MenuTab>().changeTab(3);
				RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
				RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
				break;
			case Msg.RareGacha_ok:
				if (_dialog.isOK(obj) || _dialogGacha.isOK(obj)) {
					NetUtility.sendShopGacha(gameObject, "GachaResponse", 2, _gachPlayCnt);
	                obj.GetComponent<BoxCollider>().enabled = false;
		        } else if (_dialog.isCancel(obj)) {
					_dialog.close("");
					_dialogGacha.close("");
					setBoxCollider( true );
		        }
				break;
			case Msg.RareGacha_ex:
				if (_dialogGacha.isLeft(obj)) {
	                NetUtility.sendShopGacha(gameObject, "GachaResponse", 2, _gachPlayCnt);
	                obj.GetComponent<BoxCollider>().enabled = false;
		        } else if (_dialogGacha.isCenter(obj)) {
					_dialogGacha.close("");
					setBoxCollider( true );
		        }
				if (_dialogGacha.isRight(obj)) {
					_gachPlayCnt = 1;
	                NetUtility.sendShopGacha(gameObject, "GachaResponse", 2, _gachPlayCnt);
	                obj.GetComponent<BoxCollider>().enabled = false;
		        }
				break;
			case Msg.VsGacha_ng:
				_dialog.close("");
				_dialogGacha.close("");
				setBoxCollider( true );
				break;
			case Msg.VsGacha_ok:
				if (_dialog.isOK(obj) || _dialogGacha.isOK(obj)) {
					NetUtility.sendShopGacha(gameObject, "GachaResponse", 3, _gachPlayCnt);
	                obj.GetComponent<BoxCollider>().enabled = false;
		        } else if (_dialog.isCancel(obj)) {
					_dialog.close("");
					_dialogGacha.close("");
					setBoxCollider( true );
		        }
				break;
			case Msg.VsGacha_ex:
				if (_dialogGacha.isLeft(obj)) {
	                NetUtility.sendShopGacha(gameObject, "GachaResponse", 3, _gachPlayCnt);
	                obj.GetComponent<BoxCollider>().enabled = false;
		        } else if (_dialogGacha.isCenter(obj)) {
					_dialogGacha.close("");
					setBoxCollider( true );
		        }
				if (_dialogGacha.isRight(obj)) {
					_gachPlayCnt = 1;
	                NetUtility.sendShopGacha(gameObject, "GachaResponse", 3, _gachPlayCnt);
	                obj.GetComponent<BoxCollider>().enabled = false;
		        }
				break;
			// Closes the network error dialog and gives input back; after a failed event request,
			// _initConnect is already false, so the next init sends it again.
			case Msg.NetError:
				_dialog.close("");
				setBoxCollider( true );
				break;
        }
    }
    /// <summary>
    /// Callback for the monster-box-full dialog. Box goes to tab 3, sell to tab 2, and gousei to
    /// tab 2 and then moves the monster page manager left; any other press only closes. Input is
    /// re-enabled in every case.
    /// </summary>
    private void dialogMonsterButton(GameObject obj) {
		if (_dialogOver.isBox(obj)) {
			Utility.tab().changeTab(3);
		} else if (_dialogOver.isSell(obj)) {
			Utility.tab().changeTab(2);
		} else if (_dialogOver.isGousei(obj)) {
			Utility.tab().changeTab(2);
			Utility.monster().pageMgr().moveLeft(1, 0);
		}
		_dialogOver.close("");
	    setBoxCollider( true );
    }

    /// <summary>
    /// Switches colliders in the footer, everywhere under this page, and on the three buttons
    /// themselves.
    /// </summary>
    private void setBoxCollider( bool flag ) {
        RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
        RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, flag);
		
		RaldanoNGUIUtility.setBoxCollider(_friendBtn.gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_rareBtn.gameObject, flag);
		RaldanoNGUIUtility.setBoxCollider(_eventBtn.gameObject, flag);
    }

    /// <summary>
    /// Tap handler for the three buttons. Each branch compares the balance with the cost, sets
    /// gachaFlg for GachaResponse, builds the message from text table entries and opens one of
    /// three dialogs.
    /// </summary>
    private void btn(GameObject obj) {
        string _msgStr = string.Empty;
        switch (obj.name) {
		case "btn_friend":
			if(Utility.isMonsterBoxFull())
			{
				// This branch returns early and so skips the switch-off at the end; it disables
				// input itself.
				setBoxCollider(false);
				_dialogOver.open(Utility.overMonsterCount(), gameObject, "dialogMonsterButton");
				return;
			}
			else if (Share.Instance.param.user.friendPoint >= NECESSARY_FRIEND_POINT) 
			{
				// Integer division gives whole draws: 650 points / 200 = 3 draws, and anything
				// above 10 is cut to 10.
				_gachPlayCnt = (int)(Share.Instance.param.user.friendPoint / NECESSARY_FRIEND_POINT);
				if(_gachPlayCnt >= 10)
				{
					_gachPlayCnt = 10;	
				}
				Share.Instance.param.gachaFlg = 1;
				_msgStr = Share.Instance.dataTableManager.GetString("GACHA_05000_frind_0");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05000_frind_1") + NECESSARY_FRIEND_POINT + Share.Instance.dataTableManager.GetString("GACHA_05000_frind_p");
				// The line with the total cost appears only for more than one draw; for 3 draws it
				// shows 3 and 600.
				if (_gachPlayCnt != 1)
				{
					_msgStr += _gachPlayCnt + Share.Instance.dataTableManager.GetString("GACHA_05000_frind_3") + _gachPlayCnt * NECESSARY_FRIEND_POINT + Share.Instance.dataTableManager.GetString("GACHA_05000_frind_p");
				}
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05000_frind_2a") + Share.Instance.param.user.friendPoint + Share.Instance.dataTableManager.GetString("GACHA_05000_frind_p");
				if (_gachPlayCnt == 1)
				{
					_msg = Msg.FriendGacha_ok;
					_dialog.open(Share.Instance.dataTableManager.GetString("GACHA_05000_frind"), _msgStr, gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
				}
				else
				{
					_msg = Msg.FriendGacha_ex;
					// Label key for the multi-draw button is the count plus 14, written with two
					// digits: 2 draws gives DIA_btn_text16 and 10 draws gives DIA_btn_text24.
					string btnName = string.Format("DIA_btn_text{0:00}", (_gachPlayCnt + 14));
					_dialogGacha.open(Share.Instance.dataTableManager.GetString("GACHA_05000_frind"), _msgStr, gameObject, "dialogButton", btnName, "DIA_btn_text01", "DIA_btn_text15");
				}
			}
			else
			{
				_msg = Msg.FriendGacha_ng;
				_msgStr = Share.Instance.dataTableManager.GetString("GACHA_05000_frind_0");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05000_frind_1") + NECESSARY_FRIEND_POINT + Share.Instance.dataTableManager.GetString("GACHA_05000_frind_p");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05000_frind_2a") + Share.Instance.param.user.friendPoint + Share.Instance.dataTableManager.GetString("GACHA_05000_frind_p");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05005_frind_ng");
				_dialog.open(Share.Instance.dataTableManager.GetString("GACHA_05000_frind"), _msgStr, gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_011 ); 	//エラー
			}
			break;
		case "btn_rare":
			if(Utility.isMonsterBoxFull())
			{
				setBoxCollider(false);
				_dialogOver.open(Utility.overMonsterCount(), gameObject, "dialogMonsterButton");
				return;
			}
			else if (Share.Instance.param.user.crystal >= NECESSARY_CRYSTAL_POINT) 
			{
				// With crystals, 57 / 5 = 11, which is cut to 10 draws costing 50.
				_gachPlayCnt = (int)(Share.Instance.param.user.crystal / NECESSARY_CRYSTAL_POINT);
				if(_gachPlayCnt >= 10)
				{
					_gachPlayCnt = 10;	
				}
				Share.Instance.param.gachaFlg = 2;
				_msgStr = Share.Instance.dataTableManager.GetString("GACHA_05006_rare_0");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05006_rare_1") + NECESSARY_CRYSTAL_POINT + Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ko");
				if (_gachPlayCnt != 1)
				{
					_msgStr += _gachPlayCnt + Share.Instance.dataTableManager.GetString("GACHA_05000_frind_3") + _gachPlayCnt * NECESSARY_CRYSTAL_POINT + Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ko");
				}
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05006_rare_3") + Share.Instance.param.user.crystal + Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ko");
				if (_gachPlayCnt == 1)
				{
					_msg = Msg.RareGacha_ok;
					_dialog.open(Share.Instance.dataTableManager.GetString("GACHA_05006_rare"), _msgStr, gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
				}
				else
				{
					_msg = Msg.RareGacha_ex;
					string btnName = string.Format("DIA_btn_text{0:00}", (_gachPlayCnt + 14));
					_dialogGacha.open(Share.Instance.dataTableManager.GetString("GACHA_05006_rare"), _msgStr, gameObject, "dialogButton", btnName, "DIA_btn_text01", "DIA_btn_text15");
				}

			}
			else
			{
				_msg = Msg.RareGacha_ng;
				_msgStr = Share.Instance.dataTableManager.GetString("GACHA_05006_rare_0");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05006_rare_1") + NECESSARY_CRYSTAL_POINT + Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ko");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05006_rare_3") + Share.Instance.param.user.crystal + Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ko");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ng");
				_dialog.open(Share.Instance.dataTableManager.GetString("GACHA_05006_rare"), _msgStr, gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_011 ); 	//エラー
			}
			break;
		case "btn_event":
			// This branch has no monster-box check; GachaResponse reads type 3 results as items
			// rather than monsters.
			if (Share.Instance.param.user.crystal >= NECESSARY_CRYSTAL_POINT) 
			{
				_gachPlayCnt = (int)(Share.Instance.param.user.crystal / NECESSARY_CRYSTAL_POINT);
				if(_gachPlayCnt >= 10)
				{
					_gachPlayCnt = 10;	
				}
				Share.Instance.param.gachaFlg = 3;
				_msgStr = Share.Instance.dataTableManager.GetString("GACHA_0500X_vs_0");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05006_rare_1") + NECESSARY_CRYSTAL_POINT + Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ko");
				if (_gachPlayCnt != 1)
				{
					_msgStr += _gachPlayCnt + Share.Instance.dataTableManager.GetString("GACHA_05000_frind_3") + _gachPlayCnt * NECESSARY_CRYSTAL_POINT + Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ko");
				}
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05006_rare_3") + Share.Instance.param.user.crystal + Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ko");
				if (_gachPlayCnt == 1)
				{
					_msg = Msg.VsGacha_ok;
					_dialog.open(Share.Instance.dataTableManager.GetString("GACHA_0500X_vs"), _msgStr, gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Label.cancel, BaseDialog.Pivot.Center);
				}
				else
				{
					_msg = Msg.VsGacha_ex;
					string btnName = string.Format("DIA_btn_text{0:00}", (_gachPlayCnt + 14));
					_dialogGacha.open(Share.Instance.dataTableManager.GetString("GACHA_0500X_vs"), _msgStr, gameObject, "dialogButton", btnName, "DIA_btn_text01", "DIA_btn_text15");
				}

			}
			else
			{
				_msg = Msg.RareGacha_ng;
				_msgStr = Share.Instance.dataTableManager.GetString("GACHA_0500X_vs_0");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05006_rare_1") + NECESSARY_CRYSTAL_POINT + Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ko");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05006_rare_3") + Share.Instance.param.user.crystal + Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ko");
				_msgStr += Share.Instance.dataTableManager.GetString("GACHA_05006_rare_ng");
				_dialog.open(Share.Instance.dataTableManager.GetString("GACHA_0500X_vs"), _msgStr, gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
				Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_011 ); 	//エラー
			}
			break;
        }
		// Turns input off until the dialog's callback turns it back on.
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
		setBoxCollider(false);
    }
	
	/// <summary>
	/// sendGachaEvent's answer: the gacha banners, then input comes back.
	/// </summary>
	void responseGachaEvent()
	{
		RaldanoNetwork work = Share.Instance.network;
		// Transport success is checked first; then the JSON status decides.
		if (work.getStatus() == RaldanoNetwork.OK) {
			JSONObject jsonObj = new JSONObject(work.textUTF8());
			int status = NetUtility.getStatus(jsonObj);
			switch (status) {
			case (int)NetUtility.Status.ok:
				// The list is rebuilt from scratch on each response, and entries equal to
				// Config.NET_NULL are skipped.
				Share.Instance.param.gachasList.Clear();
				JSONObject events = jsonObj.GetField("events");
				if (events != null) {
					foreach (JSONObject ev in events.list) {
						if (ev.ToString() != Config.NET_NULL) {
							Share.Instance.param.gachasList.Add(Utility.ExchangeJsonToEventData(ev));
						}
					}
				}
				transform.FindChild("TopBanner").GetComponent<EventsHeld>().SetEventData(Share.Instance.param.gachasList);
				_dialog.close("");
				fo.collider.enabled = false;
				setBoxCollider( true );
				return;
			// These server statuses go to the shared alert dialog and return without showing the
			// generic error dialog below.
			case 2: case 3: case 22: case 25: case 99:
				Share.Instance.alertDialog(status);
				return;
			}
		}
		// 通信エラー: the next visit asks again
		_initConnect = false;
		fo.collider.enabled = false;
		_dialog.close("");
		_msg = Msg.NetError;
		_dialog.open(Share.Instance.dataTableManager.GetString("NET_title"), Share.Instance.dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
		Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_011 );
	}

	/// <summary>
	/// sendShopGacha's answer: monsters (friend, rare) or stones (VS) drawn, points left; then the show.
	/// </summary>
	void GachaResponse()
	{
		RaldanoNetwork work = Share.Instance.network;
		if (work.getStatus() == RaldanoNetwork.OK) {
			JSONObject jsonObj = new JSONObject(work.textUTF8());
			int status = NetUtility.getStatus(jsonObj);
			switch (status) {
			case (int)NetUtility.Status.ok:
				Param param = Share.Instance.param;
				param.gachaMonstersList.Clear();
				// gachaFlg was set by btn: 3 reads the items array, while 1 and 2 read monsters.
				JSONObject list = jsonObj.GetField(param.gachaFlg == 3 ? "items" : "monsters");
				if (list != null) {
					foreach (JSONObject obj in list.list) {
						if (obj.ToString() == Config.NET_NULL) {
							continue;
						}
						// Monster results go to the player's monsters and to the gacha result list
						// through Utility; the rest of the loop handles items.
						if (param.gachaFlg != 3) {
							Utility.addMonster(obj);
							Utility.addGachaMonster(obj);
							continue;
						}
						S_GACHA_RESPONSE item = new S_GACHA_RESPONSE();
						// _index is the item's position among the kept results, so skipped null
						// entries leave no gaps.
						item._index = param.gachaMonstersList.Count;
						item._type = NetUtility.getFieldStr(obj, "type");
						item._count = NetUtility.getFieldInt(obj, "count");
						param.gachaMonstersList.Add(item);
						// Types other than these six stay in the list but add to no stone count.
						switch (item._type) {
						case "enchant_01":   addStone(ref param.user.upgradeStone1, item._count);   break;
						case "enchant_02":   addStone(ref param.user.upgradeStone2, item._count);   break;
						case "enchant_03":   addStone(ref param.user.upgradeStone3, item._count);   break;
						case "evolution_01": addStone(ref param.user.evolutionStone1, item._count); break;
						case "evolution_02": addStone(ref param.user.evolutionStone2, item._count); break;
						case "evolution_03": addStone(ref param.user.evolutionStone3, item._count); break;
						}
					}
				}
				// 残りのポイント・クリスタル
				param.user.friendPoint = NetUtility.getFieldInt(jsonObj, "point");
				param.user.crystal = NetUtility.getFieldInt(jsonObj, "crystal");
				// Refreshes the header so it shows the new balances.
				Utility.tab().headerParam();
				_dialog.close("");
				_dialogGacha.close("");
				// Input stays off through the scenes until DeleteGathaObj.
				GachaLoad();
				return;
			case 2: case 3: case 22: case 25: case 99:
				Share.Instance.alertDialog(status);
				return;
			}
		}
		// Failure path: replaces any open dialog with the network error dialog, whose OK runs the
		// NetError case.
		_dialog.close("");
		_dialogGacha.close("");
		_msg = Msg.NetError;
		_dialog.open(Share.Instance.dataTableManager.GetString("NET_title"), Share.Instance.dataTableManager.GetString("NET_error"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
		Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_011 );
	}

	// 石の加算（999まで、超えた分は受け取れない）
	void addStone(ref int have, int count)
	{
		// Works on the caller's field through ref. A sum above Config.AMOUNT_MAX_OMAMORI is cut to
		// that value and the rest is dropped; this method sets _getStoneOver to true but never
		// clears it.
		have += count;
		if (have > Config.AMOUNT_MAX_OMAMORI) {
			have = Config.AMOUNT_MAX_OMAMORI;
			Share.Instance.param._getStoneOver = true;
		}
	}

	/// <summary>
	/// Creates the opening and play scenes from Resources at the origin. It tells the opening
	/// controller to call AfterGacha here, hands it the menu camera, then hides that camera.
	/// </summary>
	void GachaLoad()
	{
		GameObject cameraObject = GameObject.Find("Camera");
		GameObject resource1 = Resources.Load("prefab/GACHA_OPEN") as GameObject;
		GameObject resource2 = Resources.Load("prefab/GACHA_PLAY") as GameObject;
		gachaOpenObj = Instantiate(resource1 , new Vector3(0.0f,0.0f,0.0f) , Quaternion.identity) as GameObject;
		MenuGachaOpen_Move script = gachaOpenObj.transform.FindChild("GachaOpenControl").GetComponent<MenuGachaOpen_Move>();
		script.NextObj 		= gameObject;
		script.NextMethod 	= "AfterGacha";
		script.NextCamera 	= cameraObject;
		// Removes the (Clone) suffix Unity adds, so the instance is named exactly GACHA_OPEN.
		gachaOpenObj.name	= gachaOpenObj.name.Replace("(Clone)", "");
		gachaObj = Instantiate(resource2, new Vector3(0.0f , 0.0f , 0.0f) , Quaternion.identity) as GameObject;
		gachaObj.name	= gachaObj.name.Replace("(Clone)", "");
		cameraObject.SetActive(false);
	}
	
	void AfterGacha()
	{
		// Called by the opening controller; starts the fade with DeleteGathaObj named as its
		// callback.
		fo.SetAlpha( false );
		fo.StartFade( false, gameObject, "DeleteGathaObj" );
	}
	
	void DeleteGathaObj()
	{
		// Destroys both scene objects, forces a garbage collection and re-enables input, which
		// ends the draw cycle.
		Destroy(gachaObj);
		Destroy(gachaOpenObj);
		System.GC.Collect();
        setBoxCollider( true );
	}
}
