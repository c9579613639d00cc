/*
 * Runs a two-runner race beside the coin pusher. Coin and cube pickups become distance for the
 * player and the enemy, and each frame that distance moves the runners, scrolls the background,
 * counts down the remaining-distance numbers, animates the speed meters and frames the race
 * camera. StartState must run first, because it fetches every collaborator from the GameState on
 * ScriptObject and every scene object from the ObjectController, and Update depends on those
 * references. TamaEffect launches the pickup effect and starts coroutines that add distance after
 * a delay. Update then sees the changed PlayerDistance or EnemyDistance, turns it into map targets
 * through the MoveCardPosition methods, and ends the race once either runner reaches
 * TotalRaceDistance. In PVP, gains stop at a gate every quarter of the race and the check methods
 * swap cards there; outside PVP, each quarter shows a rest banner and, for the player, loads the
 * next row of the adjustment table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////
/// <summary>
/// レースゲーム用
/// </summary>
//////////////////////////////////////////////////////////////
public class RaceGameState : MonoBehaviour
{

	/// <summary>
	/// Target zoom, recomputed each unpaused frame from the gap between the runners. It is
	/// CameraSizeMin when they are level and rises toward CameraSizeMax as the gap nears the
	/// reference length; Update eases the viewport's fullSize toward it.
	/// </summary>
	public float CameraZoom;
	/// <summary>
	/// Target world position for the race camera. StartState seeds it, Update rewrites x and y
	/// every frame, and the camera eases toward it.
	/// </summary>
	public Vector3 CameraPos;
	/// <summary>
	/// Point in the camera parent's space. Its world x is the highest camera x allowed, and its
	/// world y is the camera height when the runners are level.
	/// </summary>
	public Vector3 StartCameraPos = new Vector3(200, -35, 0);
	/// <summary>
	/// Point in the camera parent's space. Its world x is the lowest camera x allowed at minimum
	/// zoom; the limit shrinks toward zero as the zoom fraction grows.
	/// </summary>
	public Vector3 EndCameraPos = new Vector3(-165, -35, 0);
	/// <summary>
	/// Point whose world y the camera height moves toward as the gap between the runners grows
	/// toward the reference length.
	/// </summary>
	public Vector3 MaxCameraPos = new Vector3(0, 0, 0);
	public float CameraSizeMin = 1.0f;
	public float CameraSizeMax = 1.5f;
	/// <summary>
	/// The difference of these two values (150 - (-150) = 300 with the defaults) is transformed as
	/// a point by the runners' parent. Its x is the reference gap that scales zoom and camera
	/// height.
	/// </summary>
	public float CardPosMin_x = 150;
	public float CardPosMax_x = -150;

	
	//////////////////////////////////////////////////////////////
	// ENUM
	//////////////////////////////////////////////////////////////
	public enum RACE_PHASE {
		INIT,
		DISTANCE_COUNT,
		WAIT_TIME,
        MOVE,
		RESULT,
	}

    //////////////////////////////////////////////////////////
    // 変数
    //////////////////////////////////////////////////////////
	private const float CARD_MAP_LEN = -400f;
	/// <summary>
	/// Local x of a runner at distance zero. The MoveCardPosition methods add distance ×
	/// CARD_MAP_LEN / TotalRaceDistance, so the full distance lands at 200 + (-400) = -200.
	/// </summary>
	private const float CARD_MAP_START_POS = 200f;
	/// <summary>
	/// Lowest x allowed for the enemy's map target. The same value is also used as the z of effect
	/// positions in TamaEffect and GetRacePos.
	/// </summary>
	private const float CARD_MAP_END_POS = -200f;
    /// <summary>
    /// StartState sets this to INIT, and it is changed only through SetGamePhase. Update does not
    /// branch on it.
    /// </summary>
    public RACE_PHASE GamePhase;
    public bool IsGameEnd;
    public bool IsPhaseInit;

	// BGアニメーション
    public bool isBGAnimPlaying;
	/// <summary>
	/// Clip names on the two background objects. The background scrolls by changing these clips'
	/// playback speed, not by playing and stopping them.
	/// </summary>
	private const string animBG_00_name = "Race_bg0_texture";
	private const string animBG_01_name = "Race_bg1_texture";
	
    // 距離系のパラメータ
    public int TotalRaceDistance;
    /// <summary>
    /// Distance covered by the player, raised by InvokeSpeedEffect. Update compares it with
    /// LastPlayerDistance to detect movement, and the player wins once it reaches
    /// TotalRaceDistance.
    /// </summary>
    public int PlayerDistance;
    /// <summary>
    /// Remaining distance (TotalRaceDistance minus covered distance, never below zero). The
    /// player's counter font is eased down toward this value.
    /// </summary>
    public int DispPlayerDistance;
    /// <summary>
    /// Distance covered by the enemy, raised by SpeedEnemyEffect. The player loses once it reaches
    /// TotalRaceDistance.
    /// </summary>
    public int EnemyDistance;
    /// <summary>
    /// Remaining enemy distance that the enemy's counter font is eased toward.
    /// </summary>
    public int DispEnemyDistance;

    // 味方モンスター
    [HideInInspector]
    public GameObject objPlayer;
    /// <summary>
    /// Texture child whose Animation plays the monAniName clips. The objPlayer field above is the
    /// object that slides along the map.
    /// </summary>
    [HideInInspector]
    public GameObject objPlayer_tex;

    [HideInInspector]
    public GameObject objEnemy_tex;
    // エネミー
    [HideInInspector]
    public GameObject objEnemy;

    // 背景、エフェクト
    private GameObject objBG_00;
    private GameObject objBG_01;
    /// <summary>
    /// Prefab cloned by TamaEffect for each pickup that flies toward a runner or a life display.
    /// </summary>
    private GameObject objCountEffect;
    /// <summary>
    /// Parent of the spawned effects. Positions from GetRacePos and GetLifePos are expressed in the
    /// space of this object's parent.
    /// </summary>
    private GameObject objTamaParent;
    /// <summary>
    /// Prefab cloned for each distance gain; its NumberFont child shows the size of the step.
    /// </summary>
    private GameObject preTravelDistance;
    /// <summary>
    /// Dust effect that Update shows while the matching speed readout is above zero;
    /// BGAnimationStop hides it.
    /// </summary>
    private GameObject objEnemySmoke;
    private GameObject objPlayerSmoke;


	/// <summary>
	/// Rest banners. StartState parks them at x = -300, and at race end Update plays their out clip
	/// only when x is greater than -300, which it treats as still showing.
	/// </summary>
	private GameObject objRest_e;
	private GameObject objRest_p;

	// 距離
    private NumberFont fontDistance_p;
    /// <summary>
    /// Remaining-distance counters. During play they are eased toward DispPlayerDistance and
    /// DispEnemyDistance; at race end they are set directly.
    /// </summary>
    private NumberFont fontDistance_e;

    // スピード
    private NumberFont fontEnemySpeedNum;
    /// <summary>
    /// Speed readouts. Their digit sprites are recolored from speedMeterColor whenever the speed
    /// rank changes.
    /// </summary>
    private NumberFont fontPlayerSpeedNum;

	// マップ
	private Animation animMapEnemy1;
	/// <summary>
	/// This marker and animMapPlayer2 act as scrubbers. Their speed stays 0, and Update sets their
	/// time from EnemyMapPos and PlayerMapPos, which range from 0 to 4.
	/// </summary>
	private Animation animMapEnemy2;
	private Animation animMapPlayer1;
	private Animation animMapPlayer2;

	/// <summary>
	/// Update returns at once while this is true, which freezes movement, meters, rests and the
	/// camera. Only Update reads this flag.
	/// </summary>
	public bool isPause;
	/// <summary>
	/// Distances seen on an earlier frame. When a distance differs from its copy, Update
	/// repositions the runner and starts a new scroll window.
	/// </summary>
	private int LastPlayerDistance = -1;
	private int LastEnemyDistance = -1;
	/// <summary>
	/// Seconds after a movement during which the background keeps scrolling and the counters keep
	/// easing.
	/// </summary>
	private float BG_SCROLL_TIME = 1f;
	/// <summary>
	/// Seconds a rest banner stays up before its out clip plays.
	/// </summary>
	private float REST_DISP_TIME = 3f;
    
    /// <summary>
    /// Digit colors, indexed by the rank 0 to 4 that GetSpeedRank returns.
    /// </summary>
    static Color[] speedMeterColor = new Color[] { new Color(1, 1, 1), new Color(113 / 255f, 210 / 255f, 250 / 255f), new Color(5 / 255f, 228 / 255f, 5 / 255f), new Color(1, 1, 0), new Color(1, 98 / 255f, 98 / 255f) };
    /// <summary>
    /// Inclusive upper bounds for ranks 0 to 3 of a speed ratio; anything above the last bound is
    /// rank 4. Example: a ratio of 0.9 is above 0.73 and at most 1.14, so it is rank 2.
    /// </summary>
    static float[] speedMeterRank = new float[] { 0.38f, 0.73f, 1.14f, 1.52f };

    /// <summary>
    /// Shared coin bonus table. CoefficientUpdate picks the enemy's coin bonus from it, using the
    /// card-game result.
    /// </summary>
    static int[] CoinBonus = PusherData.gCoinBonus;

    /// <summary>
    /// Update, BGAnimationStop and GetRacePos refer to these clips by index (0 to 3 run clips, 4 to
    /// 6 effect clips), so the order must stay as it is.
    /// </summary>
    public static string[] monAniName = new string[]
    {
        "monster_anm_run00",     // running
        "monster_anm_run01",     // winning
        "monster_anm_run02",     // running speedup
        "monster_anm_run03",     // running speeddown
        "monster_eff_banana",
        "monster_eff_bombclear",
        "monster_eff_bananaBack"
    };
    // ゲームオブジェクト取得関連
    GameState scGS;
    /// <summary>
    /// These collaborators are copied from the GameState in StartState and are null until that
    /// call.
    /// </summary>
    CoinPusherController scCPC;
    ObjectController scObjCtl;
    CardGameState scCGS;
    Skills scSkill;
    OperaSkills scOpeSkill;
    CreateCoin scCreCoin;
    MainGameButton scMGB;
    Camera cameraUI;
    /// <summary>
    /// Used with cameraUI to map a runner's world position into UI space in GetRacePos.
    /// </summary>
    public Camera cameraRace;

	// カメラ
	private GameObject objCamera;
	/// <summary>
	/// Viewport on the UIRaceCamera object; Update eases its fullSize toward CameraZoom.
	/// </summary>
	private UIViewport viewport;

	// 移動先座標
	public Vector3 PlayerMovePos;
	/// <summary>
	/// Target local positions that the runners ease toward each frame. After the race ends, both x
	/// values are forced to -700.
	/// </summary>
	public Vector3 EnemyMovePos;
	/// <summary>
	/// Marker progress from 0 to 4, equal to covered distance × 4 / TotalRaceDistance, used as the
	/// marker animation time.
	/// </summary>
	private float EnemyMapPos;
	private float PlayerMapPos;

    // スピードメーター関連
    float nextSpeedMeter;
    /// <summary>
    /// Each gain sets nextSpeedMeter as the player's meter target. nowSpeedMeter adopts it one
    /// second after speedMeterTime, and both return to zero two seconds after resetSpeedTimeP or
    /// when a scroll window ends.
    /// </summary>
    float nowSpeedMeter;
    float speedMeterTime;
    /// <summary>
    /// Frame counters that make the meters jitter. meterFlag flips every 7 frames, and
    /// meterCounter2 steps through 0 to 5 three times per 7 frames to set the size of the wobble.
    /// </summary>
    int meterCounter = 0;
    int meterCounter2 = 0;
    bool meterFlag = false;
    // PVP関連
    float nextSpeedMeterE;
    float resetSpeedTimeP;
    float resetSpeedTimeE;
    /// <summary>
    /// Smoothed meter values that the readouts are built from.
    /// </summary>
    float dispSpeedMeterE;
    float dispSpeedMeterP;
	/// <summary>
	/// Last rank applied to each readout, so the recoloring runs only when the rank changes.
	/// </summary>
	int speedRankE;
	int speedRankP;

	/// <summary>
	/// Set when the race is won or lost. After that, Update skips distance checks, meters and rests
	/// and only slides both runners off; GameContineu clears it.
	/// </summary>
	bool GameEndFlag = false;

	// BGスクロール
	float BGScrollStartTime;

    // 難易度調整
    // 難易度ポインタ
	public RACE_DETAIL_DATA.RaceAdjustment[] raceAdjusts;
	/// <summary>
	/// Row index into raceAdjusts. It starts at 0 and rises by one each time the player passes a
	/// quarter point outside PVP, and CoefficientUpdate then reads the new row.
	/// </summary>
	int milestone;
	/// <summary>
	/// Multipliers that CoefficientUpdate loads from raceAdjusts[milestone]. Until the first
	/// quarter is passed they keep their inspector or default values.
	/// </summary>
	public float ElementBonus_p = 1f;
	public float ElementBonus_e = 1f;
	/// <summary>
	/// Scales enemy gains and the enemy meter. EnemySpeedCoefficientMax holds the largest
	/// RaceCoefficient in the table and is used to scale the enemy's rank ratio.
	/// </summary>
	public float EnemySpeedCoefficient = 0.8f;
    public float EnemySpeedCoefficientMax = 0.8f;
	/// <summary>
	/// Enemy coin and cube bonuses, chosen in CoefficientUpdate from the player's card-game result.
	/// </summary>
	public int CoinBonusEnemy = 1;
    public float CubeBonusEnemy = 1f;

	//　レスト回数
	public int RestCounter_e = 1;
	/// <summary>
	/// Next quarter to check for each side, from 1 to 3. Quarter n fires when the distance exceeds
	/// TotalRaceDistance × n / 4, and checking stops once the counter reaches 4.
	/// </summary>
	public int RestCounter_p = 1;
    /// <summary>
    /// Time each rest banner was last shown; after REST_DISP_TIME has passed, its out clip plays.
    /// </summary>
    float RestStartTime_e;
    float RestStartTime_p;
    /// <summary>
    /// True while a rest banner is showing, so a second quarter in a row restarts the timer instead
    /// of replaying the in clip.
    /// </summary>
    bool RestStartFlag_e;
    bool RestStartFlag_p;

    float testSpeed_p;
    float testSpeed_e;
    float removeNum;

    /// <summary>
    /// While this is true, InvokeSpeedEffect's wait timer stops advancing, which holds back pending
    /// player gains.
    /// </summary>
    public bool flag;

    /// <summary>
    /// When false, Update still computes the camera targets but stops easing the viewport size and
    /// the camera position.
    /// </summary>
    public bool isCameraUpdate = true;

	/// <summary>
	/// 初期化します
	/// </summary>
	public void StartState()
	{	
		// スクリプトオブジェクト取得、登録
		GameState tmp = GameObject.Find("ScriptObject").GetComponent<GameState>();
		// Every later method reaches the other controllers through these fields, so StartState has
		// to run before the first unpaused Update.
		scGS = tmp;
		scObjCtl = tmp.scObjCtl;
		scCPC = tmp.scCPC;
		scCGS = tmp.scCGS;
		scSkill = tmp.scSkill;
		scOpeSkill = tmp.scOpeSkill;
		scCreCoin = tmp.scCreCoin;
        scMGB = tmp.scMGB;

		// ゲームオブジェクト登録
		objPlayer = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player);
		objPlayer_tex = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_player_texture);
        // Both runners start at CARD_MAP_START_POS with their move targets on the same spot, so
        // nothing slides at the start.
        Vector3 TmpPos = objPlayer.transform.localPosition;
        TmpPos.x = CARD_MAP_START_POS;
        objPlayer.transform.localPosition = TmpPos;
        PlayerMovePos = TmpPos;
		
		objEnemy = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy);
		objEnemy_tex = scObjCtl.GetUseObject(GameEnum.eUseObject.bg_enemy_texture);
		TmpPos = objEnemy.transform.localPosition;
        TmpPos.x = CARD_MAP_START_POS;
        objEnemy.transform.localPosition = TmpPos;
        EnemyMovePos = TmpPos;
		
		// パラメータ初期化
		PlayerDistance = 0;
		EnemyDistance = 0;
		// Matching the Last values to the reset distances keeps the first Update from treating the
		// reset as movement.
		LastPlayerDistance = PlayerDistance;
		LastEnemyDistance = EnemyDistance;
		// Backdating by BG_SCROLL_TIME makes the scroll window already expired, so the background
		// stays still until the first gain.
		BGScrollStartTime = Time.time - BG_SCROLL_TIME;
		objTamaParent = scObjCtl.GetUseObject(GameEnum.eUseObject.prefabParent);
		GameObject tmpObj = scObjCtl.GetUseObject(GameEnum.eUseObject.p_rest_font);
		fontDistance_p = tmpObj.GetComponent<NumberFont>();
		// The counters start at the full race length because nothing has been covered yet.
		fontDistance_p.Value = TotalRaceDistance;
        DispPlayerDistance = TotalRaceDistance;
		
		tmpObj = scObjCtl.GetUseObject(GameEnum.eUseObject.e_rest_font);
		fontDistance_e = tmpObj.GetComponent<NumberFont>();
		fontDistance_e.Value = TotalRaceDistance;
        DispEnemyDistance = TotalRaceDistance;
        
        tmpObj = scObjCtl.GetUseObject(GameEnum.eUseObject.EnemySpeedNum);
        fontEnemySpeedNum = tmpObj.GetComponent<NumberFont>();
        fontEnemySpeedNum.Value = 0;

        tmpObj = scObjCtl.GetUseObject(GameEnum.eUseObject.PlayerSpeedNum);
        fontPlayerSpeedNum = tmpObj.GetComponent<NumberFont>();
        fontPlayerSpeedNum.Value = 0;

		objBG_00 = scObjCtl.GetUseObject(GameEnum.eUseObject._bg00);
		// The clip is started and then frozen at speed 0. BGAnimationPlay later scrolls it only by
		// raising the speed.
		objBG_00.animation.Play(animBG_00_name);
		objBG_00.animation[animBG_00_name].speed = 0;

		objBG_01 = scObjCtl.GetUseObject(GameEnum.eUseObject._bg01);
		objBG_01.animation.Play(animBG_01_name);
		objBG_01.animation[animBG_01_name].speed = 0;

		animMapEnemy2 = scObjCtl.GetUseObject(GameEnum.eUseObject.map_e_mark).GetComponent<Animation>();
		// The map markers are frozen the same way, and Update scrubs their time from the map
		// progress.
		animMapEnemy2.Play();
		animMapEnemy2["map_e_mark_spr"].speed = 0;

		animMapPlayer2 = scObjCtl.GetUseObject(GameEnum.eUseObject.map_p_mark).GetComponent<Animation>();
		animMapPlayer2.Play();
		animMapPlayer2["map_p_mark_spr"].speed = 0;

		Vector3 pos = Vector3.zero;
		// x = -300 parks the rest banners off screen, and Update's x > -300 test depends on this
		// value.
		pos.x = -300;
		objRest_e = scObjCtl.GetUseObject(GameEnum.eUseObject.e_rest);
		objRest_e.transform.localPosition = pos;
		objRest_p = scObjCtl.GetUseObject(GameEnum.eUseObject.p_rest);
		objRest_p.transform.localPosition = pos;
		
		objCountEffect = scObjCtl.GetUseObject(GameEnum.eUsePrefab.coin_get_effect);
		preTravelDistance = scObjCtl.GetUseObject(GameEnum.eUsePrefab.TravelDistanceRoot);

        objEnemySmoke = scObjCtl.GetUseObject(GameEnum.eUseObject.e_EFF_smoke);
        objEnemySmoke.SetActive(false);
        objPlayerSmoke = scObjCtl.GetUseObject(GameEnum.eUseObject.p_EFF_smoke);
        objPlayerSmoke.SetActive(false);

        cameraUI = scObjCtl.GetUseObject(GameEnum.eUseObject.UICamera).camera;
        cameraRace = scObjCtl.GetUseObject(GameEnum.eUseObject.UIRaceCamera).camera;
		IsGameEnd = false;
		IsPhaseInit = false;
		GamePhase = RACE_PHASE.INIT;
		EnemyMapPos = 0f;
		PlayerMapPos = 0f;
		GameEndFlag = false;
		RestCounter_e = 1;
		RestCounter_p = 1;
        isBGAnimPlaying = false;
		// milestone goes back to 0 so that the first player quarter loads row 1 of raceAdjusts.
		milestone = 0;
        isCameraUpdate = true;

		objCamera = GameObject.Find("UIRaceCamera");
		viewport = objCamera.GetComponent<UIViewport>();
		CameraZoom = CameraSizeMin;
		// Initial camera target; the first unpaused Update overwrites its x and y.
		CameraPos = new Vector3(0.6852314f, 53.44792f, 0);
	}

    /// <summary>
    /// Puts the enemy back at the start after a continue while the player keeps their progress. The
    /// enemy counter shows the full length, the runner is placed at CARD_MAP_START_POS, and
    /// EnemyDistance becomes 0. LastEnemyDistance still holds the old value, so the next Update
    /// sees a change and recomputes the enemy target.
    /// </summary>
    public void GameContineu()
    {
		EnemyDistance = TotalRaceDistance;
		fontDistance_e.Value = EnemyDistance;
		Vector3 TmpPos = objEnemy.transform.localPosition;
        TmpPos.x = CARD_MAP_START_POS;
		EnemyMovePos = TmpPos;
        objEnemy.transform.localPosition = TmpPos;
        EnemyDistance = 0;
		GameEndFlag = false;
    }


/// <summary>
/// Switches GamePhase and clears IsPhaseInit.
/// </summary>
void SetGamePhase(RACE_PHASE phase)
{
	GamePhase = phase;
	IsPhaseInit = false;
}


	/// <summary>
	/// 重みと判定処理 player
	/// </summary>
	/// <returns>ゴールに到達したか</returns>
	bool MoveCardPositionPlayer2()
	{
		// Reaching or passing TotalRaceDistance counts as a win. The distance is then capped at
		// the race length before it is mapped, so the runner never goes past the goal.
		float playerPos = PlayerDistance;
		bool IsWin = false;
		
		// トータル写真枚数を越えたか判定して、ゲームオーバーにする
		if (TotalRaceDistance <= playerPos) {
			IsWin = true;
		}
		// Map units per unit of distance, negative because runners move toward smaller x. Example:
		// with TotalRaceDistance 1000 this is -0.4, so distance 250 maps to x = 200 - 100 = 100, a
		// remaining distance of 750 and a marker progress of 1.0.
		float PosNum = CARD_MAP_LEN / TotalRaceDistance;
		
		// The target keeps the runner's current y and z; only x is recomputed.
		Vector3 TmpPos = objPlayer.transform.localPosition;
		float PlayerPosTemp = (playerPos < TotalRaceDistance) ? playerPos : TotalRaceDistance;
		DispPlayerDistance = (int)(TotalRaceDistance - PlayerPosTemp);
		PlayerMapPos = (PlayerPosTemp) * (4f/TotalRaceDistance);
		PlayerPosTemp = PlayerPosTemp*PosNum;
		TmpPos.x = CARD_MAP_START_POS + PlayerPosTemp;
		PlayerMovePos = TmpPos;
		return IsWin;

	}
	
	/// <summary>
	/// 残り歩数と判定処理 enemy
	/// </summary>
	bool MoveCardPositionEnemy2()
	{
		// Same goal test and mapping as for the player, followed by an adjustment relative to the
		// player's target.
		float enemyPos = EnemyDistance;
		bool IsGameOver = false;
		
		// トータル写真枚数を越えたか判定して、ゲームオーバーにする
		if (TotalRaceDistance <= enemyPos) {
			IsGameOver = true;
		}
		float PosNum = CARD_MAP_LEN / TotalRaceDistance;
		
		Vector3 TmpPos = objEnemy.transform.localPosition;
		float EnemyPosTemp = (enemyPos < TotalRaceDistance) ? enemyPos : TotalRaceDistance;
		DispEnemyDistance = (int)(TotalRaceDistance - EnemyPosTemp);
		EnemyMapPos = (EnemyPosTemp) * (4f/TotalRaceDistance);
		EnemyPosTemp = EnemyPosTemp*PosNum;
		TmpPos.x = CARD_MAP_START_POS + EnemyPosTemp;
		EnemyMovePos = TmpPos;
		// Widens the enemy's lead or lag so the offset from the player's target is 4 times the raw
		// offset. Example: player target 100 and raw enemy x 80 give 80 + (80 - 100) × 3 = 20.
		EnemyMovePos.x = EnemyMovePos.x + ((EnemyMovePos.x - PlayerMovePos.x) * 3f);

		// If the enemy's offset from the player is -200 or less, its x is set to -200; the next
		// line then caps x at the start position of 200. This needs PlayerMovePos to be current,
		// which is why callers compute the player first.
		EnemyMovePos.x = (EnemyMovePos.x - PlayerMovePos.x > CARD_MAP_END_POS ) ? EnemyMovePos.x : CARD_MAP_END_POS;
		EnemyMovePos.x = (EnemyMovePos.x < CARD_MAP_START_POS ) ? EnemyMovePos.x : CARD_MAP_START_POS;

		return IsGameOver;

	}


	/// <summary>
	/// Per-frame driver. While the race runs, it reacts to distance changes, ends the race, scrolls
	/// the background, and animates the meters, runner clips and rests. Every unpaused frame it
	/// also updates the camera and marker targets and then eases the runners and the camera toward
	/// them.
	/// </summary>
	private void Update()
	{
        if (isPause) {
            return;
        }

		bool isScrollStart = false;
		bool isMoveEnemy = false;
        if (!GameEndFlag) {
            // 自機 ////////////////////////////////////////////////////////////////
			if (PlayerDistance != LastPlayerDistance) {
				// Any change in player distance counts, including a drop, because confusion can
				// subtract distance. A change starts a scroll window and a reposition.
				isScrollStart = true;
				LastPlayerDistance = PlayerDistance;
			}
			if (isScrollStart) {
				// PVP・・・順位倍率チェック
				CheckPvpRaceDistance_Player();
				// Both PVP gate checks run only on frames where the player's distance changed, so
				// the enemy's gate is not checked on frames where only the enemy moved.
				CheckPvpRaceDistance_Enemy();
				bool isGameWin = MoveCardPositionPlayer2();

				if (isGameWin) {
					// ゲームクリアにする
					scGS.SetGamePhase(GameState.GAME_PHASE.GAME_CLEAR);
										
					// A banner whose x is above the parked -300 gets its out clip, so no rest
					// banner stays up after the race.
					Vector3 tmpPos = objRest_e.transform.localPosition;
					if (tmpPos.x > -300f) {
						objRest_e.animation.Play("main_rest_eout");
					}
					tmpPos = objRest_p.transform.localPosition;
					if (tmpPos.x > -300f) {
						objRest_p.animation.Play("main_rest_pout");
					}
					// Outside PVP, any active operated skill is cancelled when the race ends.
					if (!scGS.isPVP) {
						scGS.scOpeSkill.CancelSkill();
					}
					// Setting the flag here also stops the enemy branch below from reporting a
					// loss on the same frame.
					GameEndFlag = true;
					
					// 距離表示用
					fontDistance_p.Value = DispPlayerDistance;
					// The counters jump straight to their final values, because the easing code
					// below stops once GameEndFlag is set.
					fontDistance_e.Value = DispEnemyDistance;

                    // If play was paused through timeScale, the pause is released before the clear
                    // screen is enabled.
                    if (Time.timeScale == 0) {
                        scMGB.PauseOffButton();
                    }
                    scMGB.GameClearEnable();
                } else {
                }
            }
			
			// 相手 ////////////////////////////////////////////////////////////////
			if (EnemyDistance != LastEnemyDistance) {
				// Enemy movement is detected the same way as player movement.
				isMoveEnemy = true;
				LastEnemyDistance = EnemyDistance;
			}
			// The enemy target is recomputed even when only the player moved, because the enemy's
			// map x depends on the player's target.
			if ( isScrollStart || isMoveEnemy) {
				bool IsGameOver = MoveCardPositionEnemy2();
				if (IsGameOver && !GameEndFlag) {
					// ゲームオーバーにする
					Vector3 tmpPos = objRest_e.transform.localPosition;
					if (tmpPos.x > -300f) {
						objRest_e.animation.Play("main_rest_eout");
					}
					tmpPos = objRest_p.transform.localPosition;
					if (tmpPos.x > -300f) {
						objRest_p.animation.Play("main_rest_pout");
					}
					scGS.SetGamePhase(GameState.GAME_PHASE.GAME_OVER_RACE);
					if (!scGS.isPVP) {
						scGS.scOpeSkill.CancelSkill();
					}
					GameEndFlag = true;
					
					// 距離表示用
					fontDistance_p.Value = DispPlayerDistance;
					fontDistance_e.Value = DispEnemyDistance;

                    if (Time.timeScale == 0) {
                        scMGB.PauseOffButton();
                    }
                    scMGB.GameOverEnable();
                    
				} else {
					// Any movement that does not end the race restarts the scroll window.
					BGScrollStartTime = Time.time;
				}
					
			}
		}
		
		// スクロール終了まで
		if (!GameEndFlag) {
			// Seconds since the last movement. Within BG_SCROLL_TIME the background scrolls and
			// the counters ease; after that the scrolling winds down.
			float timeRap = Time.time - BGScrollStartTime;
			if (timeRap < BG_SCROLL_TIME) {
				if (DispPlayerDistance < fontDistance_p.Value) {
					int difNum = fontDistance_p.Value - DispPlayerDistance;
					// Scroll speed grows with how far the shown counter lags behind the real
					// remaining distance and is kept between 1 and 3. TotalRaceDistance / 10 is
					// integer division. Example: a total of 1000 and a lag of 50 give 3 × 50 / 100
					// = 1.5.
					float SpeedNum = (3f * difNum) / (TotalRaceDistance / 10);
					SpeedNum = (3f < SpeedNum) ? 3f : SpeedNum;
					SpeedNum = (SpeedNum < 1f) ? 1f : SpeedNum;
					// The speed eases toward that value instead of jumping to it.
					float speed = Mathf.Lerp(objBG_00.animation[animBG_00_name].speed, SpeedNum, Time.deltaTime);
					BGAnimationPlay(speed);
					// The counter eases down and is truncated to an int, so it drops by at least
					// one per frame. The next statement snaps it to the target once it is within
					// one.
					fontDistance_p.Value = (int)Mathf.Lerp(fontDistance_p.Value, DispPlayerDistance, Time.deltaTime * 0.5f);
                    fontDistance_p.Value = (DispPlayerDistance + 1 < fontDistance_p.Value) ? fontDistance_p.Value : DispPlayerDistance;
				}
                if (DispEnemyDistance < fontDistance_e.Value) {

                    // Enemy progress alone also starts the background at speed 1 when it is
                    // stopped.
                    if (objBG_00.animation[animBG_00_name].speed == 0) {
                        BGAnimationPlay(1f);
                    }

					fontDistance_e.Value = (int)Mathf.Lerp(fontDistance_e.Value, DispEnemyDistance, Time.deltaTime * 0.5f);
                    fontDistance_e.Value = (DispEnemyDistance + 1 < fontDistance_e.Value) ? fontDistance_e.Value : DispEnemyDistance;
				}
			}
			else {
                // ゲームオブジェクトは停止する
                if (0.1f < objBG_00.animation[animBG_00_name].speed) {
                    // After the window, the scroll speed decays toward zero. At 0.1 or below the
                    // background stops, but only when neither runner is playing effect clip 4.
                    float f = Mathf.Lerp(objBG_00.animation[animBG_00_name].speed, 0f, Time.deltaTime * 2f);
                    BGAnimationPlay(f);
                } else if (objBG_00.animation[animBG_00_name].speed != 0f && !objPlayer_tex.animation.IsPlaying(monAniName[4]) && !objEnemy_tex.animation.IsPlaying(monAniName[4])) {
                    BGAnimationStop();
                }
                // The player meter values are zeroed whenever the scroll window has expired.
                nowSpeedMeter = nextSpeedMeter = 0.0f;
            }

            // スピードメーター処理
            if (1 < Time.time - speedMeterTime) {
                // A delayed coin gain sets nextSpeedMeter, and nowSpeedMeter adopts it once a
                // second has passed since speedMeterTime. Cube gains set both values at once.
                nowSpeedMeter = nextSpeedMeter;
            }

            // Two seconds without a gain zero the player meter; the enemy check below works the
            // same way.
            if (2 < Time.time - resetSpeedTimeP) {
                nowSpeedMeter = nextSpeedMeter = 0.0f;
            }
            if (2 < Time.time - resetSpeedTimeE) {
                nextSpeedMeterE = 0.0f;
            }

            // Advances the jitter counters used by both meters.
            meterCounter++;
            if (6 < meterCounter) {
                meterFlag = !meterFlag;
                meterCounter = 0;
            }

            if (meterCounter % 3 == 0) {
                meterCounter2++;
                if (5 < meterCounter2) {
                    meterCounter2 = 0;
                }
            }

            // The wobble is meterCounter2 percent of the meter value, negative while meterFlag is
            // set. Example: a meter of 200 with the counter at 3 gives a wobble of ±6.
            float tmpSpeedMeter = nowSpeedMeter * 0.01f * meterCounter2;
            if (meterFlag) tmpSpeedMeter *= -1f;
            // The shown value eases toward the target plus the wobble, and the wobble is added
            // once more for the readout.
            dispSpeedMeterP = Mathf.Lerp(dispSpeedMeterP, nowSpeedMeter + tmpSpeedMeter, Time.deltaTime * 5f);
            float tmpSpeedMeterP = dispSpeedMeterP + tmpSpeedMeter;
            // Rank comes from the ratio of the reading to the selected player card's Speed.
            // Example: Speed 100 and a reading of 80 give 0.8, which is rank 2.
            int rankP = GetSpeedRank(tmpSpeedMeterP / scCGS.PlayerCards[scCGS.SelectPlayerCard].Speed);

            fontPlayerSpeedNum.Value = (int)tmpSpeedMeterP;
            // This runs only when the rank changes. A higher rank replays the parent's animation,
            // and every digit sprite takes the new rank's color.
            if (rankP != speedRankP) {
                if (speedRankP < rankP) {
                    fontPlayerSpeedNum.transform.parent.animation.Play();
                }
                int chldNum = fontPlayerSpeedNum.transform.childCount;
                for (int i = 0; i < chldNum; i++) {
                    Transform trf = fontPlayerSpeedNum.transform.GetChild(i);
                    UISprite spr = trf.GetComponent<UISprite>();
                    if (spr != null) {
                        spr.color = speedMeterColor[rankP];
                    }
                }
                speedRankP = rankP;
            }

            tmpSpeedMeter = nextSpeedMeterE * 0.01f * meterCounter2;
            if (meterFlag) tmpSpeedMeter *= -1f;
            dispSpeedMeterE = Mathf.Lerp(dispSpeedMeterE, nextSpeedMeterE + tmpSpeedMeter, Time.deltaTime * 5f);
            float tmpSpeedMeterE = dispSpeedMeterE + tmpSpeedMeter;
            // The enemy reading is doubled to offset the halving of coin meter values in
            // SpeedEnemyEffect, then divided by Speed × EnemySpeedCoefficientMax. Example: Speed
            // 100, a maximum of 0.8 and a reading of 40 give 80 / 80 = 1.0, which is rank 2.
            int rankE = GetSpeedRank(tmpSpeedMeterE * 2f / (scCGS.EnemyCards[scCGS.SelectEnemyCard].Speed * EnemySpeedCoefficientMax));

            fontEnemySpeedNum.Value = (int)tmpSpeedMeterE;
            if (rankE != speedRankE) {
                if (speedRankE < rankE) {
                    fontEnemySpeedNum.transform.parent.animation.Play();
                }
                int chldNum = fontEnemySpeedNum.transform.childCount;
                for (int i = 0; i < chldNum; i++) {
                    Transform trf = fontEnemySpeedNum.transform.GetChild(i);
                    UISprite spr = trf.GetComponent<UISprite>();
                    if (spr != null) {
                        spr.color = speedMeterColor[rankE];
                    }
                }
                speedRankE = rankE;
            }

            // アニメーション
            if (0 < fontPlayerSpeedNum.Value) {

                // While the readout is positive, the plain run clip is crossfaded to clip 2 when a
                // player speed-up skill is listed, and to clip 1 otherwise.
                if (objPlayer_tex.animation.IsPlaying(monAniName[0])) {
                    if (0 < scSkill.listSpeedUp_p.Count) {
                        objPlayer_tex.animation.CrossFade(monAniName[2], 0.2f);
                    } else {
                        objPlayer_tex.animation.CrossFade(monAniName[1], 0.2f);
                    } 
                }
                // Banana sequence shared with OperaSkills through chengeBanAnimState. State 1
                // waits for clip 4 to end, then plays clip 6 and moves to state 2; state 2 waits
                // for clip 6 to end, then returns to clip 0 and state 0.
                if ( !objPlayer_tex.animation.IsPlaying( monAniName[4] ) && scOpeSkill.chengeBanAnimState == 1 ) 
                {
                    objPlayer_tex.animation.CrossFade(monAniName[6], 0.2f);
                    scOpeSkill.chengeBanAnimState = 2;
                }
                else if(!objPlayer_tex.animation.IsPlaying( monAniName[6] ) && scOpeSkill.chengeBanAnimState == 2 ){
                    objPlayer_tex.animation.CrossFade(monAniName[0], 0.2f);
                    scOpeSkill.chengeBanAnimState = 0;
                }
                // The dust effect shows only while the player readout is above zero.
                if (!objPlayerSmoke.activeSelf) {
                    objPlayerSmoke.SetActive(true);
                }
            } else {
                // When the runner is stopped, the same banana sequence runs, except that state 1
                // also waits until clip 0 is not playing.
                if (!objPlayer_tex.animation.IsPlaying( monAniName[0] ) && !objPlayer_tex.animation.IsPlaying( monAniName[4] ) && scOpeSkill.chengeBanAnimState == 1 ) {
                    objPlayer_tex.animation.CrossFade(monAniName[6], 0.2f);
                    scOpeSkill.chengeBanAnimState = 2;
                } else if(!objPlayer_tex.animation.IsPlaying( monAniName[6] ) && scOpeSkill.chengeBanAnimState == 2 ){
                    objPlayer_tex.animation.CrossFade( monAniName[0], 0.2f);
                    scOpeSkill.chengeBanAnimState = 0;
                }

                // With no banana step pending, an idle runner falls back to clip 0 unless effect
                // clip 4 is playing.
                if (!objPlayer_tex.animation.IsPlaying( monAniName[0] ) && !objPlayer_tex.animation.IsPlaying( monAniName[4] ) && scOpeSkill.chengeBanAnimState == 0) {
                    objPlayer_tex.animation.CrossFade(monAniName[0], 0.2f);
                }
                if (objPlayerSmoke.activeSelf) {
                    objPlayerSmoke.SetActive(false);
                }
            }

            if (0 < fontEnemySpeedNum.Value) {

                // The enemy mirrors the player's logic, using clip 3 while an enemy speed-down
                // skill is listed and using the banana state kept in Skills.
                if (objEnemy_tex.animation.IsPlaying(monAniName[0])) {
                    if (0 < scSkill.listSpeedDown_e.Count) {
                        objEnemy_tex.animation.CrossFade(monAniName[3], 0.2f);
                    } else {
                        objEnemy_tex.animation.CrossFade(monAniName[1], 0.2f);
                    } 
                }
                // Enemy banana sequence, with the same states 1 and 2 as the player's.
                if ( !objEnemy_tex.animation.IsPlaying( monAniName[4] ) && scSkill.enamyChengeBanAnimState == 1 ) 
                {
                    objEnemy_tex.animation.CrossFade(monAniName[6], 0.2f);
                    scSkill.enamyChengeBanAnimState = 2;
                }
                else if(!objEnemy_tex.animation.IsPlaying( monAniName[6] ) && scSkill.enamyChengeBanAnimState == 2 ){
                    objEnemy_tex.animation.CrossFade(monAniName[0], 0.2f);
                    scSkill.enamyChengeBanAnimState = 0;
                }
                if (!objEnemySmoke.activeSelf) {
                    objEnemySmoke.SetActive(true);
                }


            } else {
                if ( !objEnemy_tex.animation.IsPlaying( monAniName[0] ) && !objEnemy_tex.animation.IsPlaying( monAniName[4] ) && scSkill.enamyChengeBanAnimState == 1 ) {
                    objEnemy_tex.animation.CrossFade(monAniName[6], 0.2f);
                    scSkill.enamyChengeBanAnimState = 2;
                } else if(!objEnemy_tex.animation.IsPlaying( monAniName[6] ) && scSkill.enamyChengeBanAnimState == 2 ){
                    objEnemy_tex.animation.CrossFade( monAniName[0], 0.2f);
                    scSkill.enamyChengeBanAnimState = 0;
                }

                if (!objEnemy_tex.animation.IsPlaying( monAniName[0] ) && !objEnemy_tex.animation.IsPlaying( monAniName[4] ) && scSkill.enamyChengeBanAnimState == 0) {
                    objEnemy_tex.animation.CrossFade(monAniName[0], 0.2f);
                }
                if (objEnemySmoke.activeSelf) {
                    objEnemySmoke.SetActive(false);
                }
            }
            // レスト

            if (!gameObject.GetComponent<GameState>().isPVP) {
                // Rests happen only outside PVP, judged by a GameState on this same object.
                // Example: a total of 1000 gives rest points past 250, 500 and 750.
                if (RestCounter_e < 4) {
                    int restDist = (TotalRaceDistance * RestCounter_e) / 4;
                    if (restDist < EnemyDistance ) {
                        // If a banner is already showing, the in clip is skipped but the timer
                        // restarts, which keeps the banner up longer.
                        if (!RestStartFlag_e) {
                            objRest_e.animation.Play("main_rest_ein");
                        }
                        // Only one quarter advances per frame, so a jump past several quarters is
                        // handled over several frames.
                        RestCounter_e++;
                        RestStartTime_e = Time.time;
                        RestStartFlag_e = true;
                    }
                }
                // The banner leaves once REST_DISP_TIME seconds have passed since the last
                // quarter.
                if (RestStartFlag_e && REST_DISP_TIME < Time.time - RestStartTime_e) {
                    objRest_e.animation.Play("main_rest_eout");
                    RestStartFlag_e = false;
                }

                if (RestCounter_p < 4) {
                    int restDist = (TotalRaceDistance * RestCounter_p) / 4;

                    if (restDist < PlayerDistance ) {
                        if (!RestStartFlag_p) {
                            objRest_p.animation.Play("main_rest_pin");
                        }
                        RestCounter_p++;
                        // Player quarters also advance milestone and reload the coefficients, so
                        // raceAdjusts needs at least 4 rows (indices up to 3).
                        milestone += 1;
                        CoefficientUpdate();
                        RestStartTime_p = Time.time;
                        RestStartFlag_p = true;
                    }
                }
                if (RestStartFlag_p && REST_DISP_TIME < Time.time - RestStartTime_p) {
                    objRest_p.animation.Play("main_rest_pout");
                    RestStartFlag_p = false;
                }
            }
		}

		// The flag is set true here, so the camera and marker block below runs every unpaused
		// frame, including after the race has ended.
		isScrollStart = true;
		if (isScrollStart || isMoveEnemy) {
			// カメラ位置・ズーム
			float CameraCenter = objPlayer.transform.position.x - ((objPlayer.transform.position.x - objEnemy.transform.position.x)/2f);
			Vector3 CameraBase = objCamera.transform.parent.TransformPoint(StartCameraPos);
			// Reference gap: the CardPosMin_x - CardPosMax_x span, transformed as a point into
			// world space by the runners' parent.
			Vector3 CardLenght = objPlayer.transform.parent.TransformPoint(new Vector3(CardPosMin_x - CardPosMax_x, 0, 0));
			
			// Absolute world-space gap between the runners.
			float CardPos_x = (objEnemy.transform.position.x < objPlayer.transform.position.x)?objPlayer.transform.position.x - objEnemy.transform.position.x:objEnemy.transform.position.x - objPlayer.transform.position.x;
			// Zoom rises in proportion to gap / reference. Example: a minimum of 1.0, a maximum of
			// 1.5 and a gap half the reference give a zoom of 1.25.
			CameraZoom = (CardPos_x != 0)? CameraSizeMin + ((CameraSizeMax - CameraSizeMin)*(CardPos_x/CardLenght.x)):CameraSizeMin;
			float EndCameraPosX = objCamera.transform.parent.TransformPoint(EndCameraPos).x;
			// Lowest camera x allowed: the end point's x scaled by (1 - zoom fraction). At zoom
			// 1.25 (fraction 0.5) it is half the end point's x.
			float CameraPosMinX = (CameraZoom - CameraSizeMin != 0)? EndCameraPosX - (EndCameraPosX*((CameraZoom - CameraSizeMin)/(CameraSizeMax - CameraSizeMin))):objCamera.transform.parent.TransformPoint(EndCameraPos).x;
			// Camera x follows the midpoint but is held between that lower limit and the start
			// point's x.
			CameraPos.x = (CameraCenter < CameraBase.x)?CameraCenter:CameraBase.x;
			CameraPos.x = (CameraPosMinX < CameraPos.x )?CameraPos.x:CameraPosMinX;
			
			
			Vector3 CameraMax = objCamera.transform.parent.TransformPoint(MaxCameraPos);
			// Camera height moves from the start point's y toward the max point's y by the same
			// gap ratio.
			float ypos = (CardPos_x != 0)?CameraBase.y + ((CameraMax.y - CameraBase.y)*(CardPos_x/CardLenght.x)):CameraBase.y;
			CameraPos.y = ypos; 
			
			// Marker time chases the map progress with easing only while it is more than 0.02
			// behind. Otherwise it snaps to the target, so backward moves are immediate.
			animMapEnemy2["map_e_mark_spr"].time = (animMapEnemy2["map_e_mark_spr"].time + 0.02f < EnemyMapPos)? Mathf.Lerp(animMapEnemy2["map_e_mark_spr"].time, EnemyMapPos, Time.deltaTime * 5f):EnemyMapPos;
			animMapPlayer2["map_p_mark_spr"].time = (animMapPlayer2["map_p_mark_spr"].time + 0.02f < PlayerMapPos)? Mathf.Lerp(animMapPlayer2["map_p_mark_spr"].time, PlayerMapPos, Time.deltaTime * 5f):PlayerMapPos;
		}
		
		//-----------↑カメラのズーム関係
		// ひたすら移動させる
		if (GameEndFlag)
		{
			// After the race, both runners slide toward x = -700 with a larger easing factor than
			// during play.
			PlayerMovePos.x = EnemyMovePos.x = -700;
			objPlayer.transform.localPosition = Vector3.Lerp( objPlayer.transform.localPosition, PlayerMovePos, Time.deltaTime * 1.5f );
			objEnemy.transform.localPosition = Vector3.Lerp( objEnemy.transform.localPosition, EnemyMovePos, Time.deltaTime * 1.5f );
			// This applies only when a runner actually reached the goal. A runner past x = -348 (x
			// - 2 < -350) snaps to -700; when both have done so, a background still scrolling is
			// stopped, unless the main game is in its clear or race-over phase.
			if ( (TotalRaceDistance <= PlayerDistance) || (TotalRaceDistance <= EnemyDistance) )
			{
				bool IsScrollStop = true;
				if ( (objPlayer.transform.localPosition.x - 2) < -350f )
				{
					objPlayer.transform.localPosition = PlayerMovePos;
				}
				else
				{
					IsScrollStop = false;
				}
				if ( (objEnemy.transform.localPosition.x - 2) < -350f )
				{
					objEnemy.transform.localPosition = EnemyMovePos;
				}
				else
				{
					IsScrollStop = false;
				}
				if ( IsScrollStop && objBG_00.animation[animBG_00_name].speed != 0 && (scGS.GamePhase != GameState.GAME_PHASE.GAME_CLEAR && scGS.GamePhase != GameState.GAME_PHASE.GAME_OVER_RACE))
				{
				BGAnimationStop();
				}
			}
		}
		else
		{
			objPlayer.transform.localPosition = Vector3.Lerp( objPlayer.transform.localPosition, PlayerMovePos, Time.deltaTime * 1f );
			objEnemy.transform.localPosition = Vector3.Lerp( objEnemy.transform.localPosition, EnemyMovePos, Time.deltaTime * 1f );
		}
        if (isCameraUpdate) {
            // The viewport size and camera position ease toward the targets computed above.
            viewport.fullSize = Mathf.Lerp(viewport.fullSize, CameraZoom, Time.deltaTime * 10f);
            objCamera.transform.position = Vector3.Lerp(objCamera.transform.position, CameraPos, Time.deltaTime * 5f);
        }
	}

    /// <summary>
    /// 先頭の順位とPvP時の中間ゲートのチェック ＠Player
    /// </summary>
    public void CheckPvpRaceDistance_Player()
    {
        // Only order numbers 0 to 2 have gates, and the check does nothing outside PVP.
        int pvpOrderNum = scCGS.GetPvpOrderNumber();
        int turnOverDistance = 0;
        int checkDistance = 0;

        // 残りの順位15位以下完了したらチェックしない
        if (pvpOrderNum >= 3) {
            return;
        }
        // PVPじゃない時のチェック回避
        if (!scGS.isPVP) {
            return;
        }

        turnOverDistance = GetTurnOverDistance(pvpOrderNum);
        checkDistance = TotalRaceDistance - PlayerDistance;

        // Example: a total of 1000 and order 0 give a gate of 750, so once the remaining distance
        // is below 750 (more than 250 covered), PausePvpRace is called and the PVP turnover and
        // monster-change menu are set.
        if (checkDistance < turnOverDistance) {
            // 15位以下にカードが出現させるためのフラグ設定
            // &　画面に常時順位を表示させる
            scMGB.PausePvpRace();
            scCGS.SetTurnOverCard_Pvp();
            scCGS.SetChangeMonsterMenu_Pvp(true);
        }

    }

    /// <summary>
    /// 先頭の順位とPvP時の中間ゲートのチェック ＠Enemy
    /// </summary>
    public void CheckPvpRaceDistance_Enemy()
    {
        int turnOverDistance = 0;
        int checkDistance = 0;
        int pvpOrderNum = scCGS.GetPvpOrderNumber_Enemy();
        // The card that is running now is read before the gate test so that it can be turned over
        // when the gate is passed.
        int backCardIndex = scCGS.GetPvpRunEnemyIndex(pvpOrderNum);
        int newCardIndex = 0;

        // 残りの順位15位以下完了したらチェックしない
        if (pvpOrderNum >= 3) {
            return;
        }
        // PVPじゃない時のチェック回避
        if (!scGS.isPVP) {
            return;
        }

        turnOverDistance = GetTurnOverDistance(pvpOrderNum);
        checkDistance = TotalRaceDistance - EnemyDistance;

        if (checkDistance < turnOverDistance) {
            // A config value of 0 selects one ordering mode for RandomEnemyIndex, and any other
            // value selects the other.
            bool playerSelectOrderType =
               (Share.get().dataTableManager.GetConfigData_Int("PVP_RACE_ENEMY_ORDER") == 0) ? false : true;
            newCardIndex = scCGS.RandomEnemyIndex(playerSelectOrderType);
            // 現在出走中のエネミーを15位以下にする
            scCGS.SetTurnOverCard_PvpEnemy(backCardIndex);
            // 順位を１つ進める
            scCGS.SetPvpOrderNumber_Enemy(pvpOrderNum + 1);
            // エネミーカードを変更する
            scCGS.SetEnemyCard(newCardIndex,false);
            // Coin weights are refreshed after the enemy card has changed.
            scCPC.CoinWeightUpdate(true);
        }
    }

    /// <summary>
    /// Remaining distance at which gate runIndex sits: the total minus (runIndex + 1) integer
    /// quarters, or 0 for indices above 2. Example: 1000 gives 750, 500 and 250 for indices 0 to 2;
    /// with 1001 the quarter is 250, so gate 0 is at 751.
    /// </summary>
    public int GetTurnOverDistance(int runIndex)
    {
        if (runIndex > 2) {
            return 0;
        }

        int TotalDistance = TotalRaceDistance;
        int tmpDis = TotalDistance / 4;
        int backDis = 0;
        int num = runIndex + 1;

        backDis = TotalDistance - (tmpDis * num);

        return backDis;

    }

	/// <summary>
	/// Freezes both background clips, hides both dust effects, returns each runner to clip 0 if it
	/// is not already playing it, and clears isBGAnimPlaying.
	/// </summary>
	public void BGAnimationStop()
	{
		objBG_00.animation[animBG_00_name].speed = 0;
		objBG_01.animation[animBG_01_name].speed = 0;
        objEnemySmoke.SetActive(false);
        objPlayerSmoke.SetActive(false);
        if (!objPlayer_tex.animation.IsPlaying(monAniName[0])) {
            objPlayer_tex.animation.CrossFade(monAniName[0], 0.2f);
        }
        if (!objEnemy_tex.animation.IsPlaying(monAniName[0])) {
            objEnemy_tex.animation.CrossFade(monAniName[0], 0.2f);
        }
        isBGAnimPlaying = false;
    }

	/// <summary>
	/// Records the speed in bgAnimSpeed. A positive speed is applied to both background clips; zero
	/// or a negative value stops everything through BGAnimationStop.
	/// </summary>
	public void BGAnimationPlay(float Speed)
	{
		bgAnimSpeed = Speed;
		if (0 < Speed) {
			objBG_00.animation[animBG_00_name].speed = Speed;
			objBG_01.animation[animBG_01_name].speed = Speed;
            isBGAnimPlaying = true;
        } else {
            BGAnimationStop();
        }
    }
	
	//------------------------------------
	// エフェクト
	// カードにエフェクトの初期座標。
	/// <summary>
	/// リスの頭から出てくるエフェクト
	/// </summary>
	public float bgAnimSpeed;
	
	// CoinIndex 0 ~ 4 Cube
	// CoinIndex 5 Enemy Cube
	public void TamaEffect( Vector3 fromPos, int CoinIndex, bool IsCoin)
	{
		// エフェクトを生成
		GameObject obj = (GameObject)Instantiate(objCountEffect);
		// Local position and scale are read before reparenting and written back afterward, so the
		// clone keeps its prefab values under objTamaParent.
		Vector3 scale = obj.transform.localScale;
		
		// 座標登録
		Vector3 toPos = obj.transform.localPosition;
		obj.transform.parent = objTamaParent.transform;
		obj.transform.localPosition = toPos;
		obj.transform.localScale = scale;
		
		// コイン獲得演出
		TweenPosition tp = (TweenPosition)obj.GetComponent<TweenPosition>();
		// The pickup point is converted into the parent's space with z set to CARD_MAP_END_POS,
		// and toPos then becomes the tween's start point.
		Vector3 relativePos = obj.transform.parent.InverseTransformPoint(fromPos);
		toPos.x = relativePos.x;
		toPos.y = relativePos.y;
		toPos.z = CARD_MAP_END_POS;
		// Cubes use a different sprite.
		if (!IsCoin) {
			// キューブの時は、画像を変える
			UISprite spr = obj.GetComponent<UISprite>();
			spr.spriteName = "eff_ball0";
		}
		// The effect lives 0.833 seconds, the same delay handed to the coroutines below, so the
		// gain appears as the effect disappears.
		Destroy(obj, 0.833f);
		Vector3 dispPos = Vector3.zero;
		if (IsCoin) {
            // Any PVP coin clears isPvpStart, which the gain methods check to cut gains to one
            // fifth.
            if (scGS.isPVP && scGS.isPvpStart) {
                scGS.isPvpStart = false;
            }

			// コインの時は、移動距離を上げる処理をするので、その演出になる
			// 0>4 プレイヤーコイン
			// 5>6 エネミーコイン
			switch (CoinIndex) {
				// Indices 0 to 3 move the player after the flight; in PVP the enemy also gets a
				// gain with the same index.
				case 0:
				case 1:
				case 2:
				case 3:
					dispPos = GetRacePos(true);
					StartCoroutine( InvokeSpeedEffect(dispPos, CoinIndex, IsCoin, 0.833f, 1) );
                    if (Share.get().param.mainGame.isPVP) {
                        StartCoroutine(InvokeSpeedEnemyEffect(GetRacePos(false), CoinIndex, IsCoin, 0.833f, 1));
                    }
					break;
				// Index 4 flies to the selected card's life display and calls SetUpLife after the
				// delay. Index 5 moves the enemy, and index 6 calls SetDownLife; any other index
				// starts no gain.
				case 4:
					// pvpの時はホームに戻るために
					dispPos = GetLifePos(scCGS.SelectPlayerCard);
					StartCoroutine( InvokeLifeUpEffect(scCGS.SelectPlayerCard, 0.833f) );
					break;
				case 5:
						dispPos = GetRacePos(false);
						StartCoroutine( InvokeSpeedEnemyEffect(dispPos, CoinIndex, IsCoin, 0.833f, 1));
					break;
				case 6:
						// pvpの時はホームに戻るために
						dispPos = GetLifePos(scCGS.SelectPlayerCard);
						StartCoroutine(InvokeLifeDownEffect(scCGS.SelectPlayerCard, 0.833f) );
					break;
			}
		} else {
			// Cubes always move the player, whatever CoinIndex is.
			dispPos = GetRacePos(true);
			StartCoroutine( InvokeSpeedEffect(dispPos, CoinIndex, IsCoin, 0.833f, 1) );
		}
		// The tween runs from the pickup point to the runner or life display over 0.85 seconds.
		tp.from = toPos;
		tp.to = dispPos;
		tp.duration = 0.85f;
	}

	private void EffectCont(Vector3 fromPos, int CoinIndex, bool IsCoin, GameObject obj)
	{
	}


    /// <summary>
    /// Takes a runner's world position offset by half its texture's world scale, maps it to screen
    /// space with the race camera and back to world space with the UI camera, then expresses it in
    /// the space of objTamaParent's parent with z set to CARD_MAP_END_POS.
    /// </summary>
    public Vector3 GetRacePos(bool isPlayer)
    {
        Vector3 dispPos = (isPlayer) ? objPlayer.transform.position : objEnemy.transform.position + (objEnemy_tex.transform.lossyScale / 2f);
        if (isPlayer) {
            if (scOpeSkill.isConfusion == false) {
                dispPos += objPlayer_tex.transform.lossyScale / 2f;
            } else {
                dispPos += objPlayer_tex.transform.lossyScale / 2f;
            }
        }

        dispPos = cameraRace.WorldToScreenPoint(dispPos);
        dispPos = cameraUI.ScreenToWorldPoint(dispPos);

        dispPos = objTamaParent.transform.parent.InverseTransformPoint(dispPos);
        dispPos.z = CARD_MAP_END_POS;

		return dispPos;
	}

	/// <summary>
	/// Relies on the life display entries being consecutive enum values from p_card0_font1, so card
	/// index n selects entry p_card0_font1 + n.
	/// </summary>
	private Vector3 GetLifePos(int cardIndex)
	{
		GameObject tmpObj = scObjCtl.GetUseObject((GameEnum.eUseObject)((int)GameEnum.eUseObject.p_card0_font1 + cardIndex));
		return objTamaParent.transform.parent.InverseTransformPoint(tmpObj.transform.position);
	}

	// スピードメーターに変化を与えて、ゴールにコマを前進させる
	public IEnumerator InvokeSpeedEffect( Vector3 DispPos, int CoinIndex, bool IsCoin, float waitTime, int CoinNum = 1)
	{
		// Counts frame time up to waitTime, skipping frames while flag is set. The yield comes
		// first, so a positive wait always spans at least one frame.
		float nowTime = 0f;
		while (nowTime < waitTime)
		{
			yield return null;
            if (!flag) {
                nowTime += Time.deltaTime;
            }
		}
		
		// The gain applies only if the pusher is in PLAY after the wait; otherwise the pickup adds
		// nothing.
		if ( scCPC.GamePhase == CoinPusherController.PUSHER_PHASE.PLAY )
		{
		GameObject pobj = (GameObject)Instantiate(preTravelDistance);
            Vector3 pscale = pobj.transform.localScale;
		
		pobj.transform.parent = objTamaParent.transform;
            pobj.transform.localPosition = DispPos;
            pobj.transform.localScale = pscale;
		
		float fMoveNum = 0f;
            // 距離を追加させる
            if ( !Share.get().param.mainGame.isPVP )
            {
                // Outside PVP, a coin gain is card Speed × coin bonus × ElementBonus_p / 10000 ×
                // CoinNum. Example: Speed 5000, bonus 2 and element bonus 1 give 1.0.
                if ( IsCoin )
                {
                    int i = CoinIndex;
                    float Bonus = PusherData.gCoinBonus[CoinIndex];
                    fMoveNum = ( scCGS.PlayerCards[scCGS.SelectPlayerCard].Speed * Bonus * ElementBonus_p ) / 10000f;
                    fMoveNum *= CoinNum;
                    // The meter target is the card Speed times the table entry for this coin and
                    // the card-game result.
                    nextSpeedMeter = scCGS.PlayerCards[scCGS.SelectPlayerCard].Speed * PusherData.speedMeterCoin[i][scCGS.CardGameResult];
                }
                else
                {
                    // Cube gains use the cube tables, and the travel number plays TravelDistance2
                    // instead of its default clip.
                    nextSpeedMeter = scCGS.PlayerCards[scCGS.SelectPlayerCard].Speed * PusherData.speedMeterCube[CoinIndex][scCGS.CardGameResult];
                    fMoveNum = ( scCGS.PlayerCards[scCGS.SelectPlayerCard].Speed * PusherData.gCubeBonus[CoinIndex] * ElementBonus_p ) / 10000f;
                    Transform[] trf = pobj.GetComponentsInChildren<Transform>();
                    foreach ( Transform tr in trf )
                    {
                        if ( tr.name == "TravelDistance" )
                        {
                            tr.animation.Play( "TravelDistance2" );
                        }
                    }
                }
            }
            else
            {
                // In PVP, a coin gain is Speed × PVP bonus × 2 × CoinNum with no division by
                // 10000, and both the gain and the meter are cut to a fifth while isPvpStart is
                // set.
                if ( IsCoin )
                {
                    int i = CoinIndex;
                    float Bonus = PusherData.gPvpBonusPlayer[CoinIndex];
                    fMoveNum = ( scCGS.PlayerCards[scCGS.SelectPlayerCard].Speed * Bonus )*2;
                    fMoveNum *=  CoinNum;
                    nextSpeedMeter = scCGS.PlayerCards[scCGS.SelectPlayerCard].Speed * PusherData.speedMeterCoin[i][scCGS.CardGameResult];

                    if (scGS.isPvpStart) {
                        fMoveNum /= 5f;
                        nextSpeedMeter /= 5f;
                    }
                }
                else
                {
                    // A PVP cube gain is Speed × ElementBonus_p, and its meter uses the coin table
                    // at CoinIndex.
                    fMoveNum = scCGS.PlayerCards[scCGS.SelectPlayerCard].Speed * ElementBonus_p;
                    nextSpeedMeter = scCGS.PlayerCards[scCGS.SelectPlayerCard].Speed * PusherData.speedMeterCoin[CoinIndex][scCGS.CardGameResult];
                }

            }

			// Meter and gain are scaled alike: first the speed-up skill, then the element-match
			// bonus from each skill source, then the operated skill's down and up factors.
			nextSpeedMeter = nextSpeedMeter * scSkill.SpeedUp_p.arg0;
            fMoveNum *= scSkill.SpeedUp_p.arg0;
			//---------相性倍率---------
			if ( scSkill.elementPlayerType && scCGS.PlayerCards[scCGS.SelectPlayerCard].Element == scSkill.elementType ) {
                nextSpeedMeter = nextSpeedMeter * scSkill.SpeedUp_p_e.arg0;
                fMoveNum *= scSkill.SpeedUp_p_e.arg0;
			}
			
			if ( scOpeSkill.elementPlayerType && scCGS.PlayerCards[scCGS.SelectPlayerCard].Element == scOpeSkill.elementType ) {
                nextSpeedMeter = nextSpeedMeter * scOpeSkill.SpeedUp_p_e;
                fMoveNum *= scOpeSkill.SpeedUp_p_e;
            }
			//-------------------------

            // オープンスキル倍率ばなな用
            nextSpeedMeter = nextSpeedMeter * scOpeSkill.SpeedDown_p * scOpeSkill.SpeedUp_p;
            fMoveNum = fMoveNum * scOpeSkill.SpeedDown_p * scOpeSkill.SpeedUp_p;

			if (!IsCoin) {
				// cubeの時は、同時に、直接meterを直接変化させる。
				speedMeterTime = Time.time;
				// Cubes update the player's meter at once and restart its one-second adoption
				// timer.
				nowSpeedMeter = nextSpeedMeter ;
			}
			
            // Starts the two-second window after which Update zeroes the player meter.
            resetSpeedTimeP = Time.time;

            testSpeed_p = fMoveNum;
		// The gain is truncated and raised to at least 1. Example: 0.4 and 1.9 both give 1, and
		// 7.8 gives 7.
		int iMoveNum = (int)fMoveNum;
		iMoveNum = (1 < iMoveNum) ? iMoveNum: 1;
		
		// While isAutoTime is set, no distance is added, but the PVP clamp and the travel number
		// still run.
		if (!scCPC.isAutoTime) {

		if ( !scOpeSkill.isConfusion )
		{
			PlayerDistance = PlayerDistance + iMoveNum;
		}
		else
		{
				// Under confusion, once 10 or more coins have been created since the last roll, a
				// roll from 0 to 9 turns reversal on for 0 to 4 (half the time) and off otherwise,
				// and the coin mark resets.
				float startCoinNum = scCreCoin.createCoinNum - scOpeSkill.confusionStartCoinNum;
			if ( startCoinNum >= 10)
			{
				int ram = Random.Range(0,10);
				if ( ram <= 4 )
				{
					// The confusion tweens start only when reversal turns on, and they are toggled
					// back when it turns off.
					if ( !scOpeSkill.confusionFlag )
					{
						UITweener.Begin<TweenRotation>(scOpeSkill.objConfu, 0.2f);
						// オブジェクト取得
						scOpeSkill.objConfu.GetComponent<TweenPosition>().to = new Vector3(objPlayer_tex.transform.localScale.x / 1.0f, 0, 0);
						UITweener.Begin<TweenPosition>(scOpeSkill.objConfu, 0.2f);
					}
					scOpeSkill.confusionFlag = true;
				}
				else
				{
					if ( scOpeSkill.confusionFlag == true )
					{
						scOpeSkill.objConfu.GetComponent<TweenRotation>().Toggle();
						scOpeSkill.objConfu.GetComponent<TweenPosition>().Toggle();
					}
					scOpeSkill.confusionFlag = false;
				}
				scOpeSkill.confusionStartCoinNum = scCreCoin.createCoinNum;
			}	            
			// While reversed, the gain is subtracted and the distance is kept from going below 0.
			if (scOpeSkill.confusionFlag == true)
			{
				if ( PlayerDistance > 0 )
				{
					PlayerDistance = PlayerDistance - iMoveNum;
				}
				PlayerDistance = ( 0 < PlayerDistance )? PlayerDistance : 0;
			}
			else
			{
				PlayerDistance = PlayerDistance + iMoveNum;
			}
		}
		}
            // In PVP the player stops at the next gate point, TotalRaceDistance - gate. Example: a
            // total of 1000 with gate 750, where 240 + 30 becomes 250 with a shown step of 10; the
            // next gain then gives 251 with a step of 1.
            if (Share.get().param.mainGame.isPVP) {
            int checkDistance = GetTurnOverDistance(scCGS.GetPvpOrderNumber());
		      if ( ( TotalRaceDistance - PlayerDistance ) <= checkDistance )
		      {
                  int oldPlayerDistance = PlayerDistance - iMoveNum;
                  int newPlayerDistance = TotalRaceDistance - checkDistance;
                  int newiMoveNum = newPlayerDistance - oldPlayerDistance;

                  if ( newiMoveNum <= 0 )
		          {
                      iMoveNum = 1;
                      PlayerDistance = (newPlayerDistance + 1);
		          }
		          else
		          {
                      iMoveNum = newiMoveNum;
                      PlayerDistance = newPlayerDistance;
                  }
              }
            }
		
		// The travel number shows the final step after any clamp.
		NumberFont nf = pobj.GetComponentInChildren<NumberFont>();
        nf.SetValue(iMoveNum);
		
		UISprite[] sprs = pobj.GetComponentsInChildren<UISprite>();
		// Coin numbers are tinted by index (0 and 2 get their own colors, all others white), and
		// cube numbers get a looping color tween.
		for (int i=0; i<sprs.Length; i++) {
			if (IsCoin) {
				Color color = Color.white;
				switch (CoinIndex) {
				case 0:
					color = new Color(1f, 0.5f, 0, 1f);
					break;
				case 2:
					color = new Color(255 / 255f, 255 / 255f, 0, 255 / 255f);
					break;
				}
				sprs[i].color = color;
			} else {
				sprs[i].gameObject.AddComponent<TweenColor>();
				TweenColor tween = sprs[i].gameObject.GetComponent<TweenColor>();
				tween.from = new Color(0.3411f, 1f, 0.0588f, 1f);
				tween.to = new Color(1f, 0.0235f, 0.9843f, 1f);
				tween.duration = 0.2f;
				tween.style = UITweener.Style.Loop;
				tween.enabled = true;
			}
			
		}
		// 消しゴム君
		Destroy(pobj, 0.6f);
		}
	}

    /// <summary>
    /// Waits with WaitForSeconds, which ignores flag unlike the player path, and then applies the
    /// enemy gain.
    /// </summary>
    IEnumerator InvokeSpeedEnemyEffect(Vector3 DispPos, int CoinIndex, bool IsCoin, float waitTime, int CoinNum = 1)
    {

        yield return new WaitForSeconds( waitTime );
        SpeedEnemyEffect(DispPos, CoinIndex, IsCoin, CoinNum);
    }
    /// <summary>
    /// Applies one enemy gain at once. It does nothing outside PLAY or while any of the three enemy
    /// move-blocking skill flags is set; otherwise it follows InvokeSpeedEffect with the enemy's
    /// tables and coefficients.
    /// </summary>
    public void SpeedEnemyEffect( Vector3 DispPos , int CoinIndex, bool IsCoin, int CoinNum = 1)
    {
        if (scCPC.GamePhase == CoinPusherController.PUSHER_PHASE.PLAY) {

            if (scSkill.enamyMoveImpossibilityFlag || scSkill.enamyMoveStopFlag || scSkill.enamyMoveStoneFlag) {
                return;
            }
            GameObject obj = (GameObject)Instantiate(preTravelDistance);
            Vector3 scale = obj.transform.localScale;

            obj.transform.parent = objTamaParent.transform;
            obj.transform.localPosition = DispPos;
            obj.transform.localScale = scale;
            float fMoveNum = 0f;
            if (!Share.get().param.mainGame.isPVP) {

            if (IsCoin) {
                float eSpeedMeterCoin = 1f;
                // The meter factor is chosen by CoinNum, not CoinIndex: 3 to 5 pick coin rows 0 to
                // 2, 6 picks cube row 1, and 7 or any other value (including the default 1) picks
                // cube row 3.
                switch ((CoinNum)) {
                    case 3:
                        eSpeedMeterCoin = PusherData.speedMeterCoin[0][scCGS.CardGameResultE];
                        break;
                    case 4:
                        eSpeedMeterCoin = PusherData.speedMeterCoin[1][scCGS.CardGameResultE];
                        break;
                    case 5:
                        eSpeedMeterCoin = PusherData.speedMeterCoin[2][scCGS.CardGameResultE];
                        break;
                    case 6:
                        eSpeedMeterCoin = PusherData.speedMeterCube[1][scCGS.CardGameResultE];
                        break;
                    case 7:
                    default:
                        eSpeedMeterCoin = PusherData.speedMeterCube[3][scCGS.CardGameResultE];
                        break;
                }

                // The enemy coin meter is halved here, and Update doubles it when ranking.
                nextSpeedMeterE = scCGS.EnemyCards[scCGS.SelectEnemyCard].Speed * eSpeedMeterCoin * EnemySpeedCoefficient;
                nextSpeedMeterE = nextSpeedMeterE / 2;

                // An enemy coin gain is Speed × CoinBonusEnemy × ElementBonus_e ×
                // EnemySpeedCoefficient / 10000 × CoinNum. Example: Speed 5000, bonus 2, element
                // bonus 1 and coefficient 0.8 give 0.8, which is later raised to 1.
                fMoveNum = (scCGS.EnemyCards[scCGS.SelectEnemyCard].Speed * CoinBonusEnemy * ElementBonus_e * EnemySpeedCoefficient) / 10000f;
                fMoveNum *= CoinNum;
            } else {
                // An enemy cube gain is Speed × CubeBonusEnemy with no division by 10000, while
                // its meter also includes EnemySpeedCoefficient.
                nextSpeedMeterE = scCGS.EnemyCards[scCGS.SelectEnemyCard].Speed * PusherData.speedMeterCube[3][scCGS.CardGameResultE] * CubeBonusEnemy * EnemySpeedCoefficient;
                fMoveNum = (scCGS.EnemyCards[scCGS.SelectEnemyCard].Speed * CubeBonusEnemy);
                Transform[] trf = obj.GetComponentsInChildren<Transform>();
                foreach (Transform tr in trf) {
                    if (tr.name == "TravelDistance") {
                        tr.animation.Play("TravelDistance2");
                    }
                }
            }
            } else {
                if ( IsCoin )
                {
                    float eSpeedMeterCoin = 1f;
                    // PVP coin gains use the enemy PVP bonus at CoinIndex, doubled and multiplied
                    // by CoinNum, and are cut to a fifth while isPvpStart is set.
                    float Bonus = PusherData.gPvpBonusEnemy[CoinIndex];
                    switch ((CoinNum))
                    {
                        case 3:
                            eSpeedMeterCoin = PusherData.speedMeterCoin[0][scCGS.CardGameResultE];
                            break;
                        case 4:
                            eSpeedMeterCoin = PusherData.speedMeterCoin[1][scCGS.CardGameResultE];
                            break;
                        case 5:
                            eSpeedMeterCoin = PusherData.speedMeterCoin[2][scCGS.CardGameResultE];
                            break;
                        case 6:
                            eSpeedMeterCoin = PusherData.speedMeterCube[1][scCGS.CardGameResultE];
                            break;
                        case 7:
                        default:
                            eSpeedMeterCoin = PusherData.speedMeterCube[3][scCGS.CardGameResultE];
                            break;
                    }


                    nextSpeedMeterE = scCGS.EnemyCards[scCGS.SelectEnemyCard].Speed * eSpeedMeterCoin * EnemySpeedCoefficient;
                    nextSpeedMeterE = nextSpeedMeterE / 2;
                    fMoveNum = (scCGS.EnemyCards[scCGS.SelectEnemyCard].Speed * Bonus) * 2;
                    fMoveNum *= CoinNum;

                    if ( scGS.isPvpStart ) {
                        fMoveNum = fMoveNum / 5;
                        nextSpeedMeterE = nextSpeedMeterE / 5;
                    }
                }
                else
                {
                    nextSpeedMeterE = scCGS.EnemyCards[scCGS.SelectEnemyCard].Speed * PusherData.speedMeterCube[3][scCGS.CardGameResultE] * CubeBonusEnemy * EnemySpeedCoefficient;
                    fMoveNum = (scCGS.EnemyCards[scCGS.SelectEnemyCard].Speed * CubeBonusEnemy);
                    Transform[] trf = obj.GetComponentsInChildren<Transform>();
                    foreach ( Transform tr in trf )
                    {
                        if ( tr.name == "TravelDistance" )
                        {
                            tr.animation.Play( "TravelDistance2" );
                        }
                    }
                }
                
            }

            // The speed-down skill factor, both element-match bonuses and the operated skill's
            // enemy factor scale the meter and the gain alike.
            nextSpeedMeterE = nextSpeedMeterE * scSkill.SpeedDown_e.arg0;
            fMoveNum *= scSkill.SpeedDown_e.arg0;
            //---------相性倍率---------
			if ( scSkill.elementPlayerType && scCGS.EnemyCards[scCGS.SelectEnemyCard].Element == scSkill.elementType) {
                nextSpeedMeterE = nextSpeedMeterE * scSkill.SpeedUp_p_e.arg0;
                fMoveNum *= scSkill.SpeedUp_p_e.arg0;
			}
			if ( scOpeSkill.elementPlayerType && scCGS.EnemyCards[scCGS.SelectEnemyCard].Element == scOpeSkill.elementType) {
				nextSpeedMeterE = nextSpeedMeterE * scOpeSkill.SpeedUp_p_e;
				fMoveNum *=scOpeSkill.SpeedUp_p_e;
			}

            nextSpeedMeterE = nextSpeedMeterE * scOpeSkill.SpeedUp_e;
            fMoveNum *= scOpeSkill.SpeedUp_e;


            // Starts the two-second window after which Update zeroes the enemy meter.
            resetSpeedTimeE = Time.time;

            testSpeed_e = fMoveNum;

            // The gain is truncated and raised to at least 1, as for the player.
            int iMoveNum = (int)fMoveNum;
            iMoveNum = ( 1 < iMoveNum ) ? iMoveNum : 1;

            if ( !scCPC.isAutoTime )
            {

                // Panic works like the player's confusion: every 10 created coins a roll decides
                // whether gains are subtracted, with distance kept from going below 0.
                if ( !scSkill.isPanic )
                {
                    EnemyDistance = EnemyDistance + iMoveNum;
                }
                else
                {
                    float startCoinNum = scCreCoin.createCoinNum - scSkill.startCoinNum;
                    if ( startCoinNum >= 10 ){
                        int ram = Random.Range(0,10);
                        if ( ram <=4 ) {
                            if ( !scSkill.panicflag ) {
                                UITweener.Begin<TweenRotation>(scSkill.objPanic, 0.2f);
                                // オブジェクト取得
                                scSkill.objPanic.GetComponent<TweenPosition>().to = new Vector3(objEnemy_tex.transform.localScale.x / 1.0f, 0, 0);
                                UITweener.Begin<TweenPosition>(scSkill.objPanic, 0.2f);
                            }
                            scSkill.panicflag = true;
                        }
                        else {
                            if ( scSkill.panicflag == true ) {
            					scSkill.objPanic.GetComponent<TweenRotation>().Toggle();
            					scSkill.objPanic.GetComponent<TweenPosition>().Toggle();
            				}
                            scSkill.panicflag = false;
                        }
                        scSkill.startCoinNum = scCreCoin.createCoinNum;
                    }
                    if ( scSkill.panicflag == true )
                    {
                        if ( EnemyDistance > 0 )
                        {
                            EnemyDistance = EnemyDistance - iMoveNum;
                        }
						EnemyDistance = ( 0 < EnemyDistance )? EnemyDistance : 0;
                    }
                    else
                    {
                        EnemyDistance = EnemyDistance + iMoveNum;
                    }

                }

            }
            // In PVP the enemy stops at its gate point in the same way as the player, using the
            // enemy's order number.
            if (Share.get().param.mainGame.isPVP) {
            int checkDistance = GetTurnOverDistance(scCGS.GetPvpOrderNumber_Enemy());
            if ((TotalRaceDistance - EnemyDistance) <= checkDistance) {
                int OldEnemyDistance = EnemyDistance - iMoveNum;
                int NewEnemyDistance = TotalRaceDistance - checkDistance;
                int newiMoveNum = NewEnemyDistance - OldEnemyDistance;

                    if (newiMoveNum <= 0) {
                        iMoveNum = 1;
                        EnemyDistance = NewEnemyDistance + 1;
                    }
                    else {
                        iMoveNum = newiMoveNum;
                        EnemyDistance = NewEnemyDistance;
                    }
                }
            }
			// The travel number shows the final enemy step, tinted in the same way as the
			// player's.
			NumberFont nf = obj.GetComponentInChildren<NumberFont>();
            nf.SetValue(iMoveNum);
			
            UISprite[] sprs = obj.GetComponentsInChildren<UISprite>();
            for (int i = 0; i < sprs.Length; i++) {
                if (IsCoin) {
                    Color color = Color.white;
                    switch (CoinIndex) {
                        case 0:
                            color = new Color(1f, 0.5f, 0, 1f);
                            break;
                        case 2:
                            color = new Color(255 / 255f, 255 / 255f, 0, 255 / 255f);
                            break;
                        default:
                            break;
                    }
                    sprs[i].color = color;
                } else {
                    sprs[i].gameObject.AddComponent<TweenColor>();
                    TweenColor tween = sprs[i].gameObject.GetComponent<TweenColor>();
                    tween.from = new Color(0.3411f, 1f, 0.0588f, 1f);
                    tween.to = new Color(1f, 0.0235f, 0.9843f, 1f);
                    tween.duration = 0.2f;
                    tween.style = UITweener.Style.Loop;
                    tween.enabled = true;
                }
            }
            Destroy(obj, 0.6f);
        }

    }

    /// <summary>
    /// 相手がコインを取得したと仮定する
    /// </summary>
	public void EnemyGetCube()
	{
		// Does nothing during panic; otherwise it gives the enemy an immediate cube gain at its
		// runner position with index 0.
		if (scSkill.isPanic) {
			return;
		}
		Vector3 DispPos = GetRacePos(false);
		SpeedEnemyEffect(DispPos, 0, false);
	}

	/// <summary>
	/// 係数を修正する
	/// </summary>
	public void CoefficientUpdate()
	{
		// The player's element bonus is read by the card-game result directly. The enemy values
		// below use a mirrored slot: results 0, 1, 2, 3, 4 map to slots 2, 1, 0, 4, 3.
		ElementBonus_p = raceAdjusts[milestone].ElementBonus[scCGS.CardGameResult];
		EnemySpeedCoefficient = raceAdjusts[milestone].RaceCoefficient;
		// The largest RaceCoefficient over the whole table is recomputed on each call, starting
		// from 0.
		EnemySpeedCoefficientMax = 0f;
		for (int i = 0; i < raceAdjusts.Length; i++) {
			if (EnemySpeedCoefficientMax < raceAdjusts[i].RaceCoefficient) {
				EnemySpeedCoefficientMax = raceAdjusts[i].RaceCoefficient;
			}
		}


		// A result outside 0 to 4 leaves the enemy bonuses at their previous values.
		switch (scCGS.CardGameResult) {
			case 0:
				CoinBonusEnemy = CoinBonus[2];
				break;
			case 1:
				CoinBonusEnemy = CoinBonus[1];
				break;
			case 2:
				CoinBonusEnemy = CoinBonus[0];
				break;
			case 3:
				CoinBonusEnemy = CoinBonus[4];
				break;
			case 4:
				CoinBonusEnemy = CoinBonus[3];
				break;
		}
		switch (scCGS.CardGameResult) {
			case 0:
				CubeBonusEnemy = raceAdjusts[milestone].ChangeBonus[2];
				break;
			case 1:
				CubeBonusEnemy = raceAdjusts[milestone].ChangeBonus[1];
				break;
			case 2:
				CubeBonusEnemy = raceAdjusts[milestone].ChangeBonus[0];
				break;
			case 3:
				CubeBonusEnemy = raceAdjusts[milestone].ChangeBonus[4];
				break;
			case 4:
				CubeBonusEnemy = raceAdjusts[milestone].ChangeBonus[3];
				break;
		}
		switch (scCGS.CardGameResult) {
			case 0:
				ElementBonus_e = raceAdjusts[milestone].ElementBonus[2];
				break;
			case 1:
				ElementBonus_e = raceAdjusts[milestone].ElementBonus[1];
				break;
			case 2:
				ElementBonus_e = raceAdjusts[milestone].ElementBonus[0];
				break;
			case 3:
				ElementBonus_e = raceAdjusts[milestone].ElementBonus[4];
				break;
			case 4:
				ElementBonus_e = raceAdjusts[milestone].ElementBonus[3];
				break;
		}
	}

    /// <summary>
    /// カードの位置を設定
    /// </summary>
    public void SetContinuePosition()
    {
        // Recomputes both targets, player first because the enemy's target depends on it, and
        // places the runners there at once instead of easing.
        MoveCardPositionPlayer2();
        MoveCardPositionEnemy2();

        objPlayer.transform.localPosition = PlayerMovePos;
        objEnemy.transform.localPosition = EnemyMovePos;
    }

    /// <summary>
    /// After the delay, calls CreateCoin's SetDownLife for the card with the argument 2.
    /// </summary>
    IEnumerator InvokeLifeDownEffect(int cardIndex, float waitTime)
    {
        // 回収アニメーションまって
        yield return new WaitForSeconds(waitTime);

        scCreCoin.SetDownLife(cardIndex, 2);
    }

    /// <summary>
    /// After the delay, calls CreateCoin's SetUpLife for the card with the argument 2.
    /// </summary>
    IEnumerator InvokeLifeUpEffect(int cardIndex, float waitTime)
    {
        // 回収アニメーションまって
        yield return new WaitForSeconds(waitTime);

        scCreCoin.SetUpLife(cardIndex, 2);
    }

    /// <summary>
    /// The bounds are inclusive: a ratio of exactly 0.38 is rank 0 and anything just above it is
    /// rank 1; a zero or negative ratio is rank 0.
    /// </summary>
    int GetSpeedRank(float speedMeter)
    {
        int rank = 0;
	    if (speedMeter <= speedMeterRank[0]) {
            rank = 0;
	    } else if (speedMeter <= speedMeterRank[1]) {
            rank = 1;
	    } else if (speedMeter <= speedMeterRank[2]) {
            rank = 2;
	    } else if (speedMeter <= speedMeterRank[3]) {
            rank = 3;
	    } else {
            rank = 4;
	    }

        return rank;
    }




}
