/*
 * Runs the home options page: BGM and sound-effect toggles shown as paired sprites, a language
 * popup, a coupon entry panel and a version line, with choices written to the shared save data.
 * Awake sets up the back button, the language popup and the hidden coupon panel. Start resolves
 * sprites by absolute scene path and fills in localized text. init fetches _dialog, which the
 * language and coupon flows need. While a dialog or the coupon panel is up, colliders on this page
 * and the tab footer are switched off, and the callbacks switch them back on.
 */
using UnityEngine;
using System;

public class MenuHome_option : BasePage
{
//--------------------------------------------
// 定数
//--------------------------------------------
	private				const		string		BGM_ON					= "OPTION/grid/bgm/btn_on/Background";			//	BGMのON
	private				const		string		BGM_OFF					= "OPTION/grid/bgm/btn_off/Background";			//	BGMのOFF
	private				const		string		SE_ON					= "OPTION/grid/se/btn_on/Background";			//	SEのON
	private				const		string		SE_OFF					= "OPTION/grid/se/btn_off/Background";			//	SEのOFF
	private				const		string		REC_ON					= "OPTION/grid/rec/btn_on/Background";			//	REC_ON
	private				const		string		REC_OFF					= "OPTION/grid/rec/btn_off/Background";			//	REC_OFF 
	
	private				const		string		TYPE_ON					= "OPTION/grid/property/btn_on/Background";		
	private				const		string		TYPE_OFF				= "OPTION/grid/property/btn_off/Background";		
	
	/// <summary>
	/// Suffix 00 marks the button that matches the current state: with BGM on, the on button gets
	/// ON00 and the off button OFF01; with BGM off, ON01 and OFF00.
	/// </summary>
	private				const		string		OPTION_BTN_ON00			= "OPTION_btn_on00";			// UIATLASのファイル名
	private				const		string		OPTION_BTN_ON01			= "OPTION_btn_on01";			// UIATLASのファイル名
	private				const		string		OPTION_BTN_OFF00		= "OPTION_btn_off00";			// UIATLASのファイル名
	private				const		string		OPTION_BTN_OFF01		= "OPTION_btn_off01";			// UIATLASのファイル名

	private				UISprite												bgmON;							//	BGMのON
	private				UISprite												bgmOFF;							//	BGMのOFF
	private				UISprite												seON;							//	SEのON
	private				UISprite												seOFF;							//	SEのOFF
	private				UISprite												recON;							//	REC_ON
	private				UISprite												recOFF;							//	REC_OFF
	private				UISprite												typeON;
	private				UISprite												typeOFF;
	
	private 			RaldanoBackButton											_backButton;
	private				Dialog													_dialog;
	/// <summary>
	/// Popup label of the language in effect, used to restore the popup when a change is cancelled
	/// or the same language is picked.
	/// </summary>
	private 			string													originSelection = string.Empty;
	private				Share.LanguageCode										setLanguage;

	public				GameObject												langPopupList;
	public				GameObject												_menuCoupon;
	private				UILabel													_couponLabel;
	/// <summary>
	/// Set for half a second after Escape triggers a dialog cancel, so repeated presses in that
	/// time are ignored.
	/// </summary>
	private				bool													androidBackKey;

	void Awake()
	{
		_backButton = Utility.addBackButton(this.gameObject);
		this.CheckBackButtonPos();

		LanguageInit();

		// The coupon panel must contain input_coupon/label_coupon; the cached label is read and
		// cleared by the entry and response handlers.
		_couponLabel = _menuCoupon.transform.FindChild("input_coupon").FindChild("label_coupon").GetComponent<UILabel>();
		_menuCoupon.SetActive(false);
	}


	void Start()
	{
		// Absolute paths need OPTION and its grid active when Start runs, since GameObject.Find
		// skips inactive objects.
		bgmON	= GameObject.Find(BGM_ON).GetComponent<UISprite>();
		bgmOFF	= GameObject.Find(BGM_OFF).GetComponent<UISprite>();

		seON	= GameObject.Find(SE_ON).GetComponent<UISprite>();
		seOFF	= GameObject.Find(SE_OFF).GetComponent<UISprite>();

		recON	= GameObject.Find(REC_ON).GetComponent<UISprite>();
		recOFF	= GameObject.Find(REC_OFF).GetComponent<UISprite>();

		if( Share.get().save.bgmFlg == true )
		{
			bgmON.spriteName = OPTION_BTN_ON00;
			bgmOFF.spriteName = OPTION_BTN_OFF01;
		}
		else
		{
			bgmON.spriteName = OPTION_BTN_ON01;
			bgmOFF.spriteName = OPTION_BTN_OFF00;
		}

		if( Share.get().save.seFlg == true )
		{
			seON.spriteName = OPTION_BTN_ON00;
			seOFF.spriteName = OPTION_BTN_OFF01;
		}
		else
		{
			seON.spriteName = OPTION_BTN_ON01;
			seOFF.spriteName = OPTION_BTN_OFF00;
		}

		// The rec row is hidden here, but InitText still finds it under grid, because Transform
		// lookups include inactive children.
		GameObject.Find ("OPTION/grid/rec").SetActive (false);		//	一旦、記録ボタンを未使用にする
		GameObject.Find ("OPTION/grid/coupon").SetActive (true);

		InitText_MenuHome_option();
	}
	

	public override void init()
	{
		// _dialog stays null until this runs, so the Escape handling in Update does nothing before
		// then.
		_backButton.clear();
		_dialog = Utility.dialog();
	}

	void Update()
	{
		// Escape acts only when not debounced, when the option page is current and when the
		// tutorial is cleared; it then sends the open dialog's cancel-button message to that
		// button's target, as a tap would. With no dialog open, the key does nothing here.
		if( Application.platform == RuntimePlatform.Android ) {
			if( Input.GetKeyUp (KeyCode.Escape)) {
				if( androidBackKey == true || Utility.home().pageMgr().getPage() != (int)HOME_PAGE.OPTION || Share.get().save.tutorialFlg != ConstantTutorial.CLEAR )
				{
					return;
				}

				if( _dialog != null && _dialog.gameObject.activeSelf == true ) {
					androidBackKey = true;
					Invoke("AndroidBackKeyInit",0.5f);
					string	funcName	= _dialog.cancel().GetComponent<UIButtonMessage>().functionName;
					GameObject	targetObj	= _dialog.cancel().GetComponent<UIButtonMessage>().target;
					if( targetObj != null )
					{
						targetObj.SendMessage(funcName, _dialog.cancel());
					}
				}
			}
		}
	}

	void InitText_MenuHome_option()
	{
		// grid is found relative to this object, unlike the absolute paths in Start; the rec,
		// coupon and back rows are labelled only if present.
		Transform grid = gameObject.transform.FindChild ("grid");

		//	タイトル表示		
		gameObject.transform.FindChild("Title").FindChild("title_name_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("HOME_btn_option");

		//	ラベル
		(grid.FindChild ("bgm").FindChild ("_title_bgm_Label")).GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("OPTION_title_BGM");
		(grid.FindChild ("se").FindChild ("_title_se_Label")).GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("OPTION_title_SE");
		(grid.FindChild ("language").FindChild ("_title_language_Label")).GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("OPTION_title_LANGUAGE");

		if (grid.FindChild ("rec") != null) {	//	オブジェクトがnullじゃなかったら
			(grid.FindChild ("rec").FindChild ("_title_rec_Label")).GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("OPTION_title_RECORD");
		}

		if (grid.FindChild ("coupon") != null) {	//	オブジェクトがnullじゃなかったら
			(grid.FindChild ("coupon").FindChild ("_title_coupon_Label")).GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("input_coupon");
		}
		//	戻る
		if (gameObject.transform.FindChild("btn_back") != null) {	//	オブジェクトがnullじゃなかったら
			gameObject.transform.FindChild("btn_back").FindChild("btn_back_Label").GetComponent<UILabel>().text		= Share.get().dataTableManager.GetString("CMN_btn00");
		}

		//	バージョン
		//loginTypes(0,1,2)
		//versionCheck A . B . C
		string	loginType = string.Empty;
		switch(Share.get().save.loginType) 
		{
		case (int)EnumLoginType.Guest:
			loginType = Share.get ().dataTableManager.GetString ("COMMON_GUEST");
			break;
		case (int)EnumLoginType.Facebook:
			loginType = Share.get ().dataTableManager.GetString ("COMMON_FACEBOOK");
			break;
		case (int)EnumLoginType.GooglePlus:
			loginType = Share.get ().dataTableManager.GetString ("COMMON_GOOGLE");
			break;
		}

		// Example: versionCheck {1, 2, 3} with a Guest login gives "(1. 2. 3) : A : " plus the
		// localized guest word; an unknown login type leaves the name empty, so the text ends in
		// "A : ".
		loginType = " : " + loginType;
		
		string dataBaseVersion = "A" + loginType;
		string codeVersion = Share.get().save.versionCheck[0].ToString() + ". " + Share.get().save.versionCheck[1].ToString() + ". " + Share.get().save.versionCheck[2].ToString();
		
		gameObject.transform.FindChild ("DVersion_Label").GetComponent <UILabel>().text = string.Concat("Ver " + Share.CODE_VER + " : " , ((int)Share.CURRENT_VERSION).ToString() , "(" , codeVersion , ") : " ,dataBaseVersion);
	}

	void AndroidBackKeyInit() {
		androidBackKey = false;
	}

	void  backButton ()
	{
		// While either dialog is open, the back action is dropped and the back button reset.
		// Otherwise the method saves, slides the page right and disables this page's colliders so
		// taps during the move are ignored.
		if( Utility.dialog().isOpen() == true || Utility.dialogMonster().isOpen() == true ) {
			_backButton.clear();
			return;
		}
		
		Share.get().file.save();

		Utility.home().pageMgr().moveRight( 0	, 2 );
		RaldanoNGUIUtility.setBoxColliderInChildren( gameObject, false );
		
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);		//	キャンセルする場合
	}
	

	void ButtonMove( GameObject obj )
	{
		backButton();
	}

	void BgmOn()
	{
		bgmON.spriteName = OPTION_BTN_ON00;
		bgmOFF.spriteName = OPTION_BTN_OFF01;

		// Forces only the on sprite to rebuild its atlas UVs at once; the sound-effect toggles do
		// not do this.
		bgmON.Update();
		bgmON.OnUpdate ();
		bgmON.UpdateUVs(true);
	
		// The flag is set before the option BGM starts, and BgmOff plays its confirmation sound
		// before stopping the music.
		Share.get().save.bgmFlg = true;
		Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_004 );		//	１。OKボタンを押下した。
		Utility.bgm(SoundControl_menu.SOUND_LIST_BGM.NO_003); // OPTION
	}
	
	void BgmOff()
	{
		bgmON.spriteName = OPTION_BTN_ON01;
		bgmOFF.spriteName = OPTION_BTN_OFF00;

		bgmON.Update();
		bgmON.OnUpdate ();
		bgmON.UpdateUVs(true);

		Share.get().save.bgmFlg = false;
		Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_004 );		//	消えている
		Utility.bgmStop();
	}
	
	void SeOn()
	{
		seON.spriteName = OPTION_BTN_ON00;
		seOFF.spriteName = OPTION_BTN_OFF01;
	
		Share.get().save.seFlg = true;
		Utility.se( SoundControl_menu.SOUND_LIST_SE.NO_004 );		//	１。OKボタンを押下した。
	}
	
	void SeOff()
	{
		seON.spriteName = OPTION_BTN_ON01;
		seOFF.spriteName = OPTION_BTN_OFF00;

		// Turning sound effects off plays no confirmation sound, unlike the other three toggles.
		Share.get().save.seFlg = false;
	}

	void LanguageInit()
	{
		setLanguage = Share.get().CurrentLanguage;
		
	    // originSelection keeps the label of the current language so a cancelled change can put it
	    // back.
	    originSelection = LanguageCodeToSelection((int)setLanguage);
		langPopupList.GetComponent<UIPopupList >().selection = originSelection;
	}

	public void OnSelectionChange()
	{
		string selection = langPopupList.GetComponent<UIPopupList >().selection;
		setLanguage = (Share.LanguageCode)SelectionToLanguageCode( selection );
		// Picking the language already in effect snaps the popup back and opens no dialog.
		if( Share.get().CurrentLanguage == setLanguage ) 
		{
			langPopupList.GetComponent<UIPopupList >().selection = originSelection;
			return;
		}

		// These colliders stay off until dialogButton runs.
		RaldanoNGUIUtility.setBoxColliderInChildren( gameObject, false );
		RaldanoNGUIUtility.setBoxColliderInChildren( Utility.tab().footer(), false );

		// The dialog body is the chosen label in brackets on its own line, followed by the
		// localized confirmation text.
		string addSelection = "[" + selection + "]" + "\n";
		_dialog.open( Share.get().dataTableManager.GetString("OPTION_LANGUAGE_TITLE") , addSelection + Share.get().dataTableManager.GetString("OPTION_LANGUAGE_TEXT01") , gameObject , "dialogButton" , BaseDialog.Label.ok , BaseDialog.Label.cancel , BaseDialog.Pivot.Center);
	}
	

	void dialogButton( GameObject obj )
	{
		RaldanoNGUIUtility.setBoxColliderInChildren( gameObject, true );
		RaldanoNGUIUtility.setBoxColliderInChildren( Utility.tab().footer(), true );

		// OK applies the language and reloads the Top scene; cancel restores the popup and
		// setLanguage to the original label and closes the dialog. Both paths re-enable the
		// colliders first.
		if(_dialog.isOK( obj ))
		{
			Share.get().setLanguage( setLanguage );
			Share.get().sceneManager.SetScene( "Top" );
			originSelection = langPopupList.GetComponent<UIPopupList >().selection;
		}
		else
		{
			langPopupList.GetComponent<UIPopupList >().selection = originSelection;
			setLanguage = (Share.LanguageCode)SelectionToLanguageCode( originSelection );
			_dialog.close( "" );
		}		
	}

	
	public void CheckBackButtonPos()
	{
	}

	void SeLanguage(GameObject btnObj)
	{
		// Any unrecognized button name falls back to the current language, which then returns
		// early without reloading.
		Share.LanguageCode setLanguage = Share.LanguageCode.NONE;
		switch ( btnObj.name ) 
		{
		case "btn_eng" :
			setLanguage = Share.LanguageCode.ENG;
			break;
		case "btn_kor" :
			setLanguage = Share.LanguageCode.KOR;
			break;
		case "btn_jpn" :
			setLanguage = Share.LanguageCode.JPN;
			break;
		default:
			setLanguage = Share.get().CurrentLanguage;
			break;
		}

		if (Share.get().CurrentLanguage == setLanguage) {
			return;
		}
		Share.get ().setLanguage (setLanguage);
		Share.get().sceneManager.SetScene( "Top" );
	}
 
	/// <summary>
	/// Labels must match the popup entries exactly, and anything unmatched, even empty, yields
	/// English. LanguageCodeToSelection is the inverse, so "日本語" round-trips through JPN to itself;
	/// both switches must list the same pairs.
	/// </summary>
	int SelectionToLanguageCode(string langSelection)
	{
		Share.LanguageCode langCode = Share.LanguageCode.NONE;
		switch (langSelection) {
		case "English":
			langCode = Share.LanguageCode.ENG;
			break;
		case "한국어":
			langCode = Share.LanguageCode.KOR;
			break;
		case "日本語":
			langCode = Share.LanguageCode.JPN;
			break;
		case "中国(간체)":
			langCode = Share.LanguageCode.SCH;
			break;
		case "中國(번체)":
			langCode = Share.LanguageCode.TCH;
			break;
		case "ไทย":
			langCode = Share.LanguageCode.THI;
			break;
		case "Indonesia":
			langCode = Share.LanguageCode.IND;
			break;
		default:
			langCode = Share.LanguageCode.ENG;
			break;
		}
		return (int)langCode;
	}
	
	string LanguageCodeToSelection(int langCode)
	{
		string langSelection = string.Empty;
		switch ((Share.LanguageCode)langCode) {
		case Share.LanguageCode.ENG:
			langSelection = "English";
			break;
		case Share.LanguageCode.KOR:
			langSelection = "한국어";
			break;
		case Share.LanguageCode.JPN:
			langSelection = "日本語";
			break;
		case Share.LanguageCode.SCH:
			langSelection = "中国(간체)";
			break;
		case Share.LanguageCode.TCH:
			langSelection = "中國(번체)";
			break;
		case Share.LanguageCode.THI:
			langSelection = "ไทย";
			break;
		case Share.LanguageCode.IND:
			langSelection = "Indonesia";
			break;
		default:
			langSelection = "English";
			break;
		}
		return langSelection;
	}
	
	void RecOn(){}
	void RecOff(){}



	void InitMenuCoupon()
	{
		_menuCoupon.transform.FindChild("label_title"). GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("input_coupon");
		_menuCoupon.transform.FindChild("button_ok").FindChild("label_button"). GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("coupon_num_registration");
		_menuCoupon.transform.FindChild("button_cancel").FindChild("label_button"). GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("GACHA_05000_right");
		_couponLabel.text = string.Empty;
	}
	
	void ButtonCouponRegister() {

		// Localizes the panel and empties its input, then disables the page and footer colliders
		// before showing it.
		InitMenuCoupon();
		setBoxCollider( false );
		_menuCoupon.SetActive(true);
	}
	
	void ButtonCouponRegisterOk() {
		var text = _couponLabel.text;
		
		// Empty input sends nothing. Otherwise a connecting dialog with no buttons appears, and
		// the panel's colliders stay off until ButtonRegisterSuccess or ButtonRegisterFail; the
		// server reply comes back through ResponseCoupon.
		if (text != string.Empty && text != string.Empty) {
			_dialog.open( string.Empty, Share.get().dataTableManager.GetString("NET_connect"), this.gameObject, "dialogButton" , BaseDialog.Label.none , BaseDialog.Pivot.Center);
			RaldanoNGUIUtility.setBoxColliderInChildren( _menuCoupon, false );
			NetUtility.SendCouponNumber(gameObject, "ResponseCoupon", text);
		}
	}
	
	void ButtonCouponRegisterCancel() {
		setBoxCollider( true );
		_menuCoupon.SetActive(false);
	}
	
	void setBoxCollider(bool isActive)
	{
		RaldanoNGUIUtility.setBoxColliderInChildren( this.gameObject, isActive );
		RaldanoNGUIUtility.setBoxColliderInChildren( Utility.tab().footer(), isActive );
	}

	void CouponNumberCheck() {
		UIInput input = _menuCoupon.GetComponent<UIInput>();
		// Trims surrounding whitespace from the typed coupon text in place.
		input.text = input.text.Trim();
	}
	
	void ResponseCoupon()
	{
		RaldanoNetwork	network = Share.get().network;
		// A network status other than SUCCESS replaces the connecting dialog with an error dialog
		// that re-enables the coupon panel.
		if ( network.getStatus() == RaldanoNetwork.SUCCESS ) {
			JSONObject json = new JSONObject(network.textUTF8());
			JSONObject obj;
			var status = NetUtility.getStatus(json);
			switch (status) {
			case ConstantCommon.STATUS_CODE_SUCCESS:
				// type and gift stay 0 when the reply has no item field, and any type outside 1 to
				// 6 leaves the reward name empty; types 1 and 6 share one label.
				var type = 0;
				var gift = 0;
				var string_type = string.Empty;
				if ((obj = json.GetField("item")) != null) {
					type = NetUtility.getFieldInt(obj, "type");
					gift = NetUtility.getFieldInt(obj, "gift");
				}
				switch (type) {
				case 1:
					string_type = Share.get().dataTableManager.GetString("HOME_08002_missionTest7");
					break;
				case 2:
					string_type = Share.get().dataTableManager.GetString("RACE_02008_point");
					break;
				case 3:
					string_type = Share.get().dataTableManager.GetString("SHOP_btn_crystal");
					break;
				case 4:
					string_type = Share.get().dataTableManager.GetString("HOME_08002_missionTest8");
					break;
				case 5:
					string_type = Share.get().dataTableManager.GetString("HOME_08002_missionTest9");
					break;
				case 6:
					string_type = Share.get().dataTableManager.GetString("HOME_08002_missionTest7");
					break;
                default:
                    break;
				}

				// Each branch closes the connecting dialog before opening its result dialog; only
				// success routes to ButtonRegisterSuccess.
				_dialog.close( string.Empty );
				_dialog.open( Share.get().dataTableManager.GetString("compensation_payment"), Share.get().dataTableManager.GetString("coupon_payment_msg", string_type, gift.ToString()), this.gameObject, "ButtonRegisterSuccess" , BaseDialog.Label.ok , BaseDialog.Pivot.Center);
				break;
			case ConstantCommon.COUPON_USE_FAIL:								//	既に受け取っている場合
				_dialog.close( string.Empty );
				_dialog.open( Share.get().dataTableManager.GetString("coupon_num_error"), Share.get().dataTableManager.GetString("coupon_error_msg_01"), this.gameObject, "ButtonRegisterFail" , BaseDialog.Label.ok , BaseDialog.Pivot.Center);
				break;
			case ConstantCommon.COUPON_UNDEFINED:								//	存在しないクーポン番号場合
				_dialog.close( string.Empty );
				_dialog.open( Share.get().dataTableManager.GetString("coupon_num_error"), Share.get().dataTableManager.GetString("coupon_error_msg_02"), this.gameObject, "ButtonRegisterFail" , BaseDialog.Label.ok , BaseDialog.Pivot.Center);
				break;
			default:
				_dialog.close( string.Empty );
				_dialog.open( "WARNING", "[ Error code : " + status.ToString() + " ]", this.gameObject, "ButtonRegisterFail" , BaseDialog.Label.ok , BaseDialog.Pivot.Center);
				break;
			}
		} else {
			_dialog.close( string.Empty );
			_dialog.open( "WARNING", "[ Error code : " + network.getStatus().ToString() + " ]", this.gameObject, "ButtonRegisterFail" , BaseDialog.Label.ok , BaseDialog.Pivot.Center);
		}
	}
	
	void ButtonRegisterSuccess()
	{
		// Success re-enables every collider, clears the input and hides the panel.
		_dialog.close( string.Empty );
		setBoxCollider( true );
		RaldanoNGUIUtility.setBoxColliderInChildren( _menuCoupon, true );

		_couponLabel.text = string.Empty;
		_menuCoupon.SetActive(false);
	}
	
	void ButtonRegisterFail()
	{
		// Failure clears the input and re-enables only the panel's colliders, so the panel stays
		// open for another try while the page and footer remain blocked.
		_dialog.close( string.Empty );
		_couponLabel.text = string.Empty;
		RaldanoNGUIUtility.setBoxColliderInChildren( _menuCoupon, true );
	}
}
