/*
 * Runs the coin-pusher play field. StartState first caches the sibling controllers held by the
 * GameState object, fetches prefabs and materials, lays out the opening coin tower and zeroes the
 * counters; PusherStartBonus then switches to PLAY and queues a starting bonus. ChuckerLot draws
 * what a chucker hit yields and ChuckerCoinCount turns that result into queued counts and lists.
 * While the phase is PLAY, Update drains those queues by instantiating objects under CoinParent
 * and runs the magnet and black-hole pulls. UpdateState advances race milestones that swap the
 * enemy or fire a skill, keeps the play timer and runs the fever countdown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameEnum;

public class CoinPusherController : MonoBehaviour {
	
	
	/*****    ゲーム中の状態保持定義    *****/	
	#region MEMBER_FUNC
	static Dictionary<string, int> ob;
	/// <summary>コインプッシャーの状態一覧 </summary>
	public enum PUSHER_PHASE : int {
	   /// <summary>初期化状態 </summary>
		INIT = 0,
	   /// <summary>ゲーム進行中 </summary>
		PLAY,
	   /// <summary>リザルト中 </summary>
		RESULT,
	};
	/// <summary>エッグの情報を格納するクラス </summary>
	public class EGG_INFO {
		public int		index;
		public int		monsterID;
		/// <summary>
		/// PlayGetAnimationUpdate treats values below 4 as a monster card. It treats values from 4
		/// up as items and indexes its seven item icons with rare - 4, so 4 to 10 are the usable
		/// item values.
		/// </summary>
		public int		rare;
		/// <summary>コンストラクタ </summary>
		/// <param name="arg0">idx</param>
		/// <param name="arg1">キャラクタID</param>
		/// <param name="arg2">レアリティ</param>
		public EGG_INFO(int arg0=0, int arg1=0, int arg2=0) {
			index     = arg0;		// idx
			monsterID = arg1;		// キャラクタID
			rare      = arg2;		// レアリティ
		}
	};
	/// <summary>スキルコインの情報を格納するクラス </summary>
	public struct SKILL_COIN
	{
		/// <summary>生成するコインの数 </summary>
		public int CoinNum;
		/// <summary>生成するコインの種類 </summary>
		public int CoinIndex;
	};
	#endregion
	
	
	/****************************************/
	/**********    公開パラメータ    <<**********/
	#region PUBLIC_PARAM
	/// <summary>累計コインの取得量 </summary>
	[HideInInspector] public int      total_coin_in;
	/// <summary>
	/// PusherStartBonus resets these totals to zero together with total_coin_in; this class only
	/// ever resets them.
	/// </summary>
	public int total_chacker_in;
	public int total_coin_out;
	public int total_cube_out;
	public int total_skill_out;
	public int total_fever_out;
	public int total_change_cnt;
	/// <summary>
	/// Set to INIT by StartState and to PLAY by PusherStartBonus. Update generates items only in
	/// PLAY, and ChuckerCoinCount drops results that arrive in any other phase.
	/// </summary>
	public PUSHER_PHASE GamePhase;
	
	// プレハブ類
	[HideInInspector] public GameObject	coinPrefab = null;	// ベースとなるプレハブを保持。コピーして使用する

	// ゲームオブジェクト
	[HideInInspector] public GameObject	CoinParent = null;	// 生成したコインを格納する親オブジェクト
	#endregion
	/**********    公開パラメータ    >>**********/
	/****************************************/
	
	
	/****************************************/
	/********    スキルガチャ関連    <<********/
	#region SKILLGACHA
	/// <summary>スキルガチャ（出現率情報)</summary>
	[HideInInspector] public SKILL_PATTERN_DATA skillPtn;
	/// <summary>スキルガチャ（出現率計算の分母） </summary>
	[HideInInspector] public int skillRandomMax;
	/// <summary>スキルガチャ（パターン変更用フラグ） </summary>
	[HideInInspector] public bool skillPtnSecondFlag;
	#endregion
	/********    スキルガチャ関連    >>********/
	/****************************************/
	
	/****************************************/
	/********    画像や数値の定義    <<********/
	#region FIELD_PARAM
	public   bool    IsGameEnd;
	public   bool    isAutoTime;
	/// <summary>
	/// Seconds of play with cut-in pauses left out. UpdateState derives it from StartTime; during a
	/// cut-in it moves StartTime forward instead, so the paused span is not counted.
	/// </summary>
	[HideInInspector] public float PlayNowTime = 0;
	float StartTime;
	/// <summary>
	/// Index into CoinMaterial, used whenever ChangeCoinMaterial is given -1. CoinWeightUpdate sets
	/// it to 0 to 3 from the card game result.
	/// </summary>
	public int CoinMaterialIndex;
	Material[] CoinMaterial;


	/// <summary>
	/// Four egg prefabs. MakeEggItem picks index 0 to 3 from the egg color of the monster's rarity.
	/// </summary>
	protected GameObject[]	EggPrefab = null;	// 生成対象となるプレハブを保持。コピーして使用する
	/// <summary>
	/// Five cube prefabs. MakeCubeItem indexes them with the values queued in ChuckerCubeCnt, which
	/// this class fills only with 1 to 3.
	/// </summary>
	protected GameObject[]	CubePrefab = null;	// 生成対象となるプレハブを保持。コピーして使用する
	/// <summary>
	/// Five sphere prefabs, indexed by the 0 to 4 values that are queued in SkillSphereCnt.
	/// </summary>
	protected GameObject[]	SkillSphere = null;	// 生成対象となるプレハブを保持。コピーして使用する
	/// <summary>
	/// StartState loads each item-egg prefab by resource path. Each one is dropped by
	/// MakeTicketItem, MakeUpgradeItem or MakeEvolutionItem while its matching Chucker counter is
	/// above zero.
	/// </summary>
	protected GameObject EggTicketPrefab;		/* ここからアイテム詰め */
	protected GameObject EggUpgrade1Prefab;
	protected GameObject EggUpgrade2Prefab;
	protected GameObject EggUpgrade3Prefab;
	protected GameObject EggEvolution1Prefab;
	protected GameObject EggEvolution2Prefab;
	protected GameObject EggEvolution3Prefab;	/* ここまで */

	protected GameObject	objGetEgg = null;	// エッグ取得演出用オブジェクト
	protected GameObject	objGetBox = null;	// 宝箱取得演出用オブジェクト
	protected GameObject    objItemDropParent = null;
	protected GameObject    objCoinDropParent = null;
	protected GameObject    objFEVER = null;
	protected GameObject    prefabTresure = null;
	protected GameObject    objShooterOption = null;
	protected GameObject	objCARD_OPEN = null;

	protected UITexture	texEggCard = null;				// エッグ取得演出時の取得エッグカード

	/// <summary>
	/// Once ChuckerLot has drawn this many capsules, it removes the capsule weight from the lottery
	/// so no further capsules can be drawn.
	/// </summary>
	public int ChuckerEggMaxCnt = 10;
	/// <summary>
	/// Counts capsule results drawn by ChuckerLot. This is counted at draw time, not when the
	/// capsule drops.
	/// </summary>
	int ChuckerEggCnt = 0;
	/// <summary>
	/// Capsules waiting to drop. ChuckerCoinCount raises it and MakeEggItem lowers it by one per
	/// drop.
	/// </summary>
	public int ChuckerEggStockCnt = 0;
	/// <summary>
	/// Only ever increases. It indexes mainGame.capsuleItem, so the nth dropped egg uses the nth
	/// capsule entry.
	/// </summary>
	public int ChuckerEggCreateCnt = 0;
	/// <summary>
	/// Pending treasure drops, raised by a FEVER chucker result and consumed by MakeKeyItem.
	/// </summary>
	public int ChuckerKeyCnt = 0;
	/// <summary>
	/// Coins waiting to fall. makeBonusCoin drops one every second call.
	/// </summary>
	public int ChuckerCoinCnt = 0;
	public int ChuckerTicketCount;			/* ここからアイテム詰め */
	public int ChuckerUpgrade1Count;
	public int ChuckerUpgrade2Count;
	public int ChuckerUpgrade3Count;
	public int ChuckerEvolution1Count;
	public int ChuckerEvolution2Count;
	public int ChuckerEvolution3Count;		/* ここまで */
	/// <summary>
	/// Lottery weights indexed by the numeric value of RACE_DETAIL_DATA.CHACKER. ChuckerLot walks
	/// their running sum.
	/// </summary>
	public int[] ChuckerLotTable;
	/// <summary>
	/// Upper bound for the Random.Range draw in ChuckerLot. It is lowered by the capsule weight
	/// when capsules are removed, so it keeps matching the table.
	/// </summary>
	public int ChuckerLotRandomMax;
	public int BoxGetCount = 0;

	/// <summary>
	/// Number of enemy milestones across the race. UpdateState checks TotalRaceDistance *
	/// MilestoneCount / Milestone against the enemy distance.
	/// </summary>
	[HideInInspector] public int Milestone = 1; // マスターデーターのため除算をしないよう計算後の値にしている
	/// <summary>
	/// Number of the next enemy milestone. It starts at 1 and is reset to 1 by StartState and
	/// GameContineu.
	/// </summary>
	int MilestoneCount = 1;
	/// <summary>
	/// Enemy distance at the last check, so milestone checks run only on frames where that distance
	/// changed.
	/// </summary>
	int LastEnemyDistance = 0;
	/// <summary>
	/// Same role as Milestone, but for the player's distance. It also sets when the skill weights
	/// switch, which happens after more than half of these milestones.
	/// </summary>
	[HideInInspector] public int skillMilestone = 1; // マスターデーターのため除算をしないよう計算後の値にしている
	int MilestoneCountP = 1;
	int LastPlayerDistance = 0;
	/// <summary>
	/// Skill IDs for the three slots of the weighted skill draw. A zero slot fires nothing.
	/// </summary>
	[HideInInspector] public int[] operaSkillIDs = new int[3];
	int testSkill;
	
	NumberFont fontGamePlayTime;
	NumberFont fontTimeCount;
	/// <summary>
	/// Time.time at which the current fever countdown began. Moving it forward lengthens the
	/// remaining fever time.
	/// </summary>
	float timeCounter=0;
	/// <summary>獲得したエッグの情報。RESULT時OpenToolWindowに渡す </summary>
	[HideInInspector] public List<EGG_INFO>		EggGetCnt = new List<EGG_INFO>();
	/// <summary>獲得したBOXの情報。RESULT時OpenToolWindowに渡す </summary>
	[HideInInspector] public ArrayList		BoxGetCnt = new ArrayList();
	/// <summary>
	/// Seconds without a shot before the enemy shooter fires by itself. StartState overwrites the
	/// default with the "Idle_time" config value.
	/// </summary>
	float _idleTime = 1.0f;
	/// <summary>
	/// Eggs shown as collected. InvokeSetEggNum raises it once per finished get animation.
	/// </summary>
	public NumberFont fontEgg;
	
	/// <summary>
	/// FIFO of boxed cube prefab indices. MakeCubeItem removes the head entry.
	/// </summary>
	public ArrayList ChuckerCubeCnt = new ArrayList();
	
	/// <summary>
	/// FIFO of boxed sphere indices 0 to 4, filled by chucker SKILL results and by enemy
	/// milestones.
	/// </summary>
	public ArrayList SkillSphereCnt = new ArrayList();
	
	#endregion
	/********    画像や数値の定義    >>********/
	/****************************************/
	
	/****************************************/
	/**********    スクリプトList    <<**********/
	#region SCRIPT_LIST
	GameState scGS;			//ゲーム全体ステート
	CreateCoin scCreCoin;	//プレイヤーの発射ステート
	ObjectController scObjCtl;
	SoundControl scSound;	//サウンド再生ステート
	RaceGameState scRGS;	//レースゲームステート
	CardGameState scCGS;	//カードゲームステート
	Push scPush;			//手前プッシャ
	Skills scSkill;			//スキル
	
	/// <summary>
	/// Queue of boxed SKILL_COIN entries. makeSkillCoin drops one coin of the head entry every
	/// second call until that entry's count runs out.
	/// </summary>
	public ArrayList listSkillCoin = new ArrayList();
	
	OperaSkills scOpeSkill = null;
	#endregion
	/**********    スクリプトList    >>**********/
	/****************************************/
	
	/****************************************/
	/**********    初期化処理    <<**********/
	#region INIT
	/// 初期化
	public void StartState () {
		//スクリプト取得
		GameState scGameState = GameObject.Find ("ScriptObject").GetComponent <GameState> ();
		// Every controller is taken from the one GameState instance, so all other methods depend
		// on StartState having run first.
		scCreCoin = scGameState.scCreCoin;
		scPush  = scGameState.scPush;
		scSound = scGameState.scSound;
		scObjCtl = scGameState.scObjCtl;
		scRGS = scGameState.scRGS;
		scCGS = scGameState.scCGS;
		scSkill = scGameState.scSkill;
		scGS = scGameState;
		scOpeSkill = scGS.scOpeSkill;

		//画面構成カメラから画像やオブジェクトを取得
		EggPrefab = scObjCtl.GetUseObjectArray(eUsePrefab.MEG_eggA,4);
		CubePrefab  = scObjCtl.GetUseObjectArray(eUsePrefab.cube0,5);
		coinPrefab = scObjCtl.GetUseObject(eUsePrefab.coin_model_0);
		SkillSphere = scObjCtl.GetUseObjectArray(eUsePrefab.ball00,5);
		prefabTresure = scObjCtl.GetUseObject(eUsePrefab.tresure_0);

		CoinParent = scObjCtl.GetUseObject(eUseObject.coinAll);
		objItemDropParent = scObjCtl.GetUseObject(eUseObject.item_out);
		objCoinDropParent = scObjCtl.GetUseObject(eUseObject.coin_out);
		objShooterOption = scObjCtl.GetUseObject( eUseObject.shooter_op );
		// The shooter option, egg-get, fever and card-open displays start hidden. The fever code
		// and the egg animation code show them again.
		objShooterOption.SetActive ( false );
		objGetEgg = scObjCtl.GetUseObject(eUseObject.EGG_GET);
		objGetEgg.SetActive(false);
		objFEVER  = scObjCtl.GetUseObject(eUseObject.FEVER);
		objFEVER.SetActive(false);
		objCARD_OPEN = scObjCtl.GetUseObject(eUseObject.CARD_OPEN);
		objCARD_OPEN.SetActive(false);
		texEggCard = scObjCtl.GetUseObject(eUseObject.eggCard).GetComponent<UITexture>();

		fontEgg = scObjCtl.GetUseObject(eUseObject.cap_num).GetComponent<NumberFont>();
		fontEgg.Value = 0;
		fontTimeCount = scObjCtl.GetUseObject(eUseObject.time_num).GetComponent<NumberFont>();
		fontTimeCount.gameObject.SetActive(false);
		fontGamePlayTime = scObjCtl.GetUseObject(eUseObject.GamePlayTime).GetComponent<NumberFont>();
		fontGamePlayTime.Value = 0;
		// The tutorial hides the play timer but still updates its value.
		if(scGameState.isTutorial)
		{
			fontGamePlayTime.gameObject.SetActive(false);
		}

		// Seven coin materials, 0 to 6, which match the coin_0 to coin_6 child names that
		// ChangeCoinMaterial rewrites.
		CoinMaterial = scObjCtl.GetUseMaterialArray(eUseMaterial.coin0, 7);
		
		EggTicketPrefab = (GameObject)Resources.Load("prefab/MainGame/MEG_eggK");
		EggUpgrade1Prefab = (GameObject)Resources.Load("prefab/MainGame/MEG_eggQ");
		EggUpgrade2Prefab = (GameObject)Resources.Load("prefab/MainGame/MEG_eggP");
		EggUpgrade3Prefab = (GameObject)Resources.Load("prefab/MainGame/MEG_eggO");
		EggEvolution1Prefab = (GameObject)Resources.Load("prefab/MainGame/MEG_eggN");
		EggEvolution2Prefab = (GameObject)Resources.Load("prefab/MainGame/MEG_eggM");
		EggEvolution3Prefab = (GameObject)Resources.Load("prefab/MainGame/MEG_eggL");
		
		//ゲーム用の各変数初期化
		MakeFirstCoin();
		// These resets run after MakeFirstCoin has built the tower. That call needs coinPrefab,
		// CoinParent and CoinMaterial, so it must stay below their lookups.
		GamePhase = PUSHER_PHASE.INIT;
		IsGameEnd = false;
		ChuckerCoinCnt = 0;
		ChuckerEggCreateCnt = 0;
		ChuckerEggCnt = 0;
		ChuckerEggStockCnt = 0;
		ChuckerKeyCnt = 0;
		ChuckerTicketCount = 0;			/* ここからアイテム詰め */
		ChuckerUpgrade1Count = 0;
		ChuckerUpgrade2Count = 0;
		ChuckerUpgrade3Count = 0;
		ChuckerEvolution1Count = 0;
		ChuckerEvolution2Count = 0;
		ChuckerEvolution3Count = 0;		/* ここまで */
		CoinMaterialIndex = 0;
		// Both milestone counters restart at 1, so the first threshold is one share of the race
		// distance.
		MilestoneCount    = 1;
		MilestoneCountP   = 1;
		BoxGetCount = 0;
		BigCoinCnt = 0;
		timeCounter = 0;
		LastEnemyDistance = 0;
		skillPtnSecondFlag = false;
		_idleTime = Share.get().dataTableManager.GetConfigData_Float("Idle_time");

		// Clearing the queues keeps items left from an earlier game from dropping in this one.
		ChuckerCubeCnt.Clear();
		EggGetCnt.Clear();
		BoxGetCnt.Clear();
		listSkillCoin.Clear();
	}
	#endregion
	/**********    初期化処理    >>**********/
	/****************************************/
	
	
	
	/****************************************/
	/**********    Unityフレーム処理    <<**********/
	#region FRAME_FUNC
	/// Update
	void Update () {
		// ゲームプレイ中であればアイテム生成を行う
		if( GamePhase == PUSHER_PHASE.PLAY ) {

			#region CHUCKER_ITEM
			// Each generator spawns at most one object per queue per call. Coins wait 2 calls,
			// cubes and spheres 5, and big coins 30, so queued items fall over many frames instead
			// of all at once.
			makeBonusCoin();
			makeSkillCoin();
			makeBigCoin();
			MakeEggItem();

			/* ここからアイテム詰め */
			MakeTicketItem();
			MakeUpgradeItem();
			MakeEvolutionItem();
			/* ここまで */

			MakeCubeItem();
			MakeSkillItem();
			MakeKeyItem();
			#endregion

			// 取得したエッグのアニメーションチェック
			PlayGetAnimationUpdate();
			
			// Both pulls act only while their flag is set and clear the flag themselves after a
			// fixed time.
			CoinMagnetis();
			BlackHoleUpdate();
		}

	}
	public void GameContineu()
	{
		// Restarts the enemy milestone thresholds from the first share of the race;
		// LastEnemyDistance is left as it is.
		MilestoneCount = 1;
	}
	
	#region FUNC_TIME_COUNTER
	/// タイムカウンターの時間を修正
	public void ModifyTimeCounter() {
		//残り時間が0以下になるとタイムの減算をストップする
		if (fontTimeCount.Value > 0) {
			// The fever countdown shows fFeverTime - (Time.time - timeCounter). Pushing
			// timeCounter forward by the frame time keeps the shown value from dropping this
			// frame.
			timeCounter += Time.deltaTime;
		}
	}

	public void InsertFeaver( ) {
		// Restarts the fever countdown from now, using the formula that UpdateState applies to
		// timeCounter.
		timeCounter = Time.time;
	}
	#endregion
	
	public void UpdateState() {
		// The shooter and the front pusher are advanced before anything that reads the last shot
		// time or race distances.
		scCreCoin.UpdateState();
		scPush.UpdateState();

		// 一定時間動作させない時放置したと判定して自動でぶつけてくれる機能
		if( _idleTime < Time.time - scCreCoin.GetLastShotTime() ) {
			// This fires when more than _idleTime seconds have passed since the last shot. With
			// 1.0 and a last shot at 10.0, it fires on frames after Time.time 11.0.
			scCreCoin.EnemyShotRandom();
			scCreCoin.CoinShotSetEnemySpeed();
		}

		if(LastEnemyDistance != scRGS.EnemyDistance)
		{
			// Multiplying before dividing keeps the integer math exact. With a total of 1000 and
			// Milestone 4, the thresholds are 250, 500 and 750; at most one milestone is taken per
			// distance change, even if the distance jumps past two.
			int dis = scRGS.TotalRaceDistance * MilestoneCount / Milestone;
			if(dis < scRGS.EnemyDistance)
			{
				// When ChangeDisableFlag_e blocks the swap, MilestoneCount still advances, so that
				// threshold is used up without an enemy change.
				if(!scSkill.ChangeDisableFlag_e)
				{
					ChangeEnemyRandom();
					if(!Share.get().param.mainGame.isPVP)
					{
						// Outside PVP, each enemy milestone also queues a random sphere, 0 to 4,
						// for MakeSkillItem.
						int sphereIndex = Random.Range(0,5); // 敵がキーを投入
						SkillSphereCnt.Add(sphereIndex);
					}
				}
				MilestoneCount++;
			}
			LastEnemyDistance = scRGS.EnemyDistance;
		}
		
		// This check reads scGS.isPVP, while the enemy path above reads mainGame.isPVP. In PVP no
		// player skill milestones run.
		if(!scGS.isPVP && LastPlayerDistance != scRGS.PlayerDistance)
		{
			int dis = scRGS.TotalRaceDistance * MilestoneCountP / skillMilestone;
			if(dis < scRGS.PlayerDistance)
			{
				// Weighted pick over the three slots, using the first or second weight set. With
				// weights 50, 30 and 20 and a maximum of 100: r=10 gives slot 0, r=60 gives slot
				// 1, r=95 gives slot 2. If r never falls below the running sum, ox stays 0.
				int r = Random.Range(0,skillRandomMax);
				int p = 0;
				int ox = 0;
				for(int i=0;i<3;i++)
				{
					if(!skillPtnSecondFlag)
					{
						p += skillPtn.firstSkill[i];
					}
					else
					{
						p += skillPtn.secondSkill[i];
					}
					
					if(r < p)
					{
						ox = i;
						break;
					}
				}
				
				// The slot's skill runs only when it holds an ID and the enemy bind flag is off.
				if (operaSkillIDs[ox] != 0 && !scSkill.enamySkillBindFlag) // シール、法封が効かないかつ、スキルが有効時のみ
				{
					scOpeSkill.SkillExecute ( operaSkillIDs[ox] );
				}
				// The 1-based slot is recorded even when the skill did not run.
				scOpeSkill.raceSkillIndex = ox+1;
				
				MilestoneCountP++;
				
				// This runs once, guarded by the flag. With skillMilestone 6, MilestoneCountP
				// reaches 4 after the third milestone, and 3 < 4 switches to the second weights;
				// SkillPattarnUpdate(false) resums skillRandomMax from them.
				if( (!skillPtnSecondFlag) && (skillMilestone/2) < MilestoneCountP )
				{
					// 出現割合を変更フラグを建てる
					SkillPattarnUpdate(false);
					skillPtnSecondFlag = true;
				}
			}
			LastPlayerDistance = scRGS.PlayerDistance;

		}

		if( scOpeSkill.cutInFlag == false ){
			PlayNowTime = Time.time - StartTime;
			fontGamePlayTime.SetTimeValue (PlayNowTime, NumberFont.TIME.MS);
		} else {
			// During a cut-in the play time is frozen by sliding StartTime forward.
			StartTime = Time.time - PlayNowTime;
		}
		
		// FEVERタイム抽選
		if(scSkill.IsSpecialTime) 
		{
			
			// The hidden countdown marks the first fever frame. It is shown, set from fFeverTime,
			// and its start is stamped here.
			if(! fontTimeCount.gameObject.activeInHierarchy) {
				fontTimeCount.gameObject.SetActive(true);
				fontTimeCount.Value = (int)scSkill.fFeverTime;
				timeCounter = Time.time;
				objFEVER.SetActive(true);
				objShooterOption.SetActive ( true );
			} else {
				// During a cut-in the fever time is lengthened by the frame time, so the countdown
				// pauses.
				if( scOpeSkill.cutInFlag == true ){ scSkill.fFeverTime += Time.deltaTime; }
				// Remaining whole seconds, truncated. With fFeverTime 10, a start at 100 and a
				// current time of 103.4, it shows 6; it reads 0 once less than one second is left,
				// which ends the fever.
				fontTimeCount.Value = (int)(scSkill.fFeverTime - (Time.time - timeCounter));
				if( fontTimeCount.Value == 0 ){
					scSkill.IsSpecialTime = false;
					scSkill.fFeverTime = 0;
				}
			}
		}
		else 
		{
			// The visible countdown marks the first frame after the fever ended. Hiding it makes
			// this reset run only once: shooter object 4, one shot, fever displays off and the
			// normal BGM.
			if(fontTimeCount.gameObject.activeInHierarchy) {
				fontTimeCount.gameObject.SetActive(false);
			
				scCreCoin.ChangeShooterObject (4);
				scCreCoin.ChangeChotNum (1);
				objFEVER.SetActive(false);
				objShooterOption.SetActive ( false );
				
				scSound.SoundPlayBGM(global::SoundControl.SOUND_LIST_BGM.BGM_005,0);
			}
		}
	}
	
	#region FUNC_GAMEPARAM
	/// <summary> セレクトキャラから敵が切り替わった時の処理 </summary>
	public void ChangeEnemyRandom() {
		int nextID = 0;
		// PVPの時は入らない
		if( Share.get().param.mainGame.isPVP ) { return; }

		// PVPもしくは共通クエストでスキルファクターを持たない時はランダムで選出する
		if( scOpeSkill.isEmperorOfVictory == false ){ // 勝利の皇帝のスキルファクター持ちじゃない時
			// Draws a random enemy card index. If the draw matches the current card, the next
			// index is used and 0 comes after the last. With 3 cards, current 2 and a draw of 2,
			// the result is 0; the card after the current one is therefore twice as likely.
			nextID = Random.Range(0, scCGS.EnemyCardNum);
			if(scCGS.SelectEnemyCard == nextID) {
				nextID = (scCGS.EnemyCardNum-1 == nextID) ? 0 : nextID+1;
			}
		} else { // 勝利の皇帝スキルファクター持ち
			// With the victory skill factor, the card index comes from the card game state instead
			// of the draw.
			nextID = scCGS.GetEnemyVictoryCardIndex();
		}
		scCGS.SetEnemyCard(nextID,false);

		//コインの色を強さを反映させる
		CoinWeightUpdate(false);
	}
	public void CoinWeightUpdate(bool IsPlayer) {
		// Coefficients are refreshed before the coin color is taken from the card result.
		scRGS.CoefficientUpdate();
		if (IsPlayer) {	// プレイヤーが倒した時のみキューブアタック
			scRGS.EnemyGetCube();
		}

		// Results 0 to 3 map straight to a material index and 4 maps to 0. Any other value keeps
		// the current index.
		switch(scCGS.CardGameResult)
		{
		case 0:
				CoinMaterialIndex = 0;
				break;
		case 1:
				CoinMaterialIndex = 1;
				break;
		case 2:
				CoinMaterialIndex = 2;
				break;
		case 3:
				CoinMaterialIndex = 3;
				break;
		case 4:
				CoinMaterialIndex = 0;
				break;
		}
		
		// Coins already held by the shooter are recolored with the new CoinMaterialIndex. Empty
		// slots are skipped.
		for (int i = 0; i < scCreCoin.DragCoinObj.Length; i++) {
			if(scCreCoin.DragCoinObj[i] != null) {
				ChangeCoinMaterial( scCreCoin.DragCoinObj[i] , -1);
			}
		}
	}
	#endregion	
	public void SetGamePhase(PUSHER_PHASE phase) {
		GamePhase = phase;
	}
	#endregion
	/**********    Unityフレーム処理    >>**********/
	/****************************************/
	
	
	/****************************************/
	/**********    ゴールド・アイテムメイク処理    <<**********/
	#region ITEM_MAKE_FUNC
	/// アイテム落下位置テーブル
	static public Vector3[] CubeDropPosTable = new Vector3[]{
		new Vector3( 0.0f, 13.0f , 2.6f),
		new Vector3( 2.0f, 13.0f , 2.6f),
		new Vector3(-2.0f, 13.0f , 2.6f),
		new Vector3( 4.0f, 13.0f , 2.6f),
		new Vector3(-4.0f, 13.0f , 2.6f),
	};

	/// チャッカー抽選
	public RACE_DETAIL_DATA.CHACKER ChuckerLot()
	{
		// A fixed outcome set by a skill overrides the draw. MAX means no override.
		if(scOpeSkill.lotFixity != RACE_DETAIL_DATA.CHACKER.MAX)
		{
			return scOpeSkill.lotFixity;
		}

		// Returns the first entry whose running weight sum is at least val. With weights 5, 0, 3
		// and a maximum of 8, val 0 to 5 gives entry 0 and val 6 to 7 gives entry 2; the
		// zero-weight entry is never reached.
		int val = Random.Range(0,ChuckerLotRandomMax);
		int sum = 0;
		// COIN_03 is returned if no running sum reaches the draw.
		RACE_DETAIL_DATA.CHACKER ret = RACE_DETAIL_DATA.CHACKER.COIN_03;
		for(int i=0;i<ChuckerLotTable.Length;i++)
		{
			sum += ChuckerLotTable[i];
			
			if(val <= sum)
			{
				ret = (RACE_DETAIL_DATA.CHACKER)i;
				// On the ChuckerEggMaxCnt-th capsule draw, the capsule weight is removed from the
				// table, from the maximum and from scSkill.startChuckerRate. With a cap of 10, the
				// 10th capsule is the last.
				if((RACE_DETAIL_DATA.CHACKER)i == RACE_DETAIL_DATA.CHACKER.CAPSULE)
				{
					ChuckerEggCnt++;
					if(ChuckerEggMaxCnt <= ChuckerEggCnt)
					{
						ChuckerLotRandomMax -= ChuckerLotTable[i];
						scSkill.startChuckerRate[i] = 0;
						ChuckerLotTable[i] = 0;
					}
				}				
				break;
			}
		}
		
		return ret;
	}

	/// チャッカーコインを数える
	public void ChuckerCoinCount(RACE_DETAIL_DATA.CHACKER element)
	{
		// Results that arrive outside PLAY, such as during INIT or RESULT, are dropped and queue
		// nothing.
		if(GamePhase == PUSHER_PHASE.PLAY)
		{
			// The five coin tiers add 1, 4, 8, 10 and 20 coins. The cube tiers queue prefab index
			// 1 to 3, SKILL queues a random sphere 0 to 4, and the other results each add one
			// pending drop.
			switch(element)
			{
			case RACE_DETAIL_DATA.CHACKER.COIN_01:	ChuckerCoinCnt++;	break;
			case RACE_DETAIL_DATA.CHACKER.COIN_02:	ChuckerCoinCnt += 4;	break;
			case RACE_DETAIL_DATA.CHACKER.COIN_03:	ChuckerCoinCnt += 8;	break;
			case RACE_DETAIL_DATA.CHACKER.COIN_04:	ChuckerCoinCnt += 10;	break;
			case RACE_DETAIL_DATA.CHACKER.COIN_05:	ChuckerCoinCnt += 20;	break;
			case RACE_DETAIL_DATA.CHACKER.CUBE_01:	ChuckerCubeCnt.Add( 1 );	break;
			case RACE_DETAIL_DATA.CHACKER.CUBE_02:	ChuckerCubeCnt.Add( 2 );	break;
			case RACE_DETAIL_DATA.CHACKER.CUBE_03:	ChuckerCubeCnt.Add( 3 );	break;
			case RACE_DETAIL_DATA.CHACKER.CAPSULE:	ChuckerEggStockCnt++;	break;
			case RACE_DETAIL_DATA.CHACKER.SKILL:	SkillSphereCnt.Add( Random.Range(0,5));	break;
			case RACE_DETAIL_DATA.CHACKER.FEVER:	ChuckerKeyCnt++;	break;
/* ここからアイテム詰め */
			case RACE_DETAIL_DATA.CHACKER.TICKET:	ChuckerTicketCount++;	break;
			case RACE_DETAIL_DATA.CHACKER.UPGRADE1:	ChuckerUpgrade1Count++;	break;
			case RACE_DETAIL_DATA.CHACKER.UPGRADE2:	ChuckerUpgrade2Count++;	break;
			case RACE_DETAIL_DATA.CHACKER.UPGRADE3:	ChuckerUpgrade3Count++;	break;
			case RACE_DETAIL_DATA.CHACKER.EVOLUTION1:	ChuckerEvolution1Count++;	break;
			case RACE_DETAIL_DATA.CHACKER.EVOLUTION2:	ChuckerEvolution2Count++;	break;
			case RACE_DETAIL_DATA.CHACKER.EVOLUTION3:	ChuckerEvolution3Count++;	break;
/* ここまで */
			}
		}
	}

	/// エッグアイテムを１つだす
	public void MakeEggItem() {
		if(0 < ChuckerEggStockCnt) 
		{
			//エッグのカウントを取る
			int EggCount = ChuckerEggCreateCnt;
			// The id is read from the capsule list at the running create count. Any id of 0 or
			// below is replaced with 1 before the monster table lookup.
			MonsterCard tempMons = Share.get().param.mainGame.capsuleItem[EggCount];
			if( tempMons.id <= 0 ) {
				tempMons.id = 1;
			}
			int idIdx = tempMons.id;

			// Egg colors 1 to 4 map to prefab indices 1, 0, 2 and 3. Any other color keeps index
			// 1; the sound effect below follows the index.
			int index = 1;
			//レアリティを元に、エッグの種類を決め、エッグが出た場合のSEを再生
			switch( Utility.GetRareToEggColor( Share.get().dataTableManager.monsterTable[tempMons.id].Rare) )
			{
			case 1:	index = 1; break;	// gold
			case 2:	index = 0;	break;	// sil
			case 3:	index = 2;	break;	// bro
			case 4:	index = 3;	break;	// dia
			}
			switch(index)
			{
			case 1:	scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_035 , 0 , 1.0f );	break;
			case 0:	scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_036 , 0 , 1.0f );	break;
			case 2:	scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_037 , 0 , 1.0f );	break;
			case 3:	scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_038 , 0 , 1.0f );	break;
			}

			//落下させるエッグの座標設定
			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			//エッグを作るときの向き
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			//落下させるエッグの生成、エッグを親にする、落下速度を設定
			GameObject makeObject = (GameObject) Instantiate(EggPrefab[index], makePosition, makeRotation);
			// Parenting under CoinParent is what lets DestroyItemAll, CheckFieldCapsul and the
			// magnet loops find the object.
			makeObject.transform.parent = CoinParent.transform;
			// Eggs are launched upward at 6 units per second, while coins are thrown downward.
			makeObject.rigidbody.velocity = new Vector3(0.0f, 6.0f, 0.0f);

			// The name joins the create count, the monster id and the prefab index, for example
			// "egg_3_25_1".
			makeObject.name = "egg_" + EggCount + "_" + idIdx + "_" + index;
			ChuckerEggCreateCnt++;
			ChuckerEggStockCnt--;
			if(scGS.isTutorial)
			{
				// In the tutorial, the last dropped object is handed to the tutorial controller.
				scGS.scTuto._dropTempObject = makeObject;
			}
		}
	}
/* ここからアイテム詰め */
	/// チケットアイテムを１つだす
	public void MakeTicketItem() {
		if(0 < ChuckerTicketCount) {

			//落下させるエッグの座標設定
			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			//エッグを作るときの向き
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			//落下させるエッグの生成、エッグを親にする、落下速度を設定
			GameObject makeObject = (GameObject) Instantiate( EggTicketPrefab , makePosition, makeRotation);
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, 6.0f, 0.0f);

			// The trailing numbers used by the item names, 4 here, then 5 to 7 for upgrades and 8
			// to 10 for evolutions, line up with the rare values 4 to 10 that
			// PlayGetAnimationUpdate maps to its seven item icons.
			makeObject.name = "ticket_0_0_4";
			ChuckerTicketCount--;
		}
	}
	public void MakeUpgradeItem() {
		// Each tier is checked on its own, so one call can drop up to three upgrade items.
		if(0 < ChuckerUpgrade1Count) {
			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			GameObject makeObject = (GameObject) Instantiate( EggUpgrade1Prefab , makePosition, makeRotation);
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, 6.0f, 0.0f);

			makeObject.name = "upgrade_1_0_5";
			ChuckerUpgrade1Count--;
		}
		
		if(0 < ChuckerUpgrade2Count) {
			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			GameObject makeObject = (GameObject) Instantiate( EggUpgrade2Prefab , makePosition, makeRotation);
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, 6.0f, 0.0f);

			makeObject.name = "upgrade_2_0_6";
			ChuckerUpgrade2Count--;
		}
		
		if(0 < ChuckerUpgrade3Count) {
			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			GameObject makeObject = (GameObject) Instantiate( EggUpgrade3Prefab , makePosition, makeRotation);
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, 6.0f, 0.0f);

			makeObject.name = "upgrade_3_0_7";
			ChuckerUpgrade3Count--;
		}
	}
	public void MakeEvolutionItem() {
		// Like the upgrade items, each evolution tier can drop one item in the same call.
		if(0 < ChuckerEvolution1Count) {
			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			GameObject makeObject = (GameObject) Instantiate( EggEvolution1Prefab , makePosition, makeRotation);
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, 6.0f, 0.0f);

			makeObject.name = "evolution_1_0_8";
			ChuckerEvolution1Count--;
		}
		
		if(0 < ChuckerEvolution2Count) {
			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			GameObject makeObject = (GameObject) Instantiate( EggEvolution2Prefab , makePosition, makeRotation);
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, 6.0f, 0.0f);

			makeObject.name = "evolution_2_0_9";
			ChuckerEvolution2Count--;
		}
		
		if(0 < ChuckerEvolution3Count) {
			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			GameObject makeObject = (GameObject) Instantiate( EggEvolution3Prefab , makePosition, makeRotation);
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, 6.0f, 0.0f);

			makeObject.name = "evolution_3_0_10";
			ChuckerEvolution3Count--;
		}
	}
/* ここまで */

	int makeCoinCounter = 0;
	int makeSkillCoinCounter = 0;
	private void makeBonusCoin()
	{
		//ChuckerGoldCntのループ処理
		if(0 < ChuckerCoinCnt ) {
			makeCoinCounter++;
			// Drops a coin only on every second call while coins are pending.
			if(makeCoinCounter < 2) {
				return;
			}
			makeCoinCounter = 0;
			
			//ゴールドの基本座標取得
			Vector3 makePosition = objCoinDropParent.transform.position;	//objectController内の変数の位置
			// Only x is taken from the table, cycling 0, 2, -2, 4, -4 and then wrapping after
			// index 4; y and z stay at the drop parent.
			makePosition.x = CubeDropPosTable[CoinPosCnt].x;
			CoinPosCnt++;
			if(4 < CoinPosCnt)
			{
				CoinPosCnt = 0;
			}

			Quaternion makeRotation = Quaternion.Euler(300.0f, 0.0f, 0.0f);	//ゴールドの出現向き設定
		
			//落下させるゴールドの生成	ゴールドを親にする	落下速度を設定 yから落下スピード
			GameObject makeObject = (GameObject) Instantiate(coinPrefab, makePosition, makeRotation);
			makeObject.name = "coin_2";
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, -10.0f, 0.0f);
			// Bonus coins take the current CoinMaterialIndex.
			ChangeCoinMaterial(makeObject, -1);
		
			//チャッカーゴールドのカウントを減らす
			ChuckerCoinCnt--;
			scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_030 , 0 , 1.0f );	//コインドロップのSEを流す
		}
		else 
		{
			// An empty queue resets the cursor, so the next batch starts at the center again.
			CoinPosCnt = 0;
		}
	
	}

	private void makeSkillCoin()
	{
		//listSkillCoinのループ処理
		if(0 < listSkillCoin.Count) {
			makeSkillCoinCounter++;
			if(makeSkillCoinCounter < 2) {
				return;
			}
			makeSkillCoinCounter = 0;
			
			// The head entry comes out of the ArrayList as a copy of the struct. The reduced copy
			// must be written back, or the count would never fall; an entry with CoinNum 3 drops
			// three coins and is then removed.
			SKILL_COIN sc = (SKILL_COIN)listSkillCoin[0];
			sc.CoinNum--;
			if(0 < sc.CoinNum ) 
			{
				listSkillCoin[0] = sc;
			}
			else
			{
				listSkillCoin.RemoveAt(0);
			}

			//ゴールドの基本座標取得
			Vector3 makePosition = objCoinDropParent.transform.position;	//objectController内の変数の位置
			makePosition.x = CubeDropPosTable[SkillCoinPosCnt].x;
			SkillCoinPosCnt++;
			if(4 < SkillCoinPosCnt)
			{
				SkillCoinPosCnt = 0;
			}

			Quaternion makeRotation = Quaternion.Euler(300.0f, 0.0f, 0.0f);	//ゴールドの出現向き設定
		
			//落下させるゴールドの生成	ゴールドを親にする	落下速度を設定 yから落下スピード
			GameObject makeObject = (GameObject) Instantiate(coinPrefab, makePosition, makeRotation);
			makeObject.name = "coin_2";
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, -10.0f, 0.0f);
			// Each skill coin takes the color of its own entry rather than the current index.
			ChangeCoinMaterial(makeObject, sc.CoinIndex);

			if(sc.CoinIndex != 4)
			{
				scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_030 , 0 , 1.0f );	//コインドロップのSEを流す
			}
			else
			{
				scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_032 , 0 , 1.0f );	//コインドロップのSEを流す
			}
		}
		else 
		{
			SkillCoinPosCnt = 0;
		}
	
	}
	
	
	int makeBigCoinCounter = 0;
	public int BigCoinCnt = 0;
	private void makeBigCoin()
	{
		//BigCoinCntのループ処理
		if(0 < BigCoinCnt ) {
			makeBigCoinCounter++;
			// Big coins drop every 30th call and are scaled three times. The counter is reset
			// while the queue is empty, so the first big coin of a batch also waits 30 calls.
			if(makeBigCoinCounter < 30) {
				return;
			}
			makeBigCoinCounter = 0;
			
			//コインの基本座標取得
			Vector3 makePosition = objCoinDropParent.transform.position;	//objectController内の変数の位置
			Quaternion makeRotation = Quaternion.Euler(300.0f, 0.0f, 0.0f);	//コインの出現向き設定
		
			//落下させるコインの生成	コインを親にする	落下速度を設定 yから落下スピード
			GameObject makeObject = (GameObject) Instantiate(coinPrefab, makePosition, makeRotation);
			makeObject.name = "coin_2";
			makeObject.transform.localScale = makeObject.transform.localScale * 3.0f;
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, -10.0f, 0.0f);
			ChangeCoinMaterial(makeObject, -1);
		
			BigCoinCnt--;
			scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_075 , 0 , 1.0f );	//コインドロップのSEを流す
		}
		else 
		{
			makeBigCoinCounter = 0;
		}
	
	}
	
	/// <summary>
	/// Cursors into CubeDropPosTable, one for each kind of dropped object, each wrapping after
	/// index 4.
	/// </summary>
	int CoinPosCnt = 0;
	int SkillCoinPosCnt = 0;
	int CubePosCnt = 0;
	int SkillSpherePosCnt = 0;
	public void MakeCubeItem() {
		if(0 < ChuckerCubeCnt.Count) { 

			makeCubeCounter++;
			// Cubes drop on every fifth call while any are queued.
			if(makeCubeCounter < 5) {
				return;
			}
			makeCubeCounter = 0;

			int CubeIndex = (int)ChuckerCubeCnt[0];
			ChuckerCubeCnt.RemoveAt(0);

			// This position is then replaced by the whole table entry, so cubes spawn at the table
			// coordinates and not at the drop parent.
			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			//アイテムは全て同じ座標から出す
			makePosition = CubeDropPosTable[CubePosCnt];
						
			CubePosCnt++;
			if(4 < CubePosCnt)
			{
				CubePosCnt = 0;
			}

			GameObject makeObject = (GameObject) Instantiate(CubePrefab[CubeIndex], makePosition, makeRotation);
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, -2.0f, 0.0f);
			makeObject.name = "cube_" + CubeIndex;
			// The cube sound plays once per batch. The flag is cleared only when the queue is
			// empty.
			if(!CubeSoundFlag)
			{
				scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_040 ,0 , 1.0f );
				CubeSoundFlag = true;
			}
			if(scGS.isTutorial)
			{
				scGS.scTuto._dropTempObject = makeObject;
			}
		}
		else
		{
			CubePosCnt = 0;
			CubeSoundFlag = false;
		}
	}
	int makeCubeCounter = 0;
	bool CubeSoundFlag = false;
	
	public void MakeSkillItem() {
		if(0 < SkillSphereCnt.Count) { 

			makeSkillSphereCounter++;
			// Spheres use the same fifth-call pacing and table positions as cubes.
			if(makeSkillSphereCounter < 5) {
				return;
			}
			makeSkillSphereCounter = 0;

			int CubeIndex = (int)SkillSphereCnt[0];
			SkillSphereCnt.RemoveAt(0);

			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			//アイテムは全て同じ座標から出す
			makePosition = CubeDropPosTable[SkillSpherePosCnt];

			SkillSpherePosCnt++;
			if(4 < SkillSpherePosCnt)
			{
				SkillSpherePosCnt = 0;
			}

			GameObject makeObject = (GameObject) Instantiate(SkillSphere[CubeIndex], makePosition, makeRotation);
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, -2.0f, 0.0f);
			// The name uses the 1-based sphere number, so index 0 becomes "skill_1".
			makeObject.name = "skill_" + (CubeIndex + 1);
			scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_045 ,0 , 1.0f );
			if(scGS.isTutorial)
			{
				scGS.scTuto._dropTempObject = makeObject;
			}
		}
		else
		{
			SkillSpherePosCnt = 0;
		}
	}
	int makeSkillSphereCounter = 0;

	/// <summary> スキルオブジェクトから石を生成 </summary>
	/// <param name="index">生成したい石の種類1から3の間</param>
	public void MakeOpeSkillStone(int index) {
		Vector3 makePosition = objCoinDropParent.transform.position;//objectController内の変数の位置
		Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
		
		// Stone prefabs follow one another in eUsePrefab, so an index of 1 to 3 selects stone_01 to
		// stone_03.
		GameObject makeObject = (GameObject) Instantiate(scObjCtl.GetUseObject((eUsePrefab)(( (int)eUsePrefab.stone_01) + index-1)), makePosition, makeRotation);
		makeObject.name = "stone_" + index;
		makeObject.transform.parent = CoinParent.transform;
		// Stones fall from the coin drop point at the coin speed, with no pacing or queue.
		makeObject.rigidbody.velocity = new Vector3(0.0f, -10.0f, 0.0f);
		scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_030 , 0 , 1.0f );	//コインドロップのSEを流す
	}

	/// キーアイテムを１つだす
	public void MakeKeyItem() {
		// Drops one treasure per call while keys are pending, with no pacing.
		if(0 < ChuckerKeyCnt) {
			
			Vector3 makePosition = objItemDropParent.transform.position;//objectController内の変数の位置
			Quaternion makeRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			
			GameObject makeObject = (GameObject) Instantiate(prefabTresure, makePosition, makeRotation);
			makeObject.transform.parent = CoinParent.transform;
			makeObject.rigidbody.velocity = new Vector3(0.0f, -10.0f, 0.0f);

			makeObject.name = "tresure";
			ChuckerKeyCnt--;
			scSound.SoundPlayOnce( SoundControl.SOUND_LIST_SE.SE_045 ,0 , 1.0f );
			if(scGS.isTutorial)
			{
				scGS.scTuto._dropTempObject = makeObject;
			}
		}
	}

	/// <summary>ばらまかれた全てのコインを削除 -- ゲーム終了時等に利用</summary> 
	public void DestroyItemAll() {

		Transform[] Objects;
		// GetComponentsInChildren includes CoinParent's own transform, so the name check keeps the
		// parent; a child with the same name as the parent would also be kept.
		Objects = CoinParent.GetComponentsInChildren<Transform>();
		
		foreach(Transform obj in Objects) {
			if(obj.gameObject.name != CoinParent.name) {
				Destroy(obj.gameObject);
			}
		}
	}
	
	/// <summary>敵のアイテムを削除 - キャラ交代時に発動される</summary> 
	public void DestroyEnemyItemAll() {
		
		Transform[] Objects;
		Objects = CoinParent.GetComponentsInChildren<Transform>();
		
		foreach(Transform obj in Objects) {
			// Only objects tagged "item_e" are removed; coins and other items stay.
			if(obj.gameObject.tag == "item_e") {
				Destroy(obj.gameObject);
			}
		}
	}
	
	/// <summary> 最初にコインを作り出す処理 </summary> 
	public void MakeFirstCoin() {
		float[][] TowerPattern;

		TowerPattern = PusherData.CoinTowerTable1;

		int enemyIdx = Share.get().param.mainGame.selectIndexE;
		int enemyID = Share.get().param.mainGame.enemyDeck[ enemyIdx ].id;
		int n1 = Share.get().dataTableManager.monsterTable[enemyID].Element;
		int playerIdx = Share.get().param.mainGame.selectIndexP;
		int playerID = Share.get().param.mainGame.deck[ playerIdx ].id;
		int n2 = Share.get().dataTableManager.monsterTable[playerID].Element;
		// The battle result between the player's element and the enemy's element picks how many
		// tower rows are used and their coin color.
		int ret = scCGS.CardGameBattle( n2, n1 );
		int towerCount=0;
		int CoinIndex=0;
		switch(ret)
		{
			// Common
		case 3:
			// Results 3 and 4 use the first 15 and 20 rows of the table. Win, lose and draw use
			// every row with colors 2, 0 and 1, and any other result places no coins.
			towerCount = 15;
			CoinIndex = 3;
			break;
		case CardRule.CARD_WIN:
			// プレイヤー属性が有利
			towerCount = TowerPattern.Length;
			CoinIndex = 2;
			break;
		case 4:
			// Common
			towerCount = 20;
			CoinIndex=0;
			break;
		case CardRule.CARD_LOSE:
			// プレイヤー属性が不利
			towerCount = TowerPattern.Length;
			CoinIndex = 0;
			break;
		case CardRule.CARD_DRAW:
			// 属性が同じ
			towerCount = TowerPattern.Length;
			CoinIndex = 1;
			break;
		}

// towerCount:初期コインの位置
		if(towerCount != 0){
			for (int i = 0; i < towerCount; i++) {
				//作成したジャンプ台の座標を取る
				Vector3 makePosition;
				makePosition.x = TowerPattern[i][0];
				makePosition.y = TowerPattern[i][1];
				makePosition.z = TowerPattern[i][2];
				Quaternion makeRotation = Quaternion.Euler(0.0f, 30.0f, 0.0f);
				
				GameObject makeObject = (GameObject) Instantiate(coinPrefab, makePosition, makeRotation);//プレハブのコインを数だけ作る
				makeObject.name = "coin_2";
				makeObject.transform.parent = CoinParent.transform;//親を固定		-Coin-
				// Each coin starts asleep so the tower stays stacked until something hits it.
				makeObject.rigidbody.Sleep(); // 最初のアトはスリープ
				
				ChangeCoinMaterial(makeObject, CoinIndex);
			}
		}
		
	}

	#endregion
	/**********    ゴールド・アイテムメイク処理    >>**********/
	/****************************************/

	#region EGG_GET_EFFECT
	
	/// <summary> 取得したエッグのアニメーションチェック </summary>
	public void PlayGetAnimationUpdate() {
		// 表示待ちのカウントがあり、アニメーション再生中でなければ最初の一つを演出開始
		if( 0 < EggGetCnt.Count && !objGetEgg.animation.isPlaying ) {
				// One queued egg is shown per animation; the next waits until the previous
				// animation has stopped.
				EGG_INFO eggInfo = EggGetCnt[0];
				EggGetCnt.RemoveAt(0);
				
				objGetEgg.SetActive(true);
				objGetEgg.animation.Play();
				objCARD_OPEN.SetActive(true);
				objCARD_OPEN.animation.Play();
				if( eggInfo.rare < 4 ) {
					texEggCard.gameObject.SetActive(true);
					objCARD_OPEN.transform.FindChild("sprite_item_icon").GetComponent<UISprite>().gameObject.SetActive( false );
					// 獲得したエッグカードをセット
					Utility.setCardTexture( texEggCard, eggInfo.monsterID );
					// 獲得したエッグの種類より演出のエッグ画像セット
					GameObject UIObj = scObjCtl.GetUseObject(eUseObject.mes02_egg);
					UISprite uiSprite = UIObj.GetComponent<UISprite>();
					uiSprite.spriteName = "MAIN_btl_egg" + eggInfo.rare;
				} else {
					string[] tex = {"LoginVSTicket","Enchant_resource_01", "Enchant_resource_02", "Enchant_resource_03", "Evolution_resource_01", "Evolution_resource_02", "Evolution_resource_03"};
					// For an item, the rare value picks both the icon and the caption sprite. A
					// rare of 6 gives icon index 2, "Enchant_resource_02", and the sprite
					// "RESULT_cap12".
					int tex_num = eggInfo.rare - 4;
					int sp_num = eggInfo.rare + 6;
					texEggCard.gameObject.SetActive(false);
					objCARD_OPEN.transform.FindChild("sprite_item_icon").GetComponent<UISprite>().gameObject.SetActive( true );
					objCARD_OPEN.transform.FindChild("_card").GetComponent<UISprite>().spriteName = "g1_glow_ita02";
					
					objCARD_OPEN.transform.FindChild("sprite_item_icon").GetComponent<UISprite>().spriteName = tex[tex_num];
					objCARD_OPEN.transform.FindChild("sprite_item_icon").GetComponent<UISprite>().MakePixelPerfect();
					
					GameObject UIObj = scObjCtl.GetUseObject(eUseObject.mes02_egg);
					UISprite uiSprite = UIObj.GetComponent<UISprite>();
					uiSprite.spriteName = "RESULT_cap" + sp_num.ToString();
				}
				
				// 演出終了後獲得したエッグの表示基準値を上昇させる
				Invoke("InvokeSetEggNum", objGetEgg.animation["EGG_GET"].length);
		}
	}
	
	/// <summary>
	/// Scheduled once per animation with the clip's length, so the shown count rises only after
	/// each get animation finishes.
	/// </summary>
	private void InvokeSetEggNum(  ) {
		fontEgg.Value ++;
	}

	/// <summary> 取得したエッグ演出が最後まで完了したか調査 </summary>
	public bool CheckGetEggEnd() {
		// 演出が無いかつアニメーションが終了している時にtrue
		if( EggGetCnt.Count == 0 && !objGetEgg.animation.isPlaying ){ return true; }
		// True only when no eggs are waiting and the get animation has stopped.
		return false;
	}
	#endregion

	/// <summary>コインの色を変更する</summary> 
	public void CoinChange(int CoinNum) {
		// Every coin under CoinParent gets CoinNum, but coins held by the shooter get
		// CoinMaterialIndex.
		ChangeCoinMaterial(CoinParent, CoinNum);
		
		for (int i = 0; i < scCreCoin.DragCoinObj.Length; i++) {
			if(scCreCoin.DragCoinObj[i] != null) {
				ChangeCoinMaterial( scCreCoin.DragCoinObj[i] , -1);
			}
		}
	}

	/// <summary>コインの色を変更する</summary> 
	public void ChangeCoinMaterial(GameObject obj, int CoinIndex = -1) {
		
		// -1 means the current CoinMaterialIndex.
		if(CoinIndex == -1) {
			CoinIndex = CoinMaterialIndex;
		}

		Transform[] Objects;
		Objects = obj.GetComponentsInChildren<Transform>();
		foreach(Transform g in Objects) {
			switch(g.name)
			{
			// Only the "coin3" child gets a material. Children named coin_0 to coin_6 are renamed
			// to match the index, so index 2 gives "coin_2".
			case "coin3": g.gameObject.renderer.sharedMaterial = CoinMaterial[CoinIndex]; break;
			case "coin_0": case "coin_1": case "coin_2": case "coin_3": case "coin_4": case "coin_5": case "coin_6":
				g.name = "coin_" + CoinIndex;
				break;
			}
		}
	}
	bool LastIsMagnetis = false;
	public float magnetismTime = 0;
	public float MagnetismGravity = 400;
	private void CoinMagnetis() {
		if( IsMagnetis ) {
			// The start time is stamped only on the frame the flag turns on.
			if(!LastIsMagnetis)
			{
				magnetismTime = Time.time;
			}
			float nowTime = Time.time - magnetismTime;
			// The flag clears after 2 seconds, and the pull is still applied on that last frame.
			if( 2.0f < nowTime ){ 
				IsMagnetis = false;
			}
			
			
			GameObject geoObj = GameObject.Find("Geomagnetism");
			foreach( Transform coin in CoinParent.transform ){
				Rigidbody tmpRigidbody = coin.gameObject.GetComponent<Rigidbody>();
				// Only gravity-using bodies tagged "coinSP0" are pulled. Each gets a constant
				// force of MagnetismGravity toward the "Geomagnetism" object.
				if( tmpRigidbody != null && tmpRigidbody.useGravity && coin.tag == "coinSP0" ){
					Vector3 force = geoObj.transform.position - coin.position;
					tmpRigidbody.AddForce( force.normalized * MagnetismGravity );
				}
			}
		}
		
		// Storing the flag lets the next activation be detected as a fresh start.
		LastIsMagnetis = IsMagnetis;
	}
	
	// -------------------------------------------------------------------
	// equation magnetism
	public bool IsMagnetis = false;
	public bool isBlackHole = false;
	bool lastBlackHole = false;
	public float blackHoleTime = 0;
	public int blackCoinCount = 0;

	
	/// <summary> ブラックホール展開 </summary>
	private void BlackHoleUpdate() {
		if( isBlackHole ) {
			// Works like the magnet pull, but runs for 3 seconds.
			if(!lastBlackHole)
			{
				blackHoleTime = Time.time;
			}
			float nowTime = Time.time - blackHoleTime;
			if( 3.0f < nowTime ){ 
				isBlackHole = false;
			}
			
			GameObject geoObj = GameObject.Find("Geomagnetism");
			foreach( Transform coin in CoinParent.transform ){
				Rigidbody tmpRigidbody = coin.gameObject.GetComponent<Rigidbody>();
				if( tmpRigidbody != null && tmpRigidbody.useGravity && coin.tag == "coinSP0" ){
					Vector3 force = geoObj.transform.position - coin.position;
					tmpRigidbody.AddForce( force.normalized * MagnetismGravity );
				}
			}
			
			// On the last frame isBlackHole has just been cleared, so false is stored and the next
			// activation stamps a new start time.
			lastBlackHole = isBlackHole;
		}
		
		
		
	}
	
	#region SKILLPATTERN_UPDATE
	/// <summary>スキルガチャの出現割合を変更する</summary>
	public void SkillPattarnUpdate(bool isFirst)
	{
		// The draw bound is the sum of the three slot weights, for example 50 + 30 + 20 = 100.
		skillRandomMax = 0;
		if(isFirst)
		{
			for(int i=0;i<3;i++)
			{
				skillRandomMax += skillPtn.firstSkill[i];
			}
		}
		else
		{
			for(int i=0;i<3;i++)
			{
				skillRandomMax += skillPtn.secondSkill[i];
			}

		}
	
	}
		#endregion
	
	public void PusherStartBonus() {
		// Starts the play timer that UpdateState measures from and enters PLAY.
		StartTime = Time.time;
		SetGamePhase(PUSHER_PHASE.PLAY);
		total_coin_out = 0;		// コイン排出数をクリア
		total_coin_in  = 0;		// コイン回収数をクリア
		total_chacker_in = 0;
		total_cube_out = 0;
		total_chacker_in = 0;
		total_skill_out = 0;
		total_fever_out = 0;
		total_change_cnt = 0;

		int itemDropNum = 0;
		// Every result queues 25 coins and three cubes. The item drop count is 15, 18, 20 (40 in
		// the tutorial), 25 or 15 for results 0 to 4.
		switch(scCGS.CardGameResult)
		{
		case 0:
			ChuckerCoinCnt += 25;
			ChuckerCubeCnt.Add( 1 );
			ChuckerCubeCnt.Add( 1 );
			ChuckerCubeCnt.Add( 1 );
			itemDropNum = 15;
			break;
		case 1:
			ChuckerCoinCnt += 25;
			ChuckerCubeCnt.Add( 3 );
			ChuckerCubeCnt.Add( 2 );
			ChuckerCubeCnt.Add( 1 );
			itemDropNum = 18;
			break;
		case 2:
			ChuckerCoinCnt += 25;
			ChuckerCubeCnt.Add( 3 );
			ChuckerCubeCnt.Add( 2 );
			ChuckerCubeCnt.Add( 2 );
			if( scGS.isTutorial ){
				itemDropNum = 40;
			} else {
				itemDropNum = 20;
			}
			break;
		case 3:
			ChuckerCoinCnt += 25;
			ChuckerCubeCnt.Add( 3 );
			ChuckerCubeCnt.Add( 3 );
			ChuckerCubeCnt.Add( 3 );
			itemDropNum = 25;
			break;
		case 4:
			ChuckerCoinCnt += 25;
			ChuckerCubeCnt.Add( 1 );
			ChuckerCubeCnt.Add( 1 );
			ChuckerCubeCnt.Add( 1 );
			itemDropNum = 15;
			break;
		}

		// In PVP the item drops and cubes are cancelled, but the 25 coins stay queued.
		if( Share.get().param.mainGame.isPVP ){
			itemDropNum = 0;
			ChuckerCubeCnt.Clear();
		}
		
		// ProjectileShooterのレートを変更するアイテムが出る
		scRGS.CoefficientUpdate();
		
		Vector3 moveTarget = scRGS.GetRacePos( true );
		// The speed effect coroutine receives the current coin color and the item drop count
		// worked out above.
		StartCoroutine( scRGS.InvokeSpeedEffect( moveTarget , CoinMaterialIndex , true , 0, itemDropNum ) );
		
		scPush.SetStatus(Push.PUSH_STATE.PUSH_RESUME);
	}

	public bool CheckFieldCapsul() {
		// object_karidomaで生成されたカプセル数を調査
		int GetChildCount = CoinParent.transform.childCount;
		// Counts every child of CoinParent, not only capsules. The result is true only when at
		// most one child is left.
		if( 1 < GetChildCount ) {
			return false;
		}
		return true;
	}
}
