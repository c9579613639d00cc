/*
 * Runs one play session of the coin-pusher race as a per-frame phase machine and also holds the
 * run's shared parameters. Awake gathers the sibling components and builds the tutorial objects.
 * Start then loads map, race and card data through LoadMapData and SetCardData and calls each
 * component's StartState, and only after that does Update begin dispatching on GamePhase. Each
 * phase handler does one-time setup guarded by IsPhaseInit, then runs timed steps through SubPhase
 * and StartPhaseTime; SetGamePhase resets both. The three end phases are entered only through the
 * public SetGamePhase, since this class never assigns them itself, and ContineuButton jumps back
 * to the phase recorded in LastGamePhase.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using eUseObject = GameEnum.eUseObject;

// ゲーム全体のシーケンス管理を行う
// ゲーム進行用パラメータ管理兼ねる
public class GameState : MonoBehaviour
{
	/// <summary>
	/// Top-level states dispatched by Update: INIT and START_IDLE run the pre-race sequence,
	/// PUSHER_GAME is normal play, the next three are end screens, and TUTORIAL hands every frame
	/// to TutorialState.
	/// </summary>
	public enum GAME_PHASE
	{
		INIT,
		START_IDLE,
		PUSHER_GAME,
		GAME_OVER_COIN,
		GAME_OVER_RACE,
		GAME_CLEAR,
		TUTORIAL
	}
	public GAME_PHASE GamePhase;
	/// <summary>
	/// Phase that was current before the latest SetGamePhase; ContineuButton assigns it back to
	/// GamePhase directly.
	/// </summary>
	public GAME_PHASE LastGamePhase;
	/// <summary>
	/// Cleared by every SetGamePhase and set by a phase handler once its one-time setup has run, so
	/// that setup happens on the first frame of a phase only.
	/// </summary>
	public bool IsPhaseInit;

	// ゲームスタート直前開始直前制御
	public enum START_PHASE
	{
		IDLE,
		SELECT,
		DASH,
		RESULT
	}
	/// <summary>
	/// Steps of the pre-race sequence: IDLE waits for a card choice, SELECT lasts 4 s, DASH lasts
	/// one frame, RESULT waits 0.8 s and then leaves START_IDLE.
	/// </summary>
	public START_PHASE StartPhase;
	/// <summary>
	/// Time.time mark for the step now running; it is shared by the start sequence and the
	/// sub-phase timers of the end phases, and each step resets it when it advances.
	/// </summary>
	float StartPhaseTime;
	/// <summary>
	/// -1 means no card chosen yet; the IDLE step waits for any other value and DASH passes it to
	/// SetPlayerCardSecond. This class only ever resets it to -1.
	/// </summary>
	public int isFirstSelectCard = -1;

	// その他のフェーズ制御
	public enum SUB_PHASE
	{
		PHASE_00,
		PHASE_01_1,
		PHASE_01_2,
		PHASE_02,
		PHASE_03,
		PHASE_04,
		PHASE_05
	}
	/// <summary>
	/// Step inside GAME_OVER_RACE and GAME_CLEAR, reset to PHASE_00 by SetGamePhase; PHASE_03 in
	/// race-over and PHASE_05 in clear do nothing and hold until something else changes the phase.
	/// </summary>
	public SUB_PHASE SubPhase;

	// ゲーム進行で必要なパラメータ
	public int PusherIndex;
	/// <summary>
	/// Copied from Share inside LoadMapData, so it only holds the real value after that call in
	/// Start; Awake must not rely on it.
	/// </summary>
	public bool isPVP;
	public bool isTutorial;
	/// <summary>
	/// Save-file mode, used as the first index into raceDetailTable for non-PVP races.
	/// </summary>
	public int GameMode;
	public bool isPvpStart;

	// 各アクセス用
	[HideInInspector]
	public RaceGameState scRGS;
	[HideInInspector]
	public CoinPusherController scCPC;
	[HideInInspector]
	public Push scPush;
	[HideInInspector]
	public CreateCoin scCreCoin;
	[HideInInspector]
	public Wall scWall;
	[HideInInspector]
	public SoundControl scSound;
	[HideInInspector]
	public ObjectController scObjCtl;
	[HideInInspector]
	public CardGameState scCGS;
	[HideInInspector]
	public Skills scSkill;
	[HideInInspector]
	public OperaSkills scOpeSkill;
	
	[HideInInspector]
	public MONSTER_DATA[] MonsData;
	[HideInInspector]
	public SKILL_DATA[] SkillDataTable;
	[HideInInspector]
	public RACE_DATA raceData;
	[HideInInspector]
	public MainGameButton scMGB;
	[HideInInspector]
	public TutorialState scTuto;
	[HideInInspector]
	public PointGet scPG;

	GameObject objGameOver;
	GameObject objGameClear;
	GameObject objNextButton;
	GameObject objRaceGoalPoint;
	/// <summary>
	/// Five start-result effects, indexed directly by CardGameResult in the RESULT step, so that
	/// value must stay within 0..4.
	/// </summary>
	GameObject[] objStartEffect;
	public GameObject objPointGet;
	/// <summary>
	/// Four skill counter objects filled at the end of Start and hidden together when a race ends.
	/// </summary>
	GameObject[] objSkillBar = new GameObject[4];
	GameObject objBgGray;
	GameObject objBgWhite;
	GameObject objGoalE;
	GameObject objGoalP;
	GameObject objParticleSpeedLineGoal;

	GameObject objEnemyDeck;
	GameObject objGameTime;
	GameObject objMapP;
	GameObject objMapE;
	GameObject objCardBG_goal;
	GameObject objRaceReady;

	Camera cameraUI;
	Camera cameraMain;

    /// <summary>
    /// Holds Update off until Start has loaded all data and fetched every object the phase handlers
    /// use.
    /// </summary>
    bool IsInitEnd = false;
	/// <summary>
	/// Number of 4-second capsule checks made in the clear sequence; after the second check the
	/// clear is forced through.
	/// </summary>
	int ClearCeckCount;

    /// <summary>
    /// Wires up the scene before any Start runs, so isTutorial and the component references are set
    /// before Start reads them.
    /// </summary>
    void Awake()
    {
        GameObject obj = GameObject.Find("__ShareObject");
        // Without the shared object, this only raises the check flag and requests the MainGame
        // scene; everything below is skipped and the component references stay unset.
        if (obj == null)
        {
            Share.get().dataTableManager.ChackStart = true; // 管理データに艇備ジャボなかったらマジ起動のぶ
			Share.get().sceneManager.SetScene("MainGame");
        }
        else
        {
			/// デバッグ用モンスリスト
			GameObject objDeb = (GameObject)Resources.Load("prefab/MainGame/REST");
			// Places the debug monster list under the numeric UI panel.
			RaldanoUtility.clone(objDeb, GameObject.Find("UIRoot(2D)/UICamera/UIAnchor/UIPanel_02_num").transform , true);

			/// 配信用処理
			Application.targetFrameRate = 30;
			Time.timeScale = 1.0f;
			RaldanoUtility.setMultiTouch(true);
			Physics.gravity = new Vector3(0, -50.0f, 0);		// 重力 (デフォルト -10)

			// All of these components are expected on this same GameObject; GetComponent gives
			// null for any that is missing.
			scRGS = GetComponent<RaceGameState>();
			scCPC = GetComponent<CoinPusherController>();
			scPush = GetComponent<Push>();
			scCreCoin = GetComponent<CreateCoin>();
			scWall = GetComponent<Wall>();
			scSound = GetComponent<SoundControl>();
			scObjCtl = GetComponent<ObjectController>();
			scCGS = GetComponent<CardGameState>();
			scSkill = GetComponent<Skills>();
			scOpeSkill = GetComponent<OperaSkills>();
			scMGB = GetComponent<MainGameButton>();
			objPointGet = GameObject.Find("CoinPusher/Collider/Point");
			scPG = objPointGet.GetComponent<PointGet>();

			// オブジェクトコントローラとオブジェクトリストの初期化
			scObjCtl.UseObjectInit();

			// チュートリアル関係がどうか   
			if(Share.get().save.tutorialFlg != 100)
			{
				// Any tutorialFlg other than 100 runs the tutorial; Start and LoadMapData branch
				// on this flag, so it must be decided here.
				isTutorial = true;

				GameObject obj1 = (GameObject)Resources.Load("prefab/TUTORIAL_MAIN");
				Transform parent = scObjCtl.GetUseObject( eUseObject.DIALOG ).transform;
				RaldanoUtility.clone( obj1, parent, true );

				obj1 = (GameObject)Resources.Load("prefab/TUTORIAL_MAINpanel");
				parent = scObjCtl.GetUseObject( eUseObject.pusher_set ).transform;
				RaldanoUtility.clone( obj1, parent, true );

				// Looked up by name after cloning; GameObject.Find gives null if no active object
				// has that name, and GetComponent would then fail.
				scTuto = GameObject.Find("TUTORIAL_MAIN").GetComponent<TutorialState>();
				
				// 透明な壁
				obj1 = (GameObject)Resources.Load( "prefab/MainGame/InvisibleWall" );
				parent = GameObject.Find( "CoinPusher/Collider" ).transform;
				RaldanoUtility.clone( obj1, parent, true );
			}else
			{
				isTutorial = false;
			}
		}
    }

	void Start ()
    {
		/// 初期代入
		int MapID = 1;

		// マップデータを読み込む
		if( Share.get().param.mainGame.deck[0] != null )
		{
			MapID = Share.get().param.mainGame.raceId;
			// Non-positive race IDs fall back to map 1, e.g. raceId 0 gives MapID 1 and raceId 4
			// stays 4.
			MapID = 0 < MapID ? MapID : 1;
		}
		// LoadMapData assigns isPVP, so every isPVP test below depends on this call coming first.
		LoadMapData( MapID );

		// 操作キャラクタのテクスチャー読み込み
		if( isPVP )
		{
			scObjCtl.GetUseObject( eUseObject.opera_chara ).SetActive( false );
			scObjCtl.GetUseObject( eUseObject.capusulRoot ).SetActive( false );
		}else
		{
			UITexture texture;
			texture = scObjCtl.GetUseObject( eUseObject.opera_chara ).GetComponent<UITexture>();
			string name = "operator_" + raceData.OperatorID;
			texture.mainTexture = (Texture2D)Share.get().dataTableManager.texOpera.Load( name );
		}
		
		// Must follow LoadMapData, which fills MonsData, EnemyCardNum and EnemyCards that
		// SetCardData reads.
		SetCardData();

		// 各クラスステート認識準備
		scCPC.StartState();
		// Each component's StartState runs only after map and card data are in place.
		scCGS.StartState();
		scRGS.StartState();
		scWall.StartState();
		scCreCoin.StartState();
		scPush.StartState();
		scSkill.StartState();
		scOpeSkill.StartState();
		scMGB.StartState();
		// チュートリアル用変数を付与
		if(isTutorial)
		{
			scTuto.StartState();
		}

		// ゲームオーバー用ダイアログとレースオーバー
		objGameOver = scObjCtl.GetUseObject( eUseObject.RACE_OVER );
		objGameOver.SetActive( false );

		// ゲームクリア用ダイアログ
		objGameClear = scObjCtl.GetUseObject( eUseObject.RACE_VICTORY );
		objGameClear.SetActive( false );

		objNextButton = scObjCtl.GetUseObject( eUseObject.next_btn );
		objNextButton.SetActive( false );

		// レースオーバー
		objRaceGoalPoint = scObjCtl.GetUseObject( eUseObject.RaceGoalPoint );
		objRaceGoalPoint.SetActive( false );

		// 背景黒色
		objBgGray = scObjCtl.GetUseObject( eUseObject.BgGray );
		objBgGray.SetActive( false );

		// 背景白色
		objBgWhite = scObjCtl.GetUseObject( eUseObject.BgWhite );
		objBgWhite.SetActive( false );

		// ゴール
		objGoalE = scObjCtl.GetUseObject( eUseObject.e_Goal );
		objGoalE.SetActive( false );
		objGoalP = scObjCtl.GetUseObject( eUseObject.p_Goal );
		objGoalP.SetActive( false );

		// ゴールパーティクル
		objParticleSpeedLineGoal = scObjCtl.GetUseObject( eUseObject.ParticleSpeedLineGoal );
		objParticleSpeedLineGoal.SetActive( false );

		// ゴール敵パネル
		objEnemyDeck = scObjCtl.GetUseObject( eUseObject.enemyDeck );
		// タイム表示
		objGameTime = scObjCtl.GetUseObject( eUseObject.GamePlayTime );
		// マップマーク
		objMapP = scObjCtl.GetUseObject( eUseObject.map_p_mark );
		objMapE = scObjCtl.GetUseObject( eUseObject.map_e_mark );

		// マップ下
		if( isPVP )
		{
			objCardBG_goal = scObjCtl.GetUseObject( eUseObject.PVP_CardBG_goal );
		}else
		{
			objCardBG_goal = scObjCtl.GetUseObject( eUseObject.P_CardBG_goal );
		}

		//ゲーム準備中触覚
		objRaceReady = scObjCtl.GetUseObject( eUseObject.RaceReady );
		objRaceReady.SetActive( false );

		// レーススタート
		objStartEffect = scObjCtl.GetUseObjectArray( eUseObject.BAD, 5 );

		// カメラ取得
		cameraUI = scObjCtl.GetUseObject( eUseObject.UICamera ).camera;
		cameraMain = scObjCtl.GetUseObject( eUseObject.MainCamera ).camera;

		if( isPVP )
		{
			isPvpStart = true;
		}

		// All five result effects start hidden; RESULT turns on just the one for the card outcome.
		for( int i = 0; i < 5; ++i ){
			objStartEffect[i].SetActive( false );
		}

		// Removes a leftover StateManager object carried over from an earlier scene, if one
		// exists.
		GameObject obj = GameObject.Find( "StateManager" );
		if( obj != null )
		{
			// 汎用ダサいので破棄
			GameObject.Destroy( obj );
		}

		// 初期化完了
		IsInitEnd = true;
		StartPhaseTime = 0;
		isFirstSelectCard = -1;
		StartPhase = START_PHASE.IDLE;
		ClearCeckCount = 0;

		// レース開始
		if(!isTutorial)
		{
			// The tutorial skips INIT, so it gets no BGM_004 and no automatic player card
			// selection.
			GamePhase = GAME_PHASE.INIT;
		}else
		{
			GamePhase = GAME_PHASE.TUTORIAL;
		}

		// 着手スキルバー
		objSkillBar[ 0 ] = scObjCtl.GetUseObject( eUseObject.CountC );
		objSkillBar[ 1 ] = scObjCtl.GetUseObject( eUseObject.CountCoin );
		objSkillBar[ 2 ] = scObjCtl.GetUseObject( eUseObject.CountT );
		objSkillBar[ 3 ] = scObjCtl.GetUseObject( eUseObject.CountTime );

		print ("Card INIT3 ##############################");
	}

	void Update()
    {
		if( IsInitEnd == false ) {
			return;
		}

		// ゲーム進行
		switch ( GamePhase )
		{
        // INIT switches to START_IDLE within its own call, so it runs for one frame.
        case GAME_PHASE.INIT:
			GamePhaseInit();
			break;

		case GAME_PHASE.START_IDLE:
			GamePhaseIdle();
			break;

		case GAME_PHASE.PUSHER_GAME:
			// CPC管理
			if(!isPVP)
			{
				GamePhasePusherGame();
			}else
			{
				GamePhasePusherGame_Pvp();
			}
			break;

		case GAME_PHASE.GAME_OVER_COIN:
			GamePhaseGameOverCoin();
			// The speed check is made only while an end screen is up, once per frame.
			CheckSpeedHack();
			break;

		case GAME_PHASE.GAME_OVER_RACE:
			GamePhaseGameOverRace();
			CheckSpeedHack();
			break;
			
		case GAME_PHASE.GAME_CLEAR:
			if( isTutorial )
			{
				scTuto.UpdateState();
			}
			GamePhaseGameClear();
			CheckSpeedHack();
			break;

		case GAME_PHASE.TUTORIAL:
			scTuto.UpdateState();
			break;
		}
	}

	/// <summary>
	/// One-frame setup for the pre-race sequence: enables the cards, moves to START_IDLE, starts
	/// BGM outside the tutorial and applies the player's preset card choice.
	/// </summary>
	void GamePhaseInit()
    {
        // カードスタート
        scMGB.EnableCard( true );

        // スタート全体へ
        SetGamePhase(GAME_PHASE.START_IDLE);

		if( !isTutorial )
		{
	        // BGMスタート
	        scSound.SoundPlayBGM( SoundControl.SOUND_LIST_BGM.BGM_004 );
		}

        // 開始直前進行リセット
        StartPhaseTime = Time.time;

		// プレイヤーかーどの固定設定
		scCGS.CardSelect( Share.get().param.mainGame.selectIndexP );

	}


	/// <summary>
	/// Advances START_PHASE once per frame; a step changes only after its wait, measured from
	/// StartPhaseTime, has passed.
	/// </summary>
	void GamePhaseIdle()
    {
		switch( StartPhase )
		{
		case START_PHASE.IDLE:
			objRaceReady.SetActive( true );
			objRaceReady.animation.Play();

			// Leaves IDLE as soon as some other code sets isFirstSelectCard to a card index.
			if( isFirstSelectCard != -1 ){
				StartPhase = START_PHASE.SELECT;
				StartPhaseTime = Time.time;
			}
			break;

		case START_PHASE.SELECT:
			// E.g. SELECT entered at 10.0 s gives way to DASH on the first frame after 14.0 s.
			if( 4.0f < Time.time - StartPhaseTime ){
				StartPhase = START_PHASE.DASH;
				StartPhaseTime = Time.time;
			}
	        break;

		case START_PHASE.DASH:
			// DASH does its work in a single frame: fixes the player's second card, applies coin
			// weights and the start bonus, then allows shooting coins.
			scCGS.SetPlayerCardSecond( isFirstSelectCard );
	        scCPC.CoinWeightUpdate( true );
			scCPC.PusherStartBonus();
			StartPhase = START_PHASE.RESULT;
			StartPhaseTime = Time.time;
			scCreCoin.isShotOK = true;
	        break;

		case START_PHASE.RESULT:
			if( 0.8f < Time.time - StartPhaseTime ){

				// Shows the effect for the card outcome and plays its sound; results 0 and 4 share
				// SE_024.
				objStartEffect[scCGS.CardGameResult].SetActive( true );

				switch( scCGS.CardGameResult )
				{
				case 0:
					scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_024 );
					break;

				case 1:
					scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_023 );
					break;

				case 2:
					scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_022 );
					break;

				case 3:
					scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_025 );
					break;

				case 4:
					scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_024 );
					break;

				}

				if(!isTutorial)
				{
					SetGamePhase( GAME_PHASE.PUSHER_GAME );
				}else
				{
					// In the tutorial, the tutorial state's timer starts here instead of entering
					// normal play.
					scTuto._phaseTimer = Time.time;
					SetGamePhase( GAME_PHASE.TUTORIAL );
				}
			}
			break;
		}

		// Coin creation updates on every frame once the sequence has left IDLE, including the
		// frame that changes phase.
		if( StartPhase != START_PHASE.IDLE )
        {
            scCreCoin.UpdateState();
        }
	}

	/// <summary>
	/// First frame of normal play switches BGM and enables the start button; after that, skills,
	/// operator skills and the pusher controller update in that order each frame.
	/// </summary>
	void GamePhasePusherGame()
    {
		if( IsPhaseInit == false )
		{
			// BGM変更
			scSound.SoundPlayBGM( SoundControl.SOUND_LIST_BGM.BGM_005 );

			IsPhaseInit = true;

			// ボタン
			scMGB.EnableButtonGameStart( true );

		}
        scSkill.UpdateState();
        scOpeSkill.UpdateState();
		scCPC.UpdateState();
	}

	/// <summary>
	/// PVP play has no skill updates; only the pusher controller runs each frame.
	/// </summary>
	void GamePhasePusherGame_Pvp()
    {
		if( IsPhaseInit == false )
		{
			// BGM変更
			scSound.SoundPlayBGM( SoundControl.SOUND_LIST_BGM.BGM_005 );

			IsPhaseInit = true;

			// ボタン
			scMGB.EnableButtonGameStart( true );

		}
		scCPC.UpdateState();
	}
	
	/// <summary>
	/// Coin game-over screen: one-time setup unpauses, stops BGM, pauses the pusher and clears
	/// active skills, then each frame keeps the dialog shown and the tip panel hidden.
	/// </summary>
	void GamePhaseGameOverCoin()
    {
		if( IsPhaseInit == false )
		{
			// A timeScale of 0 means the game is paused, so it is released through the pause
			// button before the dialog shows.
			if( Time.timeScale == 0 )
			{
				scMGB.PauseOffButton();		// pauseがトリガで再生
			}

			// BGM変更
			scSound.SoundPStopBGM();

			// ゲームオーバー
			scMGB.GameOverEnable();

			// 汎用dialog
			scPush.SetStatus( Push.PUSH_STATE.PUSH_PAUSE );
			
			IsPhaseInit = true;
        	scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.JI_012 );
        	objBgGray.SetActive( true );

            // 使用中のスキルを削除
            scSkill.ForcingDeleteSkill();
            scOpeSkill.EffectClose();
		}

		if( objGameOver.activeInHierarchy == false )
		{
			objGameOver.SetActive( true );
		}

		// チュートリアルチェック
		GameObject tobj = scObjCtl.GetUseObject( eUseObject.uiPanelNum );        
		// Hides the tutorial tip on every frame the phase runs, not only on the first.
		GameObject Content = tobj.transform.FindChild( "TIP" ).gameObject;
		Content.SetActive( false );
	}

	/// <summary>
	/// Race-lost sequence: goal effects first, then after 2 s the HUD is hidden, 1 s later the
	/// enemy goal panel shows, and 2 s after that the game-over dialog appears; PHASE_03 then
	/// holds.
	/// </summary>
	void GamePhaseGameOverRace()
    {
		// Called every frame in all sub-phases.
		scCPC.ModifyTimeCounter();
        switch( SubPhase )
		{
		case SUB_PHASE.PHASE_00:
			if( IsPhaseInit == false )
			{
				if( Time.timeScale == 0 )
				{
					scMGB.PauseOffButton();		// pauseがトリガで再生
				}

				// BGM変更
				scSound.SoundPStopBGM();

				// 前半の処理
				objRaceGoalPoint.SetActive( true );
				objRaceGoalPoint.animation.Play();
				
				objParticleSpeedLineGoal.SetActive( true );
				
				scPush.SetStatus( Push.PUSH_STATE.PUSH_PAUSE );
				
				// 親を探して書き換えないと書き換わらない・・・
				objMapP.GetComponent<UISprite>().enabled = false;
				objMapE.GetComponent<UISprite>().enabled = false;
				objCardBG_goal.SetActive( false );

				IsPhaseInit = true;
				StartPhaseTime = Time.time;
				
				scSkill.ForcingDeleteSkill();
                scOpeSkill.EffectClose();
			}

			// アニメが終了してら
			if( objGameOver.activeInHierarchy == false )
			{
				SubPhase = SUB_PHASE.PHASE_01_1;
				StartPhaseTime = Time.time;
			}

			// チュートリアルチェック
			GameObject uiPanelObj = scObjCtl.GetUseObject( eUseObject.uiPanelNum );        
			GameObject objTipsPanel = uiPanelObj.transform.FindChild( "TIP" ).gameObject;
			objTipsPanel.SetActive( false );
			break;        

		case SUB_PHASE.PHASE_01_1:
			if( 2.0f < Time.time - StartPhaseTime )
			{
				objEnemyDeck.SetActive( false );
				objGameTime.SetActive( false );
				objBgWhite.SetActive( true );
					
				// Hides only the skill counters that are still active.
				for( int i = 0; i < objSkillBar.Length; i++ )
				{
					if( objSkillBar[i].activeSelf )
					{
						objSkillBar[i].SetActive( false );
					}
				}
				SubPhase = SUB_PHASE.PHASE_01_2;
				StartPhaseTime = Time.time;
			}
			break;
			
		case SUB_PHASE.PHASE_01_2:
			if( 1.0f < Time.time - StartPhaseTime )
			{                
				scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.JI_012 );

				UITexture texture;
				// Offsets the e_RACE_M_0 texture enum by the selected enemy card index, so the
				// e_RACE_M_n entries must stay contiguous; card index 2 gives e_RACE_M_0 + 2.
				GameEnum.eUseMonsterTexture monster = GameEnum.eUseMonsterTexture.e_RACE_M_0 + (int)scCGS.SelectEnemyCard;
				texture = objGoalE.transform.Find( "GoalEnemyPanel/enemy_texture" ).GetComponent<UITexture>();
				texture.mainTexture = scObjCtl.GetUseMonsterTexture( monster );
				texture.MakePixelPerfect();

				// ダイアログ呼び出し
				objGoalE.SetActive( true );
				
				// 注目用カメラを旅に
				scRGS.isCameraUpdate = false;
				// Stops the race camera following and centres it at full viewport so the goal
				// panel is in view.
				scRGS.cameraRace.transform.localPosition = Vector3.zero;

				scRGS.cameraRace.GetComponent<UIViewport>().fullSize = 1.0f;

				SubPhase = SUB_PHASE.PHASE_02;
				StartPhaseTime = Time.time;
			}
			break;

		case SUB_PHASE.PHASE_02:
			if( 2.0f < Time.time - StartPhaseTime )
			{
				// GameOverダイアログ
				scMGB.GameOverEnable();
				
				// GameOver呼び出し（欠片付与時間）
				objGameOver.SetActive( true );
				
				SubPhase = SUB_PHASE.PHASE_03;
				StartPhaseTime = Time.time;
			}
			break;
		
		// Holds here until ContineuButton or other code changes the phase.
		case SUB_PHASE.PHASE_03:
			break;
			
		default:
			break;
		}
	}


	/// <summary>
	/// Race-won sequence: goal effects, then the clear dialog; after 2 s the HUD is hidden and 1 s
	/// later the player goal panel shows. The pusher then runs until capsules are collected or
	/// forced out, and the next button appears once the egg handling ends.
	/// </summary>
	void GamePhaseGameClear()
    {
		switch( SubPhase )
		{
		case SUB_PHASE.PHASE_00:
			if( IsPhaseInit == false )
			{
				if( Time.timeScale == 0 )
				{
					scMGB.PauseOffButton();		// pauseがトリガで再生
				}
	        	// BGM変更
	        	scSound.SoundPStopBGM();
	            objRaceGoalPoint.SetActive( true );
	            objRaceGoalPoint.animation.Play();
				objParticleSpeedLineGoal.SetActive( true );
				
				// 親を探して書き換えないと書き換わらない・・・
				objMapP.GetComponent<UISprite>().enabled = false;
				objMapE.GetComponent<UISprite>().enabled = false;
				objCardBG_goal.SetActive( false );
				
				scMGB.GameClearEnable();
	        	scPush.SetStatus( Push.PUSH_STATE.PUSH_PAUSE );
	
				IsPhaseInit = true;
				// Play time is stored once, at the moment the clear begins.
				Share.get().param.mainGame.clearTime = scCPC.PlayNowTime;

				scWall.WallChange( 5 );

				StartPhaseTime = Time.time;

                // 使用中のスキルを削除
                scSkill.ForcingDeleteSkill();
                scOpeSkill.EffectClose();
			}

			// アニメが終了してら
            if( objGameClear.activeInHierarchy == false )
			{
				// Hides a game-over dialog if one is still showing, so only the clear dialog stays
				// up.
				if( objGameOver.gameObject.active )
				{
					objGameOver.SetActive( false );
				}
				objGameClear.SetActive( true );
				SubPhase = SUB_PHASE.PHASE_01_1;
				StartPhaseTime = Time.time;
			}

			// チュートリアルチェック
			GameObject tobj = scObjCtl.GetUseObject( eUseObject.uiPanelNum );        
			GameObject Content = tobj.transform.FindChild( "TIP" ).gameObject;
			Content.SetActive( false );
	        break;

		case SUB_PHASE.PHASE_01_1:
			if( 2.0f < Time.time - StartPhaseTime )
			{

				objEnemyDeck.SetActive( false );
				objGameTime.SetActive( false );
				objBgWhite.SetActive( true );
					
				for( int i = 0; i < objSkillBar.Length; i++ )
				{
					if( objSkillBar[i].activeSelf )
					{
						objSkillBar[i].SetActive( false );
					}
				}
				SubPhase = SUB_PHASE.PHASE_01_2;
				StartPhaseTime = Time.time;
			}
			break;

		case SUB_PHASE.PHASE_01_2:
			if( 1.0f < Time.time - StartPhaseTime )
			{
                scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.JI_011 );
                // Started by name; it waits 6 s and then switches to the clear BGM, after the
                // JI_011 sound.
                StartCoroutine( "PlayGameClearBGM" );
                
				// ダイアログ呼び出し
				objGoalP.SetActive( true );

				UITexture texture;
				// Same contiguous-enum rule as the enemy goal panel, applied to p_RACE_M_n and
				// the selected player card.
				GameEnum.eUseMonsterTexture monster = GameEnum.eUseMonsterTexture.p_RACE_M_0 + (int)scCGS.SelectPlayerCard;
				texture = objGoalP.transform.Find( "GoalEnemyPanel/enemy_texture" ).GetComponent<UITexture>();
				texture.mainTexture = scObjCtl.GetUseMonsterTexture( monster );
				texture.MakePixelPerfect();

				// 注目用カメラを旅に
				scRGS.isCameraUpdate = false;
				scRGS.cameraRace.transform.localPosition = Vector3.zero;

				scRGS.cameraRace.GetComponent<UIViewport>().fullSize =1.0f;

				SubPhase = SUB_PHASE.PHASE_02;
				StartPhaseTime = Time.time;
			}
	        break;
        
		case SUB_PHASE.PHASE_02:
			// With a capsule already on the field, StartPhaseTime is not reset, so PHASE_03
			// measures from the PHASE_01_2 mark: entered at T, PHASE_02 passes at T+3 and PHASE_03
			// fires at T+4. Otherwise the pusher resumes with PusherChange(4) and PHASE_03 waits a
			// full 4 s.
			if( 3.0f < Time.time - StartPhaseTime )
			{
				if( scCPC.CheckFieldCapsul() )
				{
					SubPhase = SUB_PHASE.PHASE_03;
				}else
				{
					scPush.SetStatus( Push.PUSH_STATE.PUSH_RESUME );
					scPush.PusherChange( 4 );
					SubPhase = SUB_PHASE.PHASE_03;
					StartPhaseTime = Time.time;
				}
			}
			break;

		case SUB_PHASE.PHASE_03:
			if( 4.0f < Time.time - StartPhaseTime )
			{
				// カプセル判定のために挟みを追加
				ClearCeckCount++;
				// Checks every 4 s: the first check advances only if a capsule is on the field;
				// the second, 8 s in, advances regardless and calls ForciblyGet first.
				if( scCPC.CheckFieldCapsul() || 2 <= ClearCeckCount )	// 情けなし
				{
					// ２回以上になったら問答無用でアウズ
					if( 2 <= ClearCeckCount )
					{
						scPG.ForciblyGet();
					}

					scPush.SetStatus( Push.PUSH_STATE.PUSH_PAUSE );
					SubPhase = SUB_PHASE.PHASE_04;
				}
				StartPhaseTime = Time.time;
			}
			break;

		case SUB_PHASE.PHASE_04:
			// Waits for egg collection to finish before showing the next button; PHASE_05 then
			// holds.
			if( scCPC.CheckGetEggEnd() )
			{	
				// 次へボタン
				objNextButton.SetActive( true );

				SubPhase = SUB_PHASE.PHASE_05;
			}
			break;

		case SUB_PHASE.PHASE_05:
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Frame counter state for fps(): count and t accumulate until a second has passed.
	/// </summary>
	int count = 0;
	float t = 0;
	float fps_num=0;

	void OnGUI()
	{
		fps();
	}

	/// <summary>
	/// Adds each call's deltaTime; once the total reaches 1 s, it stores the call count in fps_num
	/// and starts over.
	/// </summary>
	void fps()
	{
		t += Time.deltaTime;
		count++;
		if (t >= 1.0) {
			// fps取得
			fps_num = count;
			t = 0;
			count = 0;
		}
	}

	IEnumerator PlayGameClearBGM()
	{
		yield return new WaitForSeconds( 6.0f );
		scSound.SoundPlayBGM( SoundControl.SOUND_LIST_BGM.BGM_014 );
	}



	/// <summary>
	/// Records the outgoing phase in LastGamePhase and clears SubPhase and IsPhaseInit, so the new
	/// phase's handler starts at its first step with its one-time setup.
	/// </summary>
	public void SetGamePhase( GAME_PHASE phase )
    {
		// Either way LastGamePhase ends equal to the outgoing phase; the test only skips a
		// redundant assignment.
		if( LastGamePhase != GamePhase )
		{
			LastGamePhase = GamePhase;
		}
        GamePhase = phase;
        SubPhase = SUB_PHASE.PHASE_00;
        IsPhaseInit = false;
	}

	/// <summary>
	/// Fills race length, pusher parameters and enemy cards from the tables in Share, then loads
	/// the three background textures and instantiates the pusher prefab under pusher_set. MapID
	/// indexes raceTable and raceDetailTable, while PVP uses titleId into pvpTable.
	/// </summary>
	void LoadMapData( int MapID )
    {
		GameMode = Share.get().save.gameMode;
		isPVP = Share.get().param.mainGame.isPVP;
		int titleId = Share.get().param.mainGame.titleId;
		
		// スキルデータのロード (0番のみ敵マップのスキル)
		SkillDataTable = Share.get().dataTableManager.skillTable;

		// モンスターデータ確保
		MonsData = Share.get().dataTableManager.monsterTable;

		// レースデータのロード
		if(!isTutorial)
		{
			if( !isPVP )
			{
				raceData = Share.get().dataTableManager.raceTable[ MapID ];
				scRGS.TotalRaceDistance = raceData.TotalDistance;
				// GameMode and MapID must both be valid indexes into raceDetailTable.
				scRGS.raceAdjusts = Share.get().dataTableManager.raceDetailTable[GameMode][MapID].RaceAdjust;

				scCPC.Milestone = raceData.MileStone;
				scCPC.skillMilestone = raceData.skillNum + 1;
				// Cloned so later changes to the pusher's lot table leave the shared table as it
				// is.
				scCPC.ChuckerLotTable = (int[])Share.get().dataTableManager.raceDetailTable[GameMode][MapID].ChuckerLot.Clone();
				scCPC.operaSkillIDs = new int[3];
				scCPC.operaSkillIDs[0] = raceData.OperaSkillID1;
				scCPC.operaSkillIDs[1] = raceData.OperaSkillID2;
				scCPC.operaSkillIDs[2] = raceData.OperaSkillID3;
				int ptn = raceData.skillPattern;
				scCPC.skillPtn = Share.get().dataTableManager.skillPtnTable[ ptn ];
				// The skill pattern comes from skillPtnTable indexed by the race's skillPattern
				// value.
				scCPC.SkillPattarnUpdate( true );
			}else
			{
				// 距離をセッティング
				int sum = 0;
				// PVP race length is the sum of speed × life over non-null enemy cards, e.g.
				// (10×5)+(8×3) = 74.
				MonsterCard[] cards = Share.get().param.mainGame.enemyDeck;
				for (int i = 0; i < cards.Length; ++i)
				{
					if( cards[i] != null )
					{
						sum += ( cards[i].speed * cards[i].life );
					}
				}
				scRGS.TotalRaceDistance = sum;
				// PVP always uses the adjustments at raceDetailTable[1][1], whatever GameMode is.
				scRGS.raceAdjusts = Share.get().dataTableManager.raceDetailTable[1][1].RaceAdjust;

				scCPC.Milestone = Share.get().dataTableManager.pvpTable[titleId].Milestone;
				
				// Lotテーブルをリセット
				scCPC.ChuckerLotTable = (int[])Share.get().dataTableManager.pvpTable[titleId].ChuckerLot.Clone();
				for( int i = 0; i < scCPC.ChuckerLotTable.Length; i++ )
				{
					// This zeroes a copy of the pvpTable entry, which leaves ChuckerLotRandomMax at
					// 0 for PVP.
					scCPC.ChuckerLotTable[i] = 0;
				}
			}
			// The egg maximum equals the number of capsules given in the main-game parameters.
			scCPC.ChuckerEggMaxCnt = Share.get().param.mainGame.capsule.Length;
		}else
		{
			// The tutorial always loads race data the same way as a non-PVP race, even if isPVP is
			// set.
			raceData = Share.get().dataTableManager.raceTable[ MapID ];
			scRGS.TotalRaceDistance = raceData.TotalDistance;
			scRGS.raceAdjusts = Share.get().dataTableManager.raceDetailTable[GameMode][MapID].RaceAdjust;
			scCPC.Milestone = raceData.MileStone;
			scCPC.skillMilestone = raceData.skillNum + 1;
			scCPC.ChuckerLotTable = (int[])Share.get().dataTableManager.raceDetailTable[GameMode][MapID].ChuckerLot.Clone();
			scCPC.operaSkillIDs = new int[3];
			scCPC.operaSkillIDs[0] = raceData.OperaSkillID1;
			scCPC.operaSkillIDs[1] = raceData.OperaSkillID2;
			scCPC.operaSkillIDs[2] = raceData.OperaSkillID3;
			int ptn = raceData.skillPattern;
			scCPC.skillPtn = Share.get().dataTableManager.skillPtnTable[ ptn ];
			scCPC.SkillPattarnUpdate( true );
		}

		// Total weight of the lot table, e.g. {10, 20, 30} gives 60.
		scCPC.ChuckerLotRandomMax = 0;
		for( int i = 0; i < scCPC.ChuckerLotTable.Length; i++ ){
			scCPC.ChuckerLotRandomMax += scCPC.ChuckerLotTable[ i ];
		}

		// 敵カードデータの作成
		scCGS.EnemyCardNum = 0;
		scCGS.EnemyCards = new CARD_BATTLE_DATA[ 5 ];

		// A positive ID in slot 0 means a prepared enemy deck; otherwise a fixed three-monster
		// deck is built. enemyDeck needs at least five entries for the loop below.
		if( 0 < Share.get().param.mainGame.enemyDeck[0].id )
		{
			// ６章で選んだデッキ
			for( int i = 0; i < 5; i++ ){

				// Copies slots in order and stops at the first non-positive ID, so EnemyCardNum
				// counts only the leading filled slots.
				if( 0 < Share.get().param.mainGame.enemyDeck[i].id )
				{
					int id = Share.get().param.mainGame.enemyDeck[i].id;

					scCGS.EnemyCardNum++;
					scCGS.EnemyCards[i] = new CARD_BATTLE_DATA( Share.get().param.mainGame.enemyDeck[i] );
					print( "Enemy=" + id + "  " + scCGS.EnemyCards[i].Element + "  " + MapID );
				}else{
					break;
				}
			}
		}else
		{
			// Fixed MonsData indexes used for the tutorial and debug case.
			int[] SelectMonID = { 2, 215, 269 };			// チュートリアル or デバッグ環境でモンスを選択
			for( int i = 0; i < 3; i++ )
			{
				int number = i + 1;
				scCGS.EnemyCardNum++;
				scCGS.EnemyCards[i] = new CARD_BATTLE_DATA( MonsData[ SelectMonID[i] ] );
				print( "Enemy=" + number + "  " + scCGS.EnemyCards[i].Element + "  " + MapID );
			}
		}

		// 背景読み込み
		string name;
		if( !isPVP )
		{
			// Background texture names are "bg1_", "bg2_" and "bg3_" followed by the map or PVP
			// title's BGID value.
			name = "bg1_" + Share.get().dataTableManager.raceTable[ MapID ].BGID1;
		}else
		{
			name = "bg1_" + Share.get().dataTableManager.pvpTable[ titleId ].BGID1;
		}
        GameObject obj = scObjCtl.GetUseObject( eUseObject._bg00 );
        UITexture texture = obj.GetComponent<UITexture>();
        texture.mainTexture = (Texture2D)Share.get().dataTableManager.texBG.Load( name );
		
		
		
		if( !isPVP )
		{
			name = "bg2_" + Share.get().dataTableManager.raceTable[ MapID ].BGID2;
		}else
		{
			name = "bg2_" + Share.get().dataTableManager.pvpTable[ titleId ].BGID2;
		}
        obj = scObjCtl.GetUseObject( eUseObject._bg01 );
        texture = obj.GetComponent<UITexture>();
        texture.mainTexture = (Texture2D)Share.get().dataTableManager.texBG.Load( name );
		
		
		if( !isPVP )
		{
			name = "bg3_" + Share.get().dataTableManager.raceTable[ MapID ].BGID3;
		}else
		{
			name = "bg3_" + Share.get().dataTableManager.pvpTable[ titleId ].BGID3;
		}
        obj = scObjCtl.GetUseObject( eUseObject._bg02 );
        texture = obj.GetComponent<UITexture>();
        texture.mainTexture = (Texture2D)Share.get().dataTableManager.texBG.Load( name );


		// コインプッシャー読み込み
		if( !isPVP )
		{
			PusherIndex = Share.get().dataTableManager.raceTable[ MapID ].PusherID;
		}else
		{
			PusherIndex = Share.get().dataTableManager.pvpTable[ titleId ].PusherID;
		}
        // 不用意な条文分岐は無駄
        int enumNum = (int)GameEnum.eUsePrefab.p_set01 + (PusherIndex - 1);	// 番号から、使用しているprefabのみに抽出
        obj = scObjCtl.GetUseObject( (GameEnum.eUsePrefab)enumNum );

		GameObject clone = (GameObject)UnityEngine.Object.Instantiate( obj );
		GameObject obj_set = GameObject.Find( "pusher_set" );
		// 位置補正
		Vector3 tmpPos = clone.transform.localPosition;
		Vector3 tmpScale = clone.transform.localScale;
		clone.transform.parent = obj_set.transform;
		clone.transform.localScale = tmpScale;
		clone.transform.localPosition = tmpPos;
		clone.name = "p_set0" + PusherIndex.ToString();

		if( isPVP )
		{
			// PVP hides the chacker_set child of the new pusher.
			obj_set.transform.Find( "p_set0" + PusherIndex.ToString() ).FindChild( "chacker_set" ).gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Builds PlayerCards, then lays out ten three-digit monster IDs, enemies in slots 0–4 and the
	/// player in 5–9, for the monster texture set-up. Relies on MonsData and the enemy cards loaded
	/// by LoadMapData.
	/// </summary>
	void SetCardData()
    {
		//		プレイヤーカード作成

		if( Share.get().param.mainGame.deck[0].id <= 0 )
        {
        	//  デフォルトで内部でデッキ読み込み
			scCGS.PlayerCards = new CARD_BATTLE_DATA[scCGS.PlayerCardNum];
			for(int n = 0 ; n < scCGS.PlayerCardNum ; n++ )
			{
                // The integer Random.Range excludes its upper bound, so this picks MonsData index
                // 1 through 361.
                int rand = UnityEngine.Random.Range( 1, 362 );
				print( "CardIndex=" + rand ); 
				scCGS.PlayerCards[n] = new CARD_BATTLE_DATA( MonsData[ rand ] );
			}
			
		}else
		{
        	//  オブジェクト育成モードでデッキ編成して読み込み
			scCGS.PlayerCards = new CARD_BATTLE_DATA[scCGS.PlayerCardNum];
			for(int n = 0 ; n < scCGS.PlayerCardNum ; n++ )
			{
				int index = Share.get().param.mainGame.deck[n].id;
				if( 0 < index )
				{
					scCGS.PlayerCards[n] = new CARD_BATTLE_DATA( Share.get().param.mainGame.deck[n] );
				}else
				{
					// Empty deck slots get MonsData[0].
					scCGS.PlayerCards[n] = new CARD_BATTLE_DATA( MonsData[0] );
				}
				print( "CardIndex=" + index ); 
			}
		}

		// プレイヤーと敵の文字列IDを３桁整形(文字数減らす)
		string[] TexName = new string[10];

		// 敵の文字列
		for( int i = 0; i < 5; i++ ){
			// 存在している分
			if( i < scCGS.EnemyCardNum )
			{
				// Left-pads to three digits, e.g. ID 7 becomes "007" and ID 123 stays "123";
				// unused slots get "000".
				string monster = scCGS.EnemyCards[i].MonsterID.ToString();
				int num = 3 - monster.Length;
				for( int j = 0; j < num; j++ )
				{
					monster = "0" + monster;
				}
				TexName[i] = monster;
			}else
			{
				TexName[i] = "000";
			}
		}

		// プレイヤーの文字列
		for( int i = 5; i < 10; i++ ){
			// 存在している分
			if( i < scCGS.PlayerCardNum + 5 )
			{
				string monster = scCGS.PlayerCards[ i - 5 ].MonsterID.ToString();
				int num = 3 - monster.Length;
				for( int j = 0; j < num; j++ )
				{
					monster = "0" + monster;
				}
				TexName[i] = monster;
			}else
			{
				TexName[i] = "000";
			}
		}

        // モンスター画像戦闘中切り替え (TexNameを渡す)
        scObjCtl.UseMonsterTextureInit( TexName );
	}



	// ゲームオーバー画面からのコンテニューボタン
	public void ContineuButton()
    {
		// Continue from either game-over screen: resets the race, pusher and coin state, closes
		// the dialogs, resumes the pusher and restarts play BGM.
		scRGS.GameContineu();
		scCPC.GameContineu();
		scCreCoin.GameContineu();
		objGameOver.SetActive( false );

		objRaceGoalPoint.SetActive( false );
		
		scPush.SetStatus( Push.PUSH_STATE.PUSH_RESUME );
		scSound.SoundPlayBGM( SoundControl.SOUND_LIST_BGM.BGM_005 );

		// After a race loss, restores the HUD hidden by the race-over sequence and puts the racers
		// back; the camera is restored after a 1 s delay.
		if( GamePhase == GAME_PHASE.GAME_OVER_RACE )
		{
			// レース中コンテニュー
			objParticleSpeedLineGoal.SetActive( false );
			objEnemyDeck.SetActive( true );
			objGameTime.SetActive( true );
			objBgWhite.SetActive( false );
			objMapP.GetComponent<UISprite>().enabled = true;
			objMapE.GetComponent<UISprite>().enabled = true;
			objCardBG_goal.SetActive( true );

			scRGS.SetContinuePosition();		// オーバー時には２つとも０になるので戻す必要ある

			StartCoroutine( "DelayContinue" );
		}else
		{
			// Fades the gray backdrop and deactivates it 1 s later.
			objBgGray.GetComponent<TweenAlpha>().Toggle();
			RaldanoUtility.SetActiveDelay( this, objBgGray, 1.0f, false );
		}

		// Assigns the phase directly instead of using SetGamePhase, so IsPhaseInit stays true and
		// the play phase's one-time block is skipped; this method plays BGM_005 itself for that
		// reason.
		GamePhase = LastGamePhase;
	}

	/// <summary>
	/// Hides the enemy goal panel and returns the race camera to following, one second after a race
	/// continue.
	/// </summary>
	IEnumerator DelayContinue()
    {
		yield return new WaitForSeconds( 1.0f );

		objGoalE.SetActive( false );
		scRGS.isCameraUpdate = true;
	}



	// スクリーン座標をUIについて変換
	public Vector3 GetMainToUIPositon( Vector3 pos )
    {
		// Projects a world point through the main camera to screen space, then back into UI world
		// space, so UI elements can be placed over 3D objects.
		pos = cameraMain.WorldToScreenPoint( pos );
		pos = cameraUI.ScreenToWorldPoint( pos );

		return pos;
	}


	/// <summary>
	/// Two rows of five integers, filled by CreatelDummyDataTable.
	/// </summary>
	int[][] DummyTable;

	float[] DummyTable2 = new float[5];

	/// <summary>
	/// Reads DummyTable.csv from StreamingAssets as Shift-JIS into DummyTable and DummyTable2; the
	/// first line is read before the loop and not parsed.
	/// </summary>
	void CreatelDummyDataTable()
    {
		//ファイル読み込みだった
		
		string url = Application.streamingAssetsPath + "/DummyTable.csv";

		DummyTable = new int[2][];
		for( int i = 0; i < 2; i++ ){
			DummyTable[i] = new int[5];
		}

		StreamReader sr = new StreamReader( url, Encoding.GetEncoding( "shift_jis" ) );

		string line = sr.ReadLine();

		while( sr.Peek () >= 0 )
		{
			line = sr.ReadLine();
			line = sr.ReadLine();
			string[] values = line.Split( ',' );
			
			for ( int i = 0; i < values.Length; ++i )
			{
				if( values[i] != null )
				{
					// Columns 0–9 alternate between the two rows: even columns go to row 0 and odd
					// ones to row 1 at position column/2, e.g. column 5 goes to DummyTable[1][2].
					// Columns 10–14 fill DummyTable2.
					switch( i )
					{
					case 0:
						DummyTable[0][0] = int.Parse( values[i] );
						break;
						
					case 1:
						DummyTable[1][0] = int.Parse( values[i] );
						break;

					case 2:
						DummyTable[0][1] = int.Parse( values[i] );
						break;
						
					case 3:
						DummyTable[1][1] = int.Parse( values[i] );
						break;

					case 4:
						DummyTable[0][2] = int.Parse( values[i] );
						break;
						
					case 5:
						DummyTable[1][2] = int.Parse( values[i] );
						break;

					case 6:
						DummyTable[0][3] = int.Parse( values[i] );
						break;
						
					case 7:
						DummyTable[1][3] = int.Parse( values[i] );
						break;
						
					case 8:
						DummyTable[0][4] = int.Parse( values[i] );
						break;
						
					case 9:
						DummyTable[1][4] = int.Parse( values[i] );
						break;
					case 10:
						DummyTable2[0] = float.Parse( values[i] );
						break;
						
					case 11:
						DummyTable2[1] = float.Parse( values[i] );
						break;
						
					case 12:
						DummyTable2[2] = float.Parse( values[i] );
						break;
						
					case 13:
						DummyTable2[3] = float.Parse( values[i] );
						break;
						
					case 14:
						DummyTable2[4] = float.Parse( values[i] );
						break;
					}
				}
			}
		}
    }

    /// <summary>
    /// Acts only when the anti-cheat manager reports detection and has not yet raised a warning; it
    /// then hands the dialog component to the manager for display.
    /// </summary>
    public void CheckSpeedHack()
    {
    	if( Share.get().antiCheatManager.isSpeedHackDetect == false || Share.get().antiCheatManager.isSpeedHackWarning == true )
    	{
    		return;
    	}

		// Looks up Dialog_base under the shared dialog object to supply its Dialog component.
		GameObject baseUI = ((GameObject)scObjCtl.GetUseObject( eUseObject.DIALOG ).transform.FindChild( "Dialog_base" ).gameObject);
        if( baseUI != null )
        {
            Dialog dialogComp = baseUI.GetComponent<Dialog>();
            Share.get().antiCheatManager.SetWarningDialog( dialogComp );
        }
    }
}
