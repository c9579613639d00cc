/*
 * Drives the main game's on-screen buttons and dialogs: pause, give-up, continue, game over and
 * clear, the skill buttons, the skill info popup and the crystal purchase window. StartState must
 * run first, because it fills objButtons and the dialog references that every other member
 * dereferences. Buttons are switched through the GAME_BTN tables by toggling each collider and the
 * UIButton color, so one table turns a whole screen state on or off. Continue goes from
 * GameContineuButton to a server request answered in ContineuResponse; with no crystals it opens
 * the purchase window, whose store and server callbacks chain responseStore, responseBuy and
 * responseUserLogin by method-name strings. Time.timeScale, the coin shot flag and the two
 * chuckers are shared state that the pause and resume methods set and restore in pairs.
 */
using UnityEngine;
using System.Collections;

public class MainGameButton : MonoBehaviour
{
	/// <summary>
	/// Each value is an index into objButtons, and MAX is that array's length (20). SKILL_0 to
	/// SKILL_4 are consecutive, so SKILL_0 + index finds a skill slot; for example, index 2 gives
	/// SKILL_2, value 10.
	/// </summary>
	private enum GAME_BTN
	{
		GAME_OVER = 0,
		GAME_CLEAR,
		CONTINUE,
		CARD_0,
		CARD_1,
		CARD_2,
		CARD_3,
		CARD_4,
		SKILL_0,
		SKILL_1,
		SKILL_2,
		SKILL_3,
		SKILL_4,
		PAUSE,
		PAUSE_BACK,
		PAUSE_RETIRE,
		CONTINUE_YES,
		CONTINUE_NO,
		BUY_YES,
		BUY_NO,
		MAX
	}

	private RaceGameState scRGS;
	private CoinPusherController scCPC;
	private CreateCoin scCreCoin;
	private Wall scWall;
	
	private SoundControl scSound;
	private ObjectController scObjCtl;
	private CardGameState scCGS;
	private Skills scSkill;
	private GameState scGS;
    private OperaSkills scOpeSkill;

	private GameObject	objPauseBG;
	private GameObject	objDialogGiveUp;
	private GameObject	objDialogContiReload;
	private GameObject	objDialogContinue;
	private GameObject	objDialogBuyCrystal;
	private GameObject	objPAUSE_MENU;
	private GameObject	objDiaSkill;
	private GameObject	objDiaSkillFrom;
	/// <summary>
	/// Five-element arrays indexed by skill index 0-4. For each slot, the on effect and the off
	/// image are kept in opposite active states.
	/// </summary>
	private GameObject[]	objSkillOff;
	private GameObject[]	objSkillOnEff;



	private UILabel labCrystal;
	private UILabel labBuy;
	
	/// <summary>
	/// Every slot is assigned in StartState. DisableAll touches all 20 entries, so none may stay
	/// null.
	/// </summary>
	private GameObject[] objButtons = new GameObject[(int)GAME_BTN.MAX];

	/// <summary>
	/// Assigned only outside PVP. The PVP branches of game over, pause and resume do not touch
	/// these entries.
	/// </summary>
	public Chucker[] scChucker = new Chucker[2];

	/// <summary>
	/// Each table lists the buttons that one screen state turns on or off together through
	/// SelectEnable.
	/// </summary>
	private GAME_BTN[] BtnEnableGameOver = new GAME_BTN[] {
    GAME_BTN.GAME_OVER,
    GAME_BTN.CONTINUE,
    GAME_BTN.CONTINUE_YES,
    GAME_BTN.CONTINUE_NO
		};
	
	private GAME_BTN[] BtnEnableContinue = new GAME_BTN[] {
    GAME_BTN.CONTINUE_YES,
    GAME_BTN.CONTINUE_NO
		};
	
	private GAME_BTN[] BtnEnableRetire = new GAME_BTN[] {
    GAME_BTN.GAME_OVER,
    GAME_BTN.CONTINUE,
    GAME_BTN.PAUSE_BACK,
    GAME_BTN.PAUSE_RETIRE,
		};
	
	/// <summary>
	/// The in-play controls (cards, skills, pause). They are turned off while the pause menu is
	/// open and back on when it closes.
	/// </summary>
	private GAME_BTN[] BtnEnablePause = new GAME_BTN[] {
    GAME_BTN.CARD_0,
	GAME_BTN.CARD_1,
	GAME_BTN.CARD_2,
	GAME_BTN.CARD_3,
	GAME_BTN.CARD_4,
	GAME_BTN.SKILL_0,
	GAME_BTN.SKILL_1,
	GAME_BTN.SKILL_2,
	GAME_BTN.SKILL_3,
	GAME_BTN.SKILL_4,
	GAME_BTN.PAUSE,
		};

	private GAME_BTN[] BtnEnableStart = new GAME_BTN[] {
    GAME_BTN.PAUSE
		};

	private GAME_BTN[] BtnEnableBuy = new GAME_BTN[] {
    GAME_BTN.BUY_YES,
    GAME_BTN.BUY_NO
		};
	
	/// <summary>
	/// One x position per card index 0-4, spaced 104 apart and centred on 0. DiaSkillOpen picks the
	/// entry by card index, so card 3 uses 104.
	/// </summary>
	private float[] diaFromPosX = new float[] {
		-208f,-104f,0f,104f,208f
	};

	private string[] _products = new string[] {
		"com.lorledex.aosmcr_iap01"
	};

	GameObject coinShotHitArea1;
	
	/// <summary>
	/// Back-key debounce: the flag blocks further presses, and the timer records when the last
	/// press was handled.
	/// </summary>
	private bool androidBackKey;
	private float invokeTimer;
    
	/// <summary>
	/// On Android, releasing Escape closes the topmost open dialog, checked in a fixed priority
	/// order: give-up, crystal purchase, continue, then the pause menu. Time.realtimeSinceStartup
	/// is used so the 0.5 second lockout still runs while timeScale is 0 during pause.
	/// </summary>
	private void Update()
	{
		// アンドロイド端末対処
		if(Application.platform == RuntimePlatform.Android){
			// The reset replaces the key check in that frame. For example, after a press handled
			// at 10.0 s, presses are ignored until the first frame after 10.5 s.
			if(androidBackKey && 0.5f < Time.realtimeSinceStartup - invokeTimer){
				AndroidBackKeyInit();
			}else if(Input.GetKeyUp(KeyCode.Escape)){
				// Back presses are ignored while locked out and whenever tutorialFlg is anything
				// other than 100.
				if(androidBackKey || Share.get().save.tutorialFlg != 100){
					return;
				}

				if(objDialogGiveUp != null && objDialogGiveUp.gameObject.activeSelf){
					androidBackKey = true;
					invokeTimer = Time.realtimeSinceStartup;
					GivUpWindowClose();
				}else if(objDialogBuyCrystal != null && objDialogBuyCrystal.gameObject.activeSelf){
					androidBackKey = true;
					invokeTimer = Time.realtimeSinceStartup;
					CrystalWindowClose();
				}else if(objDialogContinue != null && objDialogContinue.gameObject.activeSelf){
					androidBackKey = true;
					invokeTimer = Time.realtimeSinceStartup;
					ContinueWindowClose();
				}else if(objPAUSE_MENU != null && objPAUSE_MENU.gameObject.activeSelf){
					androidBackKey = true;
					invokeTimer = Time.realtimeSinceStartup;
					PauseOffButton();
				}
			}
		}
	}
	
	/// <summary>
	/// Android端末の戻るキー対処の初期化
	/// </summary>
	private void AndroidBackKeyInit()
	{
		// Clearing the flag lets the next Escape release be handled.
		androidBackKey = false;
		invokeTimer = 0;
	}
	/// <summary>
	/// Resolves GameState from the object named "ScriptObject", copies its component references and
	/// looks up every button and dialog through its object controller. It then hides the dialogs,
	/// disables every button and writes the localized texts, so no input works until a later enable
	/// call.
	/// </summary>
	public void StartState()
	{
		scGS = GameObject.Find("ScriptObject").GetComponent<GameState>();

		scSkill = scGS.scSkill;
		scCGS = scGS.scCGS;
		scSound = scGS.scSound;
		scCreCoin = scGS.scCreCoin;
		scOpeSkill = scGS.scOpeSkill;

		objButtons[(int)GAME_BTN.GAME_OVER]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.end_btn);
		objButtons[(int)GAME_BTN.GAME_CLEAR]	= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.next_btn);
		objButtons[(int)GAME_BTN.CONTINUE]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.continu_btn);
		objButtons[(int)GAME_BTN.CARD_0]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.p_card0_spr);
		objButtons[(int)GAME_BTN.CARD_1]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.p_card1_spr);
		objButtons[(int)GAME_BTN.CARD_2]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.p_card2_spr);
		objButtons[(int)GAME_BTN.CARD_3]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.p_card3_spr);
		objButtons[(int)GAME_BTN.CARD_4]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.p_card4_spr);
		objButtons[(int)GAME_BTN.SKILL_0]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.SkillOn0);
		objButtons[(int)GAME_BTN.SKILL_1]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.SkillOn1);
		objButtons[(int)GAME_BTN.SKILL_2]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.SkillOn2);
		objButtons[(int)GAME_BTN.SKILL_3]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.SkillOn3);
		objButtons[(int)GAME_BTN.SKILL_4]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.SkillOn4);
		objButtons[(int)GAME_BTN.PAUSE]			= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.Pause_btn);
		objButtons[(int)GAME_BTN.PAUSE_BACK]	= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.pause_back_btn);
		objButtons[(int)GAME_BTN.PAUSE_RETIRE]	= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.pause_retire_btn);
		objButtons[(int)GAME_BTN.CONTINUE_YES]	= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.Continue_yes);
		objButtons[(int)GAME_BTN.CONTINUE_NO]	= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.Continue_no);
		objButtons[(int)GAME_BTN.BUY_YES]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.BuyCrystal_yes);
		objButtons[(int)GAME_BTN.BUY_NO]		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.BuyCrystal_no);
		
		//スキルカードオブジェクト初
		objSkillOff		= scGS.scObjCtl.GetUseObjectArray(GameEnum.eUseObject.SkillOff0, 5);
		objSkillOnEff	= scGS.scObjCtl.GetUseObjectArray(GameEnum.eUseObject.SkillCard0, 5);

		//ポーズ処理用オブジェクト
		objPauseBG	= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.PauseBG);
		// Dialogs start hidden. Update decides which one to close from their activeSelf.
		objPauseBG.SetActive(false);
		
		objDialogGiveUp = scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.Dialog_GiveUp);
		objDialogGiveUp.SetActive(false);

		objDialogContiReload = scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.DialogReload);
		objDialogContiReload.SetActive(false);

		objDialogContinue = scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.Dialog_Continue);
		objDialogContinue.SetActive(false);

		objDialogBuyCrystal = scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.Dialog_BuyCrystal);
		objDialogBuyCrystal.SetActive(false);

		objPAUSE_MENU = scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.PAUSE_MENU);
		objPAUSE_MENU.SetActive(false);

		objDiaSkill = scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.Dialog_Skill);
		objDiaSkill.SetActive(false);
		
		// Left active on purpose: it is used only as a position and scale anchor for the skill
		// popup.
		objDiaSkillFrom = scGS.scObjCtl.GetUseObject (GameEnum.eUseObject.DiaFrom);
	
		
		//チャッカー取得
		if (!scGS.isPVP) {
			scChucker [0] = GameObject.Find ("chacker_0_on").GetComponent<Chucker> ();
			scChucker [1] = GameObject.Find ("chacker_1_on").GetComponent<Chucker> ();
		}
		
		labCrystal 	= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.text_crystal).GetComponent<UILabel>();
		labBuy 		= scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.text_buy).GetComponent<UILabel>();

		//操作関係
		var uiCameraObj = scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.UICamera);
		// Turning this collider off blocks coin shot input while paused; resuming turns it back
		// on.
		coinShotHitArea1 = uiCameraObj.transform.Find("CoinShotHitArea1").gameObject;

		// Must come after every objButtons slot is filled above.
		DisableAll();
		TextInit();


	}
	/// <summary>
	/// Copies localized strings from dataTableManager into the title and text labels, found by
	/// child name, of each dialog. The reload dialog only gets a title. A dialog lacking the named
	/// child would throw here.
	/// </summary>
	private void TextInit()
	{

		var dailog3 = objDialogBuyCrystal.transform;

		var text_title3 = dailog3.transform.Find("text_title");
		UILabel text_titleLabel3 = text_title3.GetComponent<UILabel>();
		text_titleLabel3.text = Share.get().dataTableManager.GetString("MAIN_GAME_CONTINUE_01");

		var text3 = dailog3.transform.Find("text");
		UILabel textLabel3 = text3.GetComponent<UILabel>();
		textLabel3.text = Share.get().dataTableManager.GetString("MAIN_GAME_SHOP_01");



		var dailog = objDialogContinue.transform;
		
		var text_title = dailog.transform.Find("text_title");
		UILabel text_titleLabel = text_title.GetComponent<UILabel>();
		text_titleLabel.text = Share.get().dataTableManager.GetString("MAIN_GAME_CONTINUE_03");
		
		var text = dailog.transform.Find("text");
		UILabel textLabel = text.GetComponent<UILabel>();
		textLabel.text = Share.get().dataTableManager.GetString("MAIN_GAME_CONTINUE_04");


		var dailog1 = objDialogContiReload.transform;

		var text_title1 = dailog1.transform.Find("text_title");
		UILabel text_titleLabel1 = text_title1.GetComponent<UILabel>();
		text_titleLabel1.text = Share.get().dataTableManager.GetString("TOP_01001_error6_title");



		var dailog2 = objDialogGiveUp.transform;
		
		var text_title2 = dailog2.transform.Find("text_title");
		UILabel text_titleLabel2 = text_title2.GetComponent<UILabel>();
		text_titleLabel2.text = Share.get().dataTableManager.GetString("MAIN_GAME_GIVEUP_01");
		
		var text2 = dailog2.transform.Find("text");
		UILabel textLabel2 = text2.GetComponent<UILabel>();
		textLabel2.text = Share.get().dataTableManager.GetString("MAIN_GAME_GIVEUP_02");;

		var dailog3r = objPAUSE_MENU.transform;
		
		var text_title3r = dailog3r.transform.Find("title");
		UILabel text_titleLabel3r = text_title3r.GetComponent<UILabel>();
		text_titleLabel3r.text = Share.get().dataTableManager.GetString("MAIN_GAME_PAUSE_01");
		
		var text3r = dailog3r.transform.Find("text");
		UILabel textLabel3r = text3r.GetComponent<UILabel>();
		textLabel3r.text = Share.get().dataTableManager.GetString("MAIN_GAME_PAUSE_02");;
	}

	// ボタンを全て使用不可にする
	public void DisableAll()
	{
		for (int i = 0; i < (int)GAME_BTN.MAX; i++) {
			objButtons[i].collider.enabled = false;
			UIButton uiButton = objButtons[i].GetComponent<UIButton>();
			if(uiButton != null){
				uiButton.UpdateColor(false, true);
			}
		}
	}

	// 選択したボタンを使用可能にする
	private void SelectEnable(GAME_BTN[] btnTable, bool enable)
	{
		for (int i = 0; i < btnTable.Length; i++) {
			int btnNo = (int)btnTable[i];
			objButtons[btnNo].collider.enabled = enable;
			UIButton uiButton = objButtons[btnNo].GetComponent<UIButton>();
			if(uiButton != null){
				uiButton.UpdateColor(enable, true);
			}
		}
	}
	
	// 指定したボタンを使用可能にする
	private void EnableOne(GAME_BTN btnTable, bool enable)
	{
		int btnNo = (int)btnTable;

		objButtons[btnNo].collider.enabled = enable;
		UIButton uiButton = objButtons[btnNo].GetComponent<UIButton>();
		if(uiButton != null){
			uiButton.UpdateColor(enable, true);
		}
	}

	// カード使用可能/不可能
	public void EnableCardIndexCangedFrom(int index, bool enable)
	{
		switch(index){
		case 0:EnableOne(GAME_BTN.CARD_0, enable);
			break;
		case 1:EnableOne(GAME_BTN.CARD_1, enable);
			break;
		case 2:EnableOne(GAME_BTN.CARD_2, enable);
			break;
		case 3:EnableOne(GAME_BTN.CARD_3, enable);
			break;
		case 4:EnableOne(GAME_BTN.CARD_4, enable);
			break;
		}
	}

	// カード使用可能/不可能
	public void EnableCard(bool enable)
	{
		for(int i = 0; i < 5; i++){
			bool collider = enable ? scCGS.PlayerCardCollider[i] : false;
			EnableCardIndexCangedFrom(i, collider);
		}
	}

	/// <summary>
	/// ゲームスタートボタンの使用可能/使用不可能
	/// 外から叩かれるよう
	/// </summary>
	/// <param name='enable'>
	/// Enable.
	/// </param>
	public void EnableButtonGameStart(bool enable)
	{
		// 選択したボタンを使用可能/不可能にする
		SelectEnable(BtnEnableStart, enable);
	}

	// RaceGameState へイベント移行のボタン
	public void EnableRaceGameState()
	{
		DisableAll();		// ボタンを全て使用不可

	}

	// ゲームオーバーの動作
	public void GameOverEnable()
	{
		scCreCoin.isShotOK = false;
		DisableAll();		// ボタンを全て使用不可
		SelectEnable(BtnEnableGameOver, true);
		if (scGS.isPVP) {
			objButtons [(int)GAME_BTN.CONTINUE].SetActive (false);
		} else {
			scChucker[0].IsPause = true;
			scChucker[1].IsPause = true;
		}

	}
	
	// コンティニューの動作
	public void ContinueEnable()
	{
		scCreCoin.isShotOK = true;
		scChucker[0].IsPause = false;
		scChucker[1].IsPause = false;
		SkillButtonAllEnable(true);
		SelectEnable(BtnEnablePause, true);
		SelectEnable(BtnEnableGameOver, false);
	}
	
	public void GameClearEnable()
	{
		// A table holding only the next button; after DisableAll it is the only usable control.
		GAME_BTN[] BtnEnableGameClear = new GAME_BTN[] {
    GAME_BTN.GAME_CLEAR,
    };
		scCreCoin.isShotOK = false;
		// レース保存
		if (!scGS.isPVP) {
			scChucker [0].IsPause = true;
			scChucker [1].IsPause = true;
			// Chucker colliders are switched off and GameClear is called on both chuckers before
			// the buttons are reduced.
			scChucker [0].collider.enabled = false;
			scChucker [1].collider.enabled = false;
			scChucker [0].GameClear ();
			scChucker [1].GameClear ();
		}
		DisableAll();		// ボタンを全て使用不可
		
		SelectEnable(BtnEnableGameClear, true);		// 選択したボタンを使用可能にする
	}
	
	// ゲームオーバーに対するイベント
	private void GameOver()
	{
		Share.get().param.resultPage = true;
		Share.get().param.mainGame.result = 0;

		DisableAll();	// ボタンを全て使用不可		
		objDialogGiveUp.SetActive(false);

		Time.timeScale = 1f;
		// After 5 seconds, SceneChangeWait, called by name, loads the Menu scene.
		Invoke("SceneChangeWait", 5.0f);

		scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.JI_014, 0f, 1f);
	}
	
	private void SceneChangeWait()
	{
		Share.get().sceneManager.SetScene("Menu");
	}

	// ゲームクリアに対するイベント
	private void GameClear()
	{
		Share.get().param.resultPage = true;
		Share.get().param.mainGame.result = 1;
		Share.get().sceneManager.SetScene("Menu");
	}

	// コンティニューに対するイベント
	private void GameContineuButton()
	{
		if (0 < Share.get().param.user.crystal) {
			NetUtility.sendRaceContinue(gameObject, "ContineuResponse");
			SelectEnable(BtnEnableGameOver, false);
		} else {
			CrystalWindowOpen();
		}
	}

	// コンティニュレスポンス集め
	private void ContineuResponse()
	{
		RaldanoNetwork net = Share.get().network;		
		if (net.getStatus() == 1) {
			JSONObject obj = new JSONObject(net.textUTF8());
			switch(NetUtility.getStatus(obj)){
			case 0:
				// Order matters: the game state continues first, closing the continue dialog
				// re-enables the retire set, and ContinueEnable then restores the in-play
				// controls.
				scGS.ContineuButton();
				ContinueWindowClose();
				ContinueEnable ();
				scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.JI_013, 0f, 1f);
				Share.get().param.user.crystal = NetUtility.getFieldInt(obj, "crystal");
				// The TIP child under the panel is shown and refreshed only if it is currently
				// hidden.
				if(!scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.uiPanelNum).transform.FindChild("TIP").gameObject.activeSelf){
					GameObject cTip = scGS.scObjCtl.GetUseObject(GameEnum.eUseObject.uiPanelNum).transform.FindChild("TIP").gameObject;
					cTip.SetActive(true);
					RaceTip tip = cTip.GetComponent<RaceTip>();
					tip.Refresh();
				}
				break;
			case 13:
				Share.get().param.user.crystal = NetUtility.getFieldInt(obj, "crystal");
				// UILabel color tags show the count in red and the suffix in black. For example, 3
				// crystals gives "[FF0000]3[000000]" followed by the MAIN_GAME_KO text.
				labCrystal.text = "[FF0000]" + Share.get().param.user.crystal +"[000000]" + Share.get().dataTableManager.GetString("MAIN_GAME_KO");
				CrystalWindowOpen();
				break;

			case 25:
				objDialogContiReload.transform.parent.FindChild("DialogSessionError").gameObject.SetActive(true);
				objDialogContiReload.transform.parent.FindChild("DialogSessionError").transform.FindChild("text_title").GetComponent<UILabel>().text= Share.get().dataTableManager.GetString("SESSION_ERROR");
				// Returns without the error print; the session error dialog sits next to the
				// reload dialog under the same parent.
				return;

			default:
				objDialogContiReload.SetActive(true);
				print("error");
				break;
			}
		}else{
			objDialogContiReload.SetActive(true);
			print("error");
		}
	}
	// リトライに対するイベント
	private void ContinueRetry()
	{
		SelectEnable(BtnEnableGameOver, true);		// 選択したボタンを使用可能にする
		objDialogContiReload.SetActive(false);
	}
	
	// アプリ終了に対するイベント
	private void AppQuitButton()
	{
		Application.Quit();
	}

	/// <summary>
	/// Maps a skill index to its button slot; for example, 3 gives SKILL_3, value 11.
	/// </summary>
	public void SkillButtonEnable(int index, bool enable)
	{
		GAME_BTN btn = GAME_BTN.SKILL_0 + index;
		EnableOne(btn, enable);
	}
	/// <summary>
	/// Only skill buttons whose object is currently active get their collider and color switched
	/// on; inactive slots are left untouched.
	/// </summary>
	public void SkillButtonAllEnable(bool enable)
	{
		const int skillIndexTop = (int)GAME_BTN.SKILL_0;
		for(int i = 0; i < 5; i++){
			int skillIndex = skillIndexTop + i;
			if(objButtons[skillIndex].activeSelf){
				SkillButtonEnable(i, true);
			}
		}
	}

	/// <summary>
	/// Shows or hides the skill button and its on effect, shows the off image in the opposite
	/// state, and sets the collider to match.
	/// </summary>
	public void SkillButtonActive(int index, bool enable)
	{
		const int skillIndexTop = (int)GAME_BTN.SKILL_0;
		int skillIndex = skillIndexTop + index;
		objButtons[skillIndex].SetActive(enable);
		objSkillOnEff[index].SetActive(enable);
		objSkillOff[index].SetActive(!enable);
		EnableOne((GAME_BTN)skillIndex, enable);
	}

	/// <summary>
	/// Uses activeInHierarchy, so this also returns false when a parent is inactive, unlike the
	/// activeSelf check in SkillButtonAllEnable.
	/// </summary>
	public bool GetSkillButtonActive(int index)
	{
		const int skillIndexTop = (int)GAME_BTN.SKILL_0;
		int skillIndex = skillIndexTop + index;
		return objButtons[skillIndex].activeInHierarchy;
	}

	// 発動したスキルと、実体ブロックの生成
	public void UseSkillButton(int index)
	{
		if(objDiaSkill.activeSelf == true){
			return;
		}
        
        if(scOpeSkill.isSkillBan){
            return;
        }
        if(scOpeSkill.cutInFlag){
            return;
        }
        scSkill.SkillExecute(index);

		const int skillIndexTop = (int)GAME_BTN.SKILL_0;
		int skillIndex = skillIndexTop + index;
		objButtons[skillIndex].SetActive(false);
		objSkillOnEff[index].SetActive(false);
		objSkillOff[index].SetActive(true);

		scSkill.ResetSkillGauge(index);
        
	}
	
	/// <summary>
	/// Fixed-index entry points, one for each of the five skill buttons.
	/// </summary>
	public void SkillButton0()
	{
		UseSkillButton(0);
	}
	
	public void SkillButton1()
	{
		UseSkillButton(1);
	}
	
	public void SkillButton2()
	{
		UseSkillButton(2);
	}
	
	public void SkillButton3()
	{
		UseSkillButton(3);
	}
	
	public void SkillButton4()
	{
		UseSkillButton(4);
	}

	/// <summary>
	/// Fills the popup with the name and comment of the skill that the card's SkillID selects. It
	/// moves the anchor to the card's column and copies the anchor's position and scale onto the
	/// popup before starting a 0.2 second TweenTransform. cardIndex must be 0-4 to index
	/// diaFromPosX.
	/// </summary>
	public void DiaSkillOpen(int cardIndex)
	{
		int skillID = scCGS.PlayerCards[cardIndex].SkillID;
		SKILL_DATA data = scSkill.gSkillDataTables[skillID];
		objDiaSkill.transform.Find("text_title").GetComponent<UILabel>().text = data.Name;
		objDiaSkill.transform.Find("text").GetComponent<UILabel>().text = data.Comment;

		objDiaSkill.SetActive(true);
		// 位置を調整する
		Vector3 pos = objDiaSkillFrom.transform.localPosition;
		pos.x = diaFromPosX[cardIndex];
		objDiaSkillFrom.transform.localPosition = pos;
		// 位置をあわせる
		objDiaSkill.transform.localPosition = objDiaSkillFrom.transform.localPosition;
		objDiaSkill.transform.localScale = objDiaSkillFrom.transform.localScale;
		
		UITweener.Begin<TweenTransform>(objDiaSkill, 0.2f);
	}
	
	/// <summary>
	/// Toggle plays the tween back, and the popup is deactivated after 0.2 seconds, matching the
	/// tween length.
	/// </summary>
	public void DiaSkillClose()
	{
		objDiaSkill.GetComponent<TweenTransform>().Toggle();
		
		RaldanoUtility.SetActiveDelay(this, objDiaSkill, 0.2f, false);
	}
	
	/// <summary>
	/// Picks the pause variant by game mode; PauseOffButton mirrors this dispatch.
	/// </summary>
	public void PauseButton()
	{
		if (!scGS.isPVP)
		{
			PauseButton_Normal ();
		}
		else
		{
			PauseButton_Pvp();
		}
	}
	/// <summary>
	/// Does nothing once the game is cleared or over. Otherwise it freezes time, shows the menu
	/// with the captured cards, swaps the in-play controls for the retire set, pauses the music and
	/// blocks shooting, the chuckers and the shot area.
	/// </summary>
	public void PauseButton_Normal()
	{
		if(scGS.GamePhase == GameState.GAME_PHASE.GAME_CLEAR ||
		   scGS.GamePhase == GameState.GAME_PHASE.GAME_OVER_COIN ||
		   scGS.GamePhase == GameState.GAME_PHASE.GAME_OVER_RACE){
			return;
		}

		objPauseBG.SetActive(true);
		Time.timeScale = 0f;
		objPAUSE_MENU.SetActive(true);

		// カード表示
		Transform objCard = objPAUSE_MENU.transform.Find("CARD");
		bool[] capsule							= Share.get().param.mainGame.capsule;
		MonsterCard[] capsuleItem				= Share.get().param.mainGame.capsuleItem;
		int showCardIndex 						= 0;
		int hideCardIndex 						= 9;
		// Captured slots fill cards from _card00 upward, and empty slots hide cards from _card09
		// downward, so the shown cards stay contiguous. For example, with only slots 1 and 4 true,
		// _card00 and _card01 show those two items and _card09 down to _card02 are hidden.
		for(int i = 0; i < 10; i++){
			if(capsule[i]){
				Transform uiCard				= objCard.Find(string.Format("_card{0:D2}", showCardIndex));
				Utility.setCardTexture(uiCard.GetComponent<UITexture>(), capsuleItem[i].id);
				uiCard.gameObject.SetActive(true);
				showCardIndex++;
			}else{
				Transform uiCard				= objCard.Find(string.Format("_card{0:D2}", hideCardIndex));
				uiCard.gameObject.SetActive(false);
				hideCardIndex--;
			}
		}

		// Enables the retire set, which also includes the game-over and continue buttons.
		SelectEnable(BtnEnableRetire, true);

		// ボタン配置
		SelectEnable(BtnEnablePause, false);

		// サウンドを一時停止
		scSound.SoundPauseBGM();
		scCreCoin.isShotOK = false;
		scChucker[0].IsPause = true;
		scChucker[1].IsPause = true;
		coinShotHitArea1.collider.enabled = false;
	}
	/// <summary>
	/// Same as the normal pause but leaves the chuckers alone, and replaces the menu text with
	/// RANK_GAME_PAUSE.
	/// </summary>
	public void PauseButton_Pvp()
	{
		if(scGS.GamePhase == GameState.GAME_PHASE.GAME_CLEAR ||
		   scGS.GamePhase == GameState.GAME_PHASE.GAME_OVER_COIN ||
		   scGS.GamePhase == GameState.GAME_PHASE.GAME_OVER_RACE){
			return;
		}
		
		objPauseBG.SetActive(true);
		Time.timeScale = 0f;
		objPAUSE_MENU.SetActive(true);
		
		// カード表示
		Transform objCard = objPAUSE_MENU.transform.Find("CARD");
		bool[] capsule							= Share.get().param.mainGame.capsule;
		MonsterCard[] capsuleItem				= Share.get().param.mainGame.capsuleItem;
		int showCardIndex 						= 0;
		int hideCardIndex 						= 9;
		for(int i = 0; i < 10; i++){
			if(capsule[i]){
				Transform uiCard				= objCard.Find(string.Format("_card{0:D2}", showCardIndex));
				Utility.setCardTexture(uiCard.GetComponent<UITexture>(), capsuleItem[i].id);
				uiCard.gameObject.SetActive(true);
				showCardIndex++;
			}else{
				Transform uiCard				= objCard.Find(string.Format("_card{0:D2}", hideCardIndex));
				uiCard.gameObject.SetActive(false);
				hideCardIndex--;
			}
		}
		//TEXTを更新
		objPAUSE_MENU.transform.FindChild ("text").GetComponent<UILabel> ().text = Share.get().dataTableManager.GetString ("RANK_GAME_PAUSE");
		
		SelectEnable(BtnEnableRetire, true);
		
		// ボタン配置
		SelectEnable(BtnEnablePause, false);
		
		// サウンドを一時停止
		scSound.SoundPauseBGM();
		scCreCoin.isShotOK = false;
		coinShotHitArea1.collider.enabled = false;
	}
	/// <summary>
	/// Pauses the PVP race without a menu: it freezes time, blocks shots and sets the race state's
	/// pause flag. ReStartPvpRace reverses exactly these four settings.
	/// </summary>
	public void PausePvpRace(){
		Time.timeScale = 0f;
		scCreCoin.isShotOK = false;
		scGS.scRGS.isPause = true;
		coinShotHitArea1.collider.enabled = false;
	}
	public void ReStartPvpRace(){
		Time.timeScale = 1f;
		scCreCoin.isShotOK = true;
		scGS.scRGS.isPause = false;
		coinShotHitArea1.collider.enabled = true;
	}
	
	public void PauseOffButton()
	{
		if (!scGS.isPVP)
		{
			PauseOffButton_Normal ();
		}
		else
		{
			PauseOffButton_Pvp();
		}
	}
	/// <summary>
	/// Reverses PauseButton_Normal: hides the menu, restores timeScale and music, swaps the retire
	/// set for the in-play controls and re-enables shooting, the chuckers and the shot area.
	/// </summary>
	public void PauseOffButton_Normal()
	{
		objPauseBG.SetActive(false);
		Time.timeScale = 1f;
		objPAUSE_MENU.SetActive(false);

		// サウンドを再開
		scSound.SoundResumeBGM();

		SelectEnable(BtnEnableRetire, false);


		// ボタン配置
		SelectEnable(BtnEnablePause, true);
		
		scCreCoin.isShotOK = true;
		scChucker[0].IsPause = false;
		scChucker[1].IsPause = false;
		coinShotHitArea1.collider.enabled = true;
	}
	/// <summary>
	/// PVP counterpart of PauseOffButton_Normal; the chuckers are not touched.
	/// </summary>
	public void PauseOffButton_Pvp()
	{
		objPauseBG.SetActive(false);
		Time.timeScale = 1f;
		objPAUSE_MENU.SetActive(false);

		// サウンドを再開
		scSound.SoundResumeBGM();
		
		SelectEnable(BtnEnableRetire, false);
		
		
		// ボタン配置
		SelectEnable(BtnEnablePause, true);
		
		scCreCoin.isShotOK = true;
		coinShotHitArea1.collider.enabled = true;
	}
	/// <summary>
	/// In PVP, quitting ends the game immediately through GameOver. Otherwise it opens the give-up
	/// dialog and disables the retire set behind it.
	/// </summary>
	public void ButtonQuit()
	{
		if (scGS.isPVP)
		{
			GameOver();
		}
		else
		{
			SelectEnable(BtnEnableRetire, false);
			objDialogGiveUp.SetActive(true);
		}
	}
	/// <summary>
	/// In PVP, the dialog body is replaced with the RANK_PVP_LOSE text before it opens.
	/// </summary>
	public void GivUpWindowOpen()
	{
		if (scGS.isPVP) {
			objDialogGiveUp.transform.Find ("text").GetComponent<UILabel> ().text = Share.get().dataTableManager.GetString ("RANK_PVP_LOSE");

		}
		SelectEnable(BtnEnableRetire, false);
		objDialogGiveUp.SetActive(true);	
	}
	/// <summary>
	/// Re-enables the retire set that the give-up dialog disabled; the Android back key also uses
	/// this.
	/// </summary>
	public void GivUpWindowClose()
	{
		SelectEnable(BtnEnableRetire, true);
		objDialogGiveUp.SetActive(false);
	}
	/// <summary>
	/// Shows the current crystal count using the same color markup as ContineuResponse.
	/// </summary>
	public void ContinueWindowOpen()
	{
		SelectEnable(BtnEnableRetire, false);
		objDialogContinue.SetActive(true);
		labCrystal.text = "[FF0000]" + Share.get().param.user.crystal +"[000000]" + Share.get().dataTableManager.GetString("MAIN_GAME_KO");

	}
	public void ContinueWindowClose()
	{
		SelectEnable(BtnEnableRetire, true);
		objDialogContinue.SetActive(false);	
	}

	/// クリスタル購入ウィンドウ
	private void CrystalWindowOpen()
	{
		SelectEnable(BtnEnableContinue, false);
		SelectEnable(BtnEnableBuy, true);		// 選択したボタンを使用可能にする
		objDialogBuyCrystal.SetActive(true);
		labBuy.text = Share.get().dataTableManager.GetString("MAIN_GAME_SHOP_01");
	}
	/// <summary>
	/// Reverses CrystalWindowOpen. The store and buy callbacks also invoke it by name after a delay
	/// so their message stays readable.
	/// </summary>
	public void CrystalWindowClose()
	{
		SelectEnable(BtnEnableContinue, true);
		SelectEnable(BtnEnableBuy, false);
		objDialogBuyCrystal.SetActive(false);	
	}

	/// <summary>
	/// Shows the connecting text, disables the buy buttons while the store works, and initialises
	/// the store with responseStore as the callback name.
	/// </summary>
	private void CrystalBuyInit()
	{
		labBuy.text = Share.get().dataTableManager.GetString("NET_connect");
		SelectEnable(BtnEnableBuy, false);
		Share.get().store.init(
			this.gameObject,
			"responseStore",
			"YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
	}

	// ストアレスポンス
	private void responseStore()
	{
			RaldanoStoreHelper store = Share.get().store;
			bool b = false;
			switch(store.getStatus ()){
			case -3:case -2:case -1:
			case 101:case 102:
			case -201:case -200:
				b = true;
				break;

			case 1:	// 初期化処理
				store.invokePrices(_products, 0.5f);
				break;
			case 2:	// 値段 取得完了
				// A new purchase starts only when no saved product data is pending and the store
				// reports no non-consumed items; otherwise it ends with the error message.
				if(0 < Share.get().save.skuProductLength || 0 < store.nonconsumeCount()){
					b = true;
				}else{
					StartCoroutine(BuyWait ());
				}
				break;
			case 3:
				// The purchase record is saved before consuming, and responseBuy clears the saved
				// lengths only after the server accepts it.
				Utility.saveSkuData_android(store.buyData ().product, store.buyData ().android.purchaseData, store.buyData ().android.signature);
				store.invokeConsume(store.buyData ().product, 0.5f);
				break;
			case 200:
				// Sends the consumed purchase JSON and signature to the server; the reply comes to
				// responseBuy.
				NetUtility.sendShopBuy_android(gameObject, "responseBuy", store.consume ().originalJson, store.consume().signature);
				break;
			case 100:
				labBuy.text = Share.get().dataTableManager.GetString("MAIN_GAME_SHOP_05");
				Invoke("CrystalWindowClose", 3.0f);
				break;
			case 201:case 300:
				break;
			}
			
			if(b){
				labBuy.text = Share.get().dataTableManager.GetString("MAIN_GAME_SHOP_04") + store.getStatus();
				Invoke("CrystalWindowClose", 5.0f);
			}
	}

	/// <summary>
	/// Waits one frame before starting the purchase of the single listed product.
	/// </summary>
	private IEnumerator BuyWait()
	{
		yield return 0;
		Share.get().store.buy(_products[0]);
	}
	
	// 保存前承認のレスポンス
	private void responseBuy()
	{
		RaldanoNetwork net = Share.get().network;
		bool b = false;
		if (net.getStatus() == 1) {
			JSONObject obj = new JSONObject(net.textUTF8());
			int status = NetUtility.getStatus(obj);
			switch(status){
			case 22:
			{
				print("[SESSION]");
				b = true;
				NetUtility.sendUserLogin(gameObject, "responseUserLogin");
				break;
			}
			case 25:
				Share.get().alertDialog(status);
				return;

			case 0:
					Share.get().param.user.crystal = NetUtility.getFieldInt(obj, "crystal");
					// Zero lengths mean no pending purchase, which responseStore's price check and
					// responseUserLogin both test.
					Share.get().save.skuProductLength = 0;
					Share.get().save.skuDataLength = 0;
					Share.get().save.skuSignatureLength = 0;
					Share.get().file.save();
					labCrystal.text = "[FF0000]" + Share.get().param.user.crystal +"[000000]" + Share.get().dataTableManager.GetString("MAIN_GAME_KO");
					
					Invoke("CrystalWindowClose", 3.0f);
				break;
			default:
				b = true;
				break;
			}
		}else{
			b = true;
		}

		if(b){
			labBuy.text = "ERROR";
			Invoke("CrystalWindowClose", 3.0f);
		}
	}

	// 再ログインのレスポンス（保存した購入を送り直す）
	private void responseUserLogin()
	{
		RaldanoNetwork net = Share.get().network;
		if (net.getStatus() != 1) {
			return;
		}
		int status = NetUtility.getStatus(new JSONObject(net.textUTF8()));
		if (status != 0) {
			Share.get().alertDialog(status);
			return;
		}
		Save save = Share.get().save;
		if (0 < save.skuDataLength) {
			NetUtility.sendShopBuy_android(gameObject, "responseBuy",
				System.Text.Encoding.UTF8.GetString(save.skuData, 0, save.skuDataLength),
				System.Text.Encoding.UTF8.GetString(save.skuSignature, 0, save.skuSignatureLength));
		}
	}

}
