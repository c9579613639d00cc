/*
 * Runs the coin shooter. StartState pulls references from the GameState on ScriptObject, sets up
 * each card's remaining-coin counter, and spawns the shooter and the waiting coins; only then does
 * Update start running. Update slides freshly created waiting coins forward for coin_speed frames
 * and then raises CoinCreateFlag, which every firing path in UpdateState requires. UpdateState
 * turns touch drags or the automatic sweep into shooter position and pull, then calls CoinShot.
 * CoinShot launches the waiting coins, creates replacements and counts toward the enemy slowdown
 * effect. The counters in fontCardCoin act as card lives: SetDownLife lowers them, and
 * GameOverCheck switches to the coin game-over phase once all five reach zero.
 */
using UnityEngine;
using System.Collections;

public class CreateCoin : MonoBehaviour
{
	private const int COIN_NUM_MAX = 5;		//動的に生成されるCoinの最大数

	private const int AUTO_OFF = 0;				//通常シューティング状態(AUTO OFF)
	private const int AUTO_SHOT = 1;			//自動自機発射状態
	private const int AUTO_MOVE_SHOT = 2;		//全自動射撃状態

//private
	//生成が終わってるかどうか？
	private bool InitEnd = false;
	//カードゲームが終了した時にCoinの速度を変更する為のフラグ
	public bool CoinSpeedUp = false;
	//ドラッグしてるかフラグ
	private bool isDragCoin = false;
	//Coin生成フラグ
	private bool CoinCreateFlag = false;
	//coin生成カウント
	private int CoinCreateTime = 0;

	//コインを飛ばす方向
	private float TouchPos_y = 0;
	/// <summary>
	/// TouchPos_x is the horizontal shooter position that MoveShooter copies into the coins,
	/// shooter root and line. TouchPos_y minus DragCoinOrigin.y gives the pull that sets pitch,
	/// line shape and launch force.
	/// </summary>
	private float TouchPos_x = 0;
	//指をタッチしたスクリーンの位置
	private Vector3 DragCoinOrigin = Vector3.zero;

	//オート状態(カジノゲーム用)
	private int autoState = AUTO_OFF;

	//Enemyを減速させる為の演出用に
	private int speedEnemy_min;
	/// <summary>
	/// Bounds for Random.Range when picking how many shots pass between enemy slowdown effects;
	/// with int arguments the max is exclusive.
	/// </summary>
	private int speedEnemy_max;

	/// <summary>
	/// Written every frame a manual touch is processed and by EnemyShotRandom; read only through
	/// GetLastShotTime.
	/// </summary>
	private float _lastShotTime = 0.0f;

	//スクリプト
	private SoundControl scSound;
	private CoinPusherController scCPC;
	private CardGameState scCGS;
	private ObjectController scObjCtl;
	public LineRenderer lineRenderer;
	private LineRenderScript scLine;
	private RaceGameState scRGS;
	private Skills scSkill;
	private GameState scGS;
	private Push scPush;
	private OperaSkills scOpeSkill;
	private MainGameButton scMGB;

	//コンポーネント
	private UISprite sprBtnAuto;
	private Shader shaderGray;		// グレースケール
	/// <summary>
	/// shaderGray is applied when a card's life reaches zero, and shaderTran restores the card when
	/// life is raised again; both are looked up by name in StartState.
	/// </summary>
	private Shader shaderTran;

	//ゲームオブジェクト
	private GameObject coinObj;
	/// <summary>
	/// Every waiting coin created by CreateShotCoin is parented here.
	/// </summary>
	private GameObject CoinParent;	//全てのコインを纏める親

	private GameObject objLine;
	private GameObject objEFF_boost00;

	/// <summary>
	/// Indexed by autoState, so the order must match AUTO_OFF, AUTO_SHOT, AUTO_MOVE_SHOT; this
	/// class only ever sets states 0 and 2.
	/// </summary>
	private string[] autoBtnName =
	{
		"btnAutoOff",
		"btnAutoMoveOn",
		"btnAutoOn",
	};

	//新規ゲームオブジェクト
	[HideInInspector]
	public GameObject objShooterRoot;	// シューター本体を配置する親

	/// <summary>
	/// Gates the firing branch of UpdateState; StartState sets it false and this class never sets
	/// it true.
	/// </summary>
	public bool isShotOK = false;	//コインを撃って良い状態化か

	/// <summary>
	/// Frames a new waiting coin slides forward before firing is allowed; each frame adds
	/// 1/coin_speed to z, so coin_speed 5 gives five steps of 0.2, about one unit in all.
	/// </summary>
	public int coin_speed = 9; // コインを生成する速度

	//番号:1　位置
	public static Vector3[] ShootCoinPos1 = {
		new Vector3( 0f, 5.9f, -16.1f)
	};
	//番号:2　位置
	public static Vector3[] ShootCoinPos2 = {
		new Vector3( -1f, 5.9f, -16.1f),
		new Vector3( 1f, 5.9f, -16.1f)
	};
	//番号:3　位置
	public static Vector3[] ShootCoinPos3 = {
		new Vector3( -2f,  5.9f, -16.1f),
		new Vector3( 0f,  5.9f, -16.1f),
		new Vector3( 2f,  5.9f, -16.1f)
	};
	//番号:4　位置
	public static Vector3[] ShootCoinPos4 = {
		new Vector3( -3f,  5.9f, -16.1f),
		new Vector3( -1f, 5.9f, -16.1f),
		new Vector3( 1f,  5.9f, -16.1f),
		new Vector3( 3f,  5.9f, -16.1f)
	};
	//番号:5　位置
	public static Vector3[] ShootCoinPos5 = {
		new Vector3( -4f, 5.9f, -16.1f),
		new Vector3( -2f, 5.9f, -16.1f),
		new Vector3( 0f,  5.9f, -16.1f),
		new Vector3( 2f,  5.9f, -16.1f),
		new Vector3( 4f,  5.9f, -16.1f)
	};

	/// <summary>
	/// StartState takes index 5, so coin_speed starts at 5.
	/// </summary>
	private static int[] CoinSpeedTable = {
		9,	// リス 30%
		10,	// 従魔 35%
		8,	// D 20%
		7,	// S 10%
		6,	// SS R50%
		5	// SSR R100%
	};
	//レアリティ別のコインはじきスピード

	public int ShootCoinNum = 1;	//同時にはじくコインの数


	/// <summary>
	/// Slots 0 to ShootCoinNum-1 hold the current waiting coins; the size of 5 matches the largest
	/// layout, ShootCoinPos5.
	/// </summary>
	public GameObject[] DragCoinObj = new GameObject[5];	//発射する前のコインのオブジェクト

	//座標系調整用
	private float LinePos_y_Origin = 1.02f;
	/// <summary>
	/// Base values for the LineRenderScript fields; ShootLineRender adds pull-scaled offsets to
	/// each.
	/// </summary>
	private float LinePos_z_Origin = 0.82f;
	private float LineHeight_Origin = 5.14f;
	private float LineWidth_Origin = 3.26f;
	private float LineReach_Origin = 0.7f;

	/// <summary>
	/// Each Value is that card's current life; PlayerCards[i].Life is used only as the starting
	/// amount and the cap in SetUpLife.
	/// </summary>
	public NumberFont[] fontCardCoin = new NumberFont[5];	//残コインのフォント
	public int createCoinNum = 0;
	public int angleStage = 0;		//発射角度用

	/// <summary>
	/// In auto mode, MovePos_x sweeps between about -4 and 4 in steps of 0.2 and flips Direction at
	/// each end.
	/// </summary>
	private bool Direction = true;	// true:右方向, false:左方向

	public bool isAutoShot = false;

	private float MovePos_x = 0.0f;
	/// <summary>
	/// The slowdown effect fires when ShotCounter exceeds ShotRandom. Starting from 0 and 1, the
	/// first effect comes on the third shot; after that, one comes every ShotRandom+1 shots.
	/// </summary>
	private int ShotRandom = 1;
	private bool isFirstTouch = false;
	private int ShotCounter = 0;

//==================================================

	//ゲーム開始時のデータセット
	public void StartState()
	{
		// Must run before Update or UpdateState does anything, since InitEnd stays false until the
		// end of this method.
		GameState gameState = GameObject.Find( "ScriptObject" ).GetComponent<GameState>();

		scSound = gameState.scSound;
		scCPC = gameState.scCPC;
		scCGS = gameState.scCGS;
		scObjCtl = gameState.scObjCtl;
		scRGS = gameState.scRGS;
		scSkill = gameState.scSkill;
		scPush = gameState.scPush;
		scGS = gameState;
		scOpeSkill = gameState.scOpeSkill;
		scMGB = gameState.scMGB;

		CoinParent = scObjCtl.GetUseObject( GameEnum.eUseObject.coinAll );


		GameObject[] obj = scObjCtl.GetUseObjectArray( GameEnum.eUseObject.p_card0_font1, 5 );

		//各カードの残りコイン表示
		for(int i=0; i<5; ++i){
			// A MonsterID of 0 or less marks an empty slot; its counter is hidden and left at 0,
			// so GameOverCheck treats it as dead.
			if( 0 < scCGS.PlayerCards[ i ].MonsterID ){
				fontCardCoin[i] = obj[ i ].GetComponent<NumberFont>();
				fontCardCoin[i].Value = scCGS.PlayerCards[ i ].Life;
			}else{
				fontCardCoin[i] = obj[ i ].GetComponent<NumberFont>();
				fontCardCoin[i].Value = 0;
				fontCardCoin[i].gameObject.SetActive( false );
			}
		}

		objShooterRoot = scObjCtl.GetUseObject( GameEnum.eUseObject.ShooterRoot ); // シューターの親[ShooterRoot]を取得

		objEFF_boost00 = scObjCtl.GetUseObject( GameEnum.eUseObject.EFF_boost00 );
		objEFF_boost00.SetActive( false );

		sprBtnAuto = scObjCtl.GetUseObject( GameEnum.eUseObject.btnAuto ).GetComponent<UISprite>();

		coin_speed = CoinSpeedTable[ 5 ];	//コインはじきスピードの初期値

		// Spawns the prefab at shooter00+3 and names it shooter03.
		ChangeShooterObject( 3 );

		objLine = GameObject.Find("LineRender");

		scLine = objLine.GetComponent<LineRenderScript>();

		lineRenderer = objLine.GetComponent<LineRenderer>();
		int element = scCGS.PlayerCards[ 0 ].Element;
		// The line material is picked by offsetting shot_line00 by the first card's Element.
		lineRenderer.sharedMaterial = scObjCtl.GetUseMaterial( (GameEnum.eUseMaterial)( GameEnum.eUseMaterial.shot_line00 + element ) );

		shaderGray = Shader.Find("Custom/GrayscaleLol");
		shaderTran = Shader.Find("Unlit/Transparent Colored");

		//コインセット
		coinObj = scCPC.coinPrefab;
		isDragCoin = false;
		// Waiting coins are placed relative to TouchPos_x, which is 0 unless set earlier.
		for(int i=0;i<ShootCoinNum;i++){
			CreateShotCoin(i);
		}

		DragCoinOrigin = Vector3.zero;

		InitEnd = true;

		isShotOK = false;

		createCoinNum = 0;
		angleStage = 0;

		speedEnemy_min = Share.get().dataTableManager.GetConfigData_Int("speedEnemyEffect_min");
		speedEnemy_max = Share.get().dataTableManager.GetConfigData_Int("speedEnemyEffect_max");


		// Normal play shows the auto button with auto off. PVP forces full auto and hides the
		// button. The tutorial keeps auto off and the button visible, but disables its collider.
		if(scGS.isTutorial == false){
			if(scGS.isPVP == false){
				//オート状態初期化(カジノゲーム)
				autoState = AUTO_OFF;
				isAutoShot = false;
				sprBtnAuto.spriteName = autoBtnName[ autoState ];
				sprBtnAuto.MakePixelPerfect();
			}else{
				//オート状態初期化(カジノゲーム)
				autoState = AUTO_MOVE_SHOT;
				isAutoShot = true;
				sprBtnAuto.collider.enabled = false;
				sprBtnAuto.gameObject.SetActive( false );
			}
		}else{
			//オート状態初期化(カジノゲーム)
			autoState = AUTO_OFF;
			isAutoShot = false;
			sprBtnAuto.collider.enabled = false;
			sprBtnAuto.spriteName = autoBtnName[ autoState ];
			sprBtnAuto.MakePixelPerfect();
		}



	}

	/// <summary>
	/// SetUpLife caps at PlayerCards[i].Life, so each card ends at that value; a card at zero gets
	/// its normal shader back if that Life is positive.
	/// </summary>
	public void GameContineu()
	{
		for(int i=0; i<5; ++i){
			SetUpLife( i, scCGS.PlayerCards[ i ].Life );
		}
	}

	public void ChangeShooterObject( int index )
	{
		// シューターが入っているかシーンをすべて調べて削除
		for( int i = 1; i <= 5; ++i ){ // シーン内の順番は、01-05の順なので、決め打ちします。
			// Each old shooter is moved far back along z before the delayed Destroy, because it
			// stays in the scene for another 0.1 seconds.
			GameObject getObject = GameObject.Find( "shooter0" + i );
			if( getObject != null ){
				Vector3 nowPos = getObject.transform.localPosition;
				nowPos.z = -431.6249f;
				getObject.transform.localPosition = nowPos;
				Destroy(getObject, 0.1f);
			}
		}

		// Relies on the shooter prefabs being consecutive in eUsePrefab starting at shooter00.
		int prefabType = (int)GameEnum.eUsePrefab.shooter00 + index;

		GameObject prefabShooter = scObjCtl.GetUseObject( (GameEnum.eUsePrefab)prefabType );
		
		GameObject obj = (GameObject)Instantiate(prefabShooter);
		
		Vector3 tmpVector = obj.transform.localPosition;
		Vector3 scaleVector = obj.transform.localScale;
		// Setting parent keeps the world placement, so the prefab's localPosition and localScale
		// are saved and restored to apply them relative to ShooterRoot.
		obj.transform.parent = objShooterRoot.transform;
		obj.transform.localScale = scaleVector;
		obj.transform.localPosition = tmpVector;
		
		obj.name = "shooter0" + index;
		// Records the new shooter's name on OperaSkills.
		scOpeSkill.changeShooterName = obj.name;

	}

	//状態をアップデート
	void Update () {

		//セットアップが終了してなかったら更新しない
		if(InitEnd == false){
			return;
		}

		// Frame-based, not time-based: each frame until CoinCreateTime reaches coin_speed, every
		// waiting coin moves 1/coin_speed forward in z, and its x is locked to the shooter root
		// plus its layout offset.
		if(CoinCreateTime < coin_speed){
			for(int i=0;i < ShootCoinNum;i++){

				Vector3 pos = DragCoinObj[i].transform.position;
				pos.z += (1.0f / coin_speed);


				pos.x = objShooterRoot.transform.position.x;

				switch(ShootCoinNum)
				{
					case 1:
						pos.x += ShootCoinPos1[ i ].x;
						break;
					case 2:
						pos.x += ShootCoinPos2[ i ].x;
						break;
					case 3:
						pos.x += ShootCoinPos3[ i ].x;
						break;
					case 4:
						pos.x += ShootCoinPos4[ i ].x;
						break;
					case 5:
						pos.x += ShootCoinPos5[ i ].x;
						break;
					default:
						break;
				}

				DragCoinObj[i].transform.position = pos;
			}

			CoinCreateTime++;
			// Firing stays blocked while the coins are still sliding.
			CoinCreateFlag = false;
		}else{
			CoinCreateFlag = true;
		}
	}



	public void UpdateState()
	{
		if(isShotOK){

			//タッチ状態
			if(Input.GetButtonDown("Fire1") || Input.GetButton("Fire1") || isAutoShot)
			{

				if(isAutoShot){

					//ドラッグ中だったらクリア
					if(isDragCoin){
						Vector3 targetAngle = objShooterRoot.gameObject.transform.eulerAngles;
						targetAngle.x = 0f;
						objShooterRoot.gameObject.transform.eulerAngles = targetAngle;		//video10233 指示修正
						isDragCoin = false;
						TouchPos_y = 0.0f;
						DragCoinOrigin = Vector3.zero;
						ShootLineRender();
					}

					// A tap on a hit area cycles angleStage 0→1→2→0. isFirstTouch stays set until
					// the button is released, so holding the button does not cycle the stage every
					// frame.
					if(isFirstTouch == false){
						if(Input.GetButtonDown("Fire1") || Input.GetButton("Fire1")){
							Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
							RaycastHit hit = new RaycastHit();
							
							if(Physics.Raycast(ray, out hit, 10000f)){
								if(hit.transform.name == "CoinShotHitArea1" || hit.transform.name == "CoinShotHitArea2") {
									angleStage++;
									if(2 < angleStage){
										angleStage = 0;
									}
									ChangeShootAngle(angleStage);
									ShootLineRender();
									isFirstTouch = true;
								}
							}
						}
					}else{
						if(Input.GetButtonDown("Fire1") || Input.GetButton("Fire1")){
						}else{
							isFirstTouch = false;
						}
					}

					//動かす処理
					if (Direction) {
						MovePos_x += 0.2f; //手動タッチと比較して速度調整
						if (4f < MovePos_x) {
							Direction = false;
						}
					} else {
						MovePos_x -= 0.2f; //手動タッチと比較して速度調整
						if (MovePos_x < -4f) {
							Direction = true;
						}
					}

					TouchPos_x = MovePos_x;

					//ショットライン移動
					MoveShooter();

					// Auto mode fires whenever a card is selected, its life is positive and the
					// coins have finished sliding; no touch is needed.
					if(scCGS.SelectPlayerCard != -1 && (0 < fontCardCoin[scCGS.SelectPlayerCard].Value) && (CoinCreateFlag)){
						CoinShot();
					}

				}else{
					Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit = new RaycastHit();
					bool collDetect = false;

					// Set on every frame the button is held, not only on frames that fire.
					SetLastShotTime( Time.time );
					
					if (Physics.Raycast (ray, out hit, 10000)) {
						// CoinShotHitArea2 counts only during a drag, so a drag must begin on
						// CoinShotHitArea1. Only that area updates TouchPos_y. The ray origin x is
						// scaled by 8 to get the shooter x.
						if (hit.transform.name == "CoinShotHitArea1" || (hit.transform.name == "CoinShotHitArea2" && isDragCoin)) {
							TouchPos_x = ray.origin.x * 8;
							if (hit.transform.name == "CoinShotHitArea1") {
								TouchPos_y = ray.origin.y;
							}

							//ショットライン移動
							MoveShooter();

							if(isDragCoin){
								ShootLineRender();
							}
							collDetect = true;
						}
					}

					// The first valid touch on a hit area records the drag origin and fires at
					// once. After that, holding fires each time CoinCreateFlag comes back, which
					// is once per coin_speed frames.
					if(scCGS.SelectPlayerCard != -1 && (0 < fontCardCoin[scCGS.SelectPlayerCard].Value)){
						//ドラッグ判定
						if(isDragCoin == false){
							//当たり判定チェック
							if(Physics.Raycast(ray, out hit, 10000) && collDetect){
								if((CoinCreateFlag)){
									DragCoinOrigin = ray.origin;
									isDragCoin = true;
									CoinShot();
								}
							}
						}else{
							if(CoinCreateFlag){
								CoinShot();
							}
						}
					}
				}
			}else if(isDragCoin){
				Vector3 targetAngle = objShooterRoot.gameObject.transform.eulerAngles;
				targetAngle.x = 0f;
				objShooterRoot.gameObject.transform.eulerAngles = targetAngle;		//video10233 指示修正
				isDragCoin = false;
				TouchPos_y = 0.0f;
				DragCoinOrigin = Vector3.zero;
				ShootLineRender();
			}

			//カジノゲームの場合オート処理を走らせる
			if(autoState == AUTO_SHOT){				//AUTO_SHOTの時？
				if(scCGS.SelectPlayerCard != -1 && (0 < fontCardCoin[scCGS.SelectPlayerCard].Value) && (CoinCreateFlag)){
					CoinShot();
				}
			}
		}else if(isAutoShot == false){						//触ってない時
			//トリガーを外したら中心に戻す
			if(Input.GetButtonDown("Fire1") || Input.GetButton("Fire1")){
				// While shooting is not allowed, a touch still moves the shooter and can start a
				// drag, but nothing is fired.
				Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit = new RaycastHit();
				bool collDetect = false;
				
				if (Physics.Raycast (ray, out hit, 10000)) {
					if (hit.transform.name == "CoinShotHitArea1" || (hit.transform.name == "CoinShotHitArea2" && isDragCoin)) {
						TouchPos_x = ray.origin.x * 8;
						if (hit.transform.name == "CoinShotHitArea1") {
							TouchPos_y = ray.origin.y;
						}
						
						//ショットライン移動
						MoveShooter();
						
						if(isDragCoin){
							ShootLineRender();
						}
						collDetect = true;
					}
				}
				
			if(scCGS.SelectPlayerCard != -1 && (0 < fontCardCoin[scCGS.SelectPlayerCard].Value) && isDragCoin == false ) {
				//当たり判定チェック
				if(Physics.Raycast(ray, out hit, 10000) && collDetect){
					if((CoinCreateFlag)){
						DragCoinOrigin = ray.origin;
						isDragCoin = true;
						}
					}
				}

		}else if(isDragCoin){
				Vector3 targetAngle = objShooterRoot.gameObject.transform.eulerAngles;
				targetAngle.x = 0f;
				objShooterRoot.gameObject.transform.eulerAngles = targetAngle;		//video10233 指示修正
				isDragCoin = false;
			}
		}

	}

	public void SetLastShotTime( float setTime ){

		_lastShotTime = setTime;

	}

	public float GetLastShotTime(){

		return _lastShotTime;

	}

	//ショットラインの状態を変更する
	private void ShootLineRender(){

		// The pull is DragCoinOrigin.y - TouchPos_y. A positive pull and a zero or negative pull
		// use different slopes. For example, a pull of 0.1 gives a height of 5.14 + 0.529 ≈ 5.67.
		if(0.0f < (DragCoinOrigin.y - TouchPos_y)){
			scLine.poss_y = LinePos_y_Origin + ((DragCoinOrigin.y - TouchPos_y) * -0.100658f);
			scLine.poss_z = LinePos_z_Origin + ((DragCoinOrigin.y - TouchPos_y) * 0.3019745f);
			scLine.height = LineHeight_Origin + ((DragCoinOrigin.y - TouchPos_y) * 5.294619f);
			scLine.width = LineWidth_Origin + ((DragCoinOrigin.y - TouchPos_y) * -0.3221062f);
			scLine.reach = LineReach_Origin + ((DragCoinOrigin.y - TouchPos_y) * 0.161053f);
		}else{
			scLine.poss_y = LinePos_y_Origin + ((DragCoinOrigin.y - TouchPos_y) * -0.1645168f);
			scLine.poss_z = LinePos_z_Origin + ((DragCoinOrigin.y - TouchPos_y) * 0.6251631f);
			scLine.height = LineHeight_Origin + ((DragCoinOrigin.y - TouchPos_y) * 10.43035f);
			scLine.width = LineWidth_Origin + ((DragCoinOrigin.y - TouchPos_y) * 2.533556f);
			scLine.reach = LineReach_Origin + ((DragCoinOrigin.y - TouchPos_y) * 0.4606465f);
		}

		Vector3 targetAngle = objShooterRoot.gameObject.transform.eulerAngles;
		// Pitch is -pull × 60 degrees, so a pull of 0.1 tilts the shooter by -6 degrees.
		targetAngle.x = (TouchPos_y - DragCoinOrigin.y) * 60;
		objShooterRoot.gameObject.transform.eulerAngles = targetAngle;
	}

	//シューター移動
	private void MoveShooter(){

		//はじくコインを移動
		for(int i=0;i<ShootCoinNum;i++)
		{
			// Only x changes: each coin goes to TouchPos_x plus its layout offset, then the
			// shooter root and line follow to TouchPos_x.
			Vector3 pos = DragCoinObj[i].transform.position;
			pos.x = TouchPos_x;
			switch(ShootCoinNum)
			{
			case 1: pos.x += ShootCoinPos1[i].x; break;
			case 2: pos.x += ShootCoinPos2[i].x; break;
			case 3: pos.x += ShootCoinPos3[i].x; break;
			case 4: pos.x += ShootCoinPos4[i].x; break;
			case 5: pos.x += ShootCoinPos5[i].x; break;
			default:
				break;
			}
			DragCoinObj[i].transform.position = pos;
		}


		//棒を移動
		Vector3 pos_b = objShooterRoot.transform.position;
		pos_b.x = TouchPos_x;
		objShooterRoot.transform.position = pos_b;

		//Lineを移動
		Vector3 pos_l = objLine.transform.position;
		pos_l.x = TouchPos_x;
		objLine.transform.position = pos_l;

	}

	//コインを生成
	//はじくコインや待機コインを生成する。
	private void CreateShotCoin(int num){

		//コインを角度分だけ傾ける
		Quaternion NewAngle = Quaternion.Euler( -10.0f, 0.0f, 0.0f );
		
		//待機コインを指定の位置に配置
		Vector3 pos = ShootCoinPos1[0];

		// num must be below ShootCoinNum. A ShootCoinNum outside 1 to 5 leaves the single-coin
		// position.
		switch(ShootCoinNum)
		{
		case 1: pos = ShootCoinPos1[num]; break;
		case 2: pos = ShootCoinPos2[num]; break;
		case 3: pos = ShootCoinPos3[num]; break;
		case 4: pos = ShootCoinPos4[num]; break;
		case 5: pos = ShootCoinPos5[num]; break;
		default:
			break;
		}

		pos.x = pos.x + TouchPos_x;

		//ドラッグの溜めのコイン生成
		DragCoinObj[num] = (GameObject)Instantiate(coinObj,pos,NewAngle);
		DragCoinObj[ num ].name = "coin_2";
		DragCoinObj[num].transform.parent = CoinParent.transform;			//video10186

		// Kinematic and a trigger, so the coin hangs in place without physics until CoinShot
		// releases it.
		DragCoinObj[num].GetComponent<Rigidbody>().useGravity = false;
		DragCoinObj[num].GetComponent<Rigidbody>().isKinematic = true;
		DragCoinObj[num].GetComponent<Collider>().isTrigger = true;
		int colorIndex = -1;
		// A skill's coinChangeType overrides the coin colour; -1 means no override.
		if( scSkill.coinChangeType != -1 ){ colorIndex = scSkill.coinChangeType; }
		scCPC.ChangeCoinMaterial( DragCoinObj[ num ], colorIndex );

		// Restarts Update's slide and blocks firing until coin_speed more frames pass.
		CoinCreateFlag = false;
		CoinCreateTime = 0;
		createCoinNum++;
	}

	//コインを発射する
	private void CoinShot(){

		for(int i = 0; i < ShootCoinNum; i++){

			//スピード調整
			float _Angle = TouchPos_y - DragCoinOrigin.y;
			float _rate = 0f < _Angle ? 40 : 20;		// 内側にひいた時と、外側にはじいたときで差をつける
			float z_pow = 25f - ( _Angle * _rate );
			Vector3 speed = new Vector3(0,z_pow,36);		// speedの前者は未使用

			Vector3 pos = DragCoinObj[i].transform.position;
			// Same z step and x snap as Update, applied once more before release.
			pos.z += (1.0f / coin_speed);


			pos.x = objShooterRoot.transform.position.x;
			switch(ShootCoinNum)
			{
				case 1:
					pos.x += ShootCoinPos1[ i ].x;
					break;
				case 2:
					pos.x += ShootCoinPos2[ i ].x;
					break;
				case 3:
					pos.x += ShootCoinPos3[ i ].x;
					break;
				case 4:
					pos.x += ShootCoinPos4[ i ].x;
					break;
				case 5:
					pos.x += ShootCoinPos5[ i ].x;
					break;
				default:
					break;
			}



			DragCoinObj[i].transform.position = pos;
			// The coin switches to dynamic, non-trigger physics with drag 1; InvokeCoinShot drops
			// the drag to 0 one second later.
			DragCoinObj[i].GetComponent<Rigidbody>().useGravity = true;
			DragCoinObj[i].GetComponent<Rigidbody>().isKinematic = false;
			DragCoinObj[i].GetComponent<Collider>().isTrigger = false;
			DragCoinObj[i].GetComponent<Rigidbody>().velocity = speed;
			DragCoinObj[i].GetComponent<Rigidbody>().drag = 1.0f;

			StartCoroutine( InvokeCoinShot( DragCoinObj[ i ], 1.0f ) );

			scCPC.total_coin_in++;
			// Refills the slot and resets CoinCreateTime, so the next shot waits another
			// coin_speed frames.
			CreateShotCoin(i);
		}

		// Counted once per CoinShot call, however many coins were fired.
		CoinShotSetEnemySpeed();


		// Life drops only outside GameMode 0 (or in the tutorial), and never in PVP or during
		// special time. The cost is coins × coinMagnification, so 3 coins at ×2 cost 6.
		if(scGS.GameMode != 0 || scGS.isTutorial){
			if(scGS.isPVP == false && scSkill.IsSpecialTime == false && scCGS.SelectPlayerCard != -1 && (0 < fontCardCoin[scCGS.SelectPlayerCard].Value)){
				SetDownLife( scCGS.SelectPlayerCard, ShootCoinNum * scOpeSkill.coinMagnification );
			}
		}
		
		//SE再生
		if(scSkill.IsSpecialTime == false){
			scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_027,0,1f);
		}else{
			scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_046,0,1f);
		}
	}

	/// <summary>
	/// Coin発射時のEnemyの速度変更
	/// </summary>
	public void CoinShotSetEnemySpeed(){
		// Because the counter resets to 0 and then increments, the next effect comes ShotRandom+1
		// calls later.
		if(ShotRandom < ShotCounter){
			Vector3 pos = scRGS.GetRacePos( false );

			int element = 0;
			// CardGameResult 0 maps to element 2, 1 to 1, 2 and 3 to 0, and 4 to 3; any other
			// value leaves 0.
			switch(scCGS.CardGameResult)
			{
				case 0:		//炎
					element = 2;
					break;
				case 1:		//水
					element = 1;
					break;
				case 2:		//風
					element = 0;
					break;
				case 3:		//光
					element = 0;
					break;
				case 4:		//闇
					element = 3;
					break;
				default:
					break;
			}
			// In PVP, nothing plays until isPvpStart, but the counter still resets below.
			if(Share.get().param.mainGame.isPVP){
				if(scGS.isPvpStart){
					//PVPで相手の減速中は、相手視点の演出を実装
					StartCoroutine(scRGS.InvokeSpeedEffect(scRGS.GetRacePos(true), scCPC.CoinMaterialIndex, true, 0f, ShotRandom));
					scRGS.SpeedEnemyEffect(pos, element, true, ShotRandom);
					
				}
			}else{
				scRGS.SpeedEnemyEffect(pos, element, true, ShotRandom);
			}
			
			ShotRandom = Random.Range ( speedEnemy_min,speedEnemy_max );
			ShotCounter = 0;
		}
		ShotCounter++;

	}

	/// <summary>
	/// ランダムの時にコインを撃つと、相手側だけ演出が発動し、減速してしまう
	/// </summary>
	public void EnemyShotRandom(){
		// Guarantees that the next CoinShotSetEnemySpeed call passes its ShotRandom < ShotCounter
		// test.
		ShotCounter = ShotRandom+1;
		SetLastShotTime( Time.time );

	}

	private IEnumerator InvokeCoinShot( GameObject obj, float waitTime )
	{
		yield return new WaitForSeconds( waitTime );

		// The coin may have been destroyed during the wait; Unity's null comparison covers that.
		if( obj != null ){
			obj.GetComponent<Rigidbody>().drag = 0f;
		}
	}

	//発射するコインの数を変更
	public void ChangeChotNum(int num){

		//ドラッグの溜めのコイン削除
		for(int i=0;i<ShootCoinNum;i++)
		{
			// Old waiting coins must go before ShootCoinNum changes, because the loop uses the old
			// count.
			Object.Destroy(DragCoinObj[i]);
		}

		// Must be 1 to 5 to match the layouts and the DragCoinObj size.
		ShootCoinNum = num;

		//コイン生成
		for(int i=0;i<ShootCoinNum;i++){
			CreateShotCoin(i);
		}

		// Three coins use the base line material, a line tapering from 5 to 0.2 and the boost
		// effect. Any other count uses the selected card's element material, so SelectPlayerCard
		// must not be -1 then.
		if(num == 3){
			lineRenderer.sharedMaterial = scObjCtl.GetUseMaterial(GameEnum.eUseMaterial.shot_line00);
			lineRenderer.SetWidth(5.0f,0.2f);
			objEFF_boost00.SetActive( true );
		}else{
			int element = scCGS.PlayerCards[ scCGS.SelectPlayerCard ].Element;
			lineRenderer.sharedMaterial = scObjCtl.GetUseMaterial( (GameEnum.eUseMaterial)( GameEnum.eUseMaterial.shot_line00 + element ) );
			lineRenderer.SetWidth(0.2f,0.2f);
			objEFF_boost00.SetActive( false );
		}
	}

	/// <summary>
	/// カードのライフ減少
	/// </summary>
	/// <param name="cardIndex"> カードのIndex番号.</param>
	/// <param name="downLife"> 減少させる数値.</param>
	public void SetDownLife(int cardIndex, int downLife){
		// Clamped at 0: a life of 3 minus 5 gives 0. The card turns gray, and GameOverCheck runs
		// on every call.
		int value = fontCardCoin[cardIndex].Value;
		value = value - downLife;
		value = (0 < value) ? value : 0;
		fontCardCoin[cardIndex].Value = value;
		if(value == 0){
			ChangeCardShader(cardIndex, false);
		}
		GameOverCheck();
	}

	/// <summary>
	/// 全員減少
	/// </summary>
	public void SetAllDownLife(int downLife){

		// Empty slots (MonsterID 0 or less) are skipped.
		for( int i = 0; i < scCGS.PlayerCardNum; ++i ){
			if( 0 < scCGS.PlayerCards[ i ].MonsterID ){
				SetDownLife( i, downLife );
			}
		}
	}

	public void SetUpLife(int cardIndex, int upLife){
		int value = fontCardCoin[cardIndex].Value;
		int maxValue = scCGS.PlayerCards[cardIndex].Life;
		// The normal shader comes back only when rising from 0 with a positive gain. The result is
		// capped at the card's Life, so 2 + 5 with a max of 4 gives 4.
		if(value == 0 && 0 < upLife){
			ChangeCardShader(cardIndex, true);
		}
		value += upLife;
		value = (maxValue < value) ? maxValue : value;
		fontCardCoin[cardIndex].Value = value;
	}

	//カードのシェーダを変更
	public void ChangeCardShader(int index, bool isEnabled){

		UITexture texture;		// 参照

		//カードの明るさとグレースケール表示の切り替え
		if(isEnabled){
			texture = scCGS.objCard_p[index].GetComponent<UITexture>();
			texture.shader = shaderTran;
		}else{
			texture = scCGS.objCard_p[index].GetComponent<UITexture>();
			texture.shader = shaderGray;
			// Gray tint factors of 0.3 on each channel.
			texture.material.SetFloat("_Gray_r", 0.3f);
			texture.material.SetFloat("_Gray_g", 0.3f);
			texture.material.SetFloat("_Gray_b", 0.3f);

			//実践中で無ければ
			if( Share.get().save.tutorialFlg != 100 )
			{
				//モンスターが選択された状態に更新
				GameObject.Find("TUTORIAL_MAIN").GetComponent<TutorialState>().OnMonsterChange();
			}

		}
	}

	/// <summary>
	/// オート発射用モード切替
	/// </summary>
	void EventAutoShot(){

		// Toggles between AUTO_OFF and AUTO_MOVE_SHOT; AUTO_SHOT also goes to AUTO_MOVE_SHOT.
		// ChangeShootAngle(0) resets the pull, while angleStage keeps its value.
		if(autoState == AUTO_MOVE_SHOT){
			autoState = AUTO_OFF;
			isAutoShot = false;
		}else{
			autoState = AUTO_MOVE_SHOT;
			isAutoShot = true;
			ChangeShootAngle(0);
		}

		sprBtnAuto.spriteName = autoBtnName[autoState];
		sprBtnAuto.MakePixelPerfect();
	}

	public void GameOverCheck(){

		// Once in this phase, the checks below are skipped on later calls.
		if( scGS.GamePhase == GameState.GAME_PHASE.GAME_OVER_COIN ){ return; }

		bool isGameOver = true;
		// Every one of the five counters counts, including empty slots that StartState set to 0.
		for(int i=0; i<5; ++i){
			if(0 < fontCardCoin[i].Value){
				isGameOver = false;
				break;
			}
		}

		if(isGameOver){
			scGS.SetGamePhase( GameState.GAME_PHASE.GAME_OVER_COIN );
			
			scPush.SetStatus(Push.PUSH_STATE.PUSH_PAUSE);
			
			scMGB.GameOverEnable();
		}else{
			// 禁止カード処理
			if( scOpeSkill.isChangeBan && fontCardCoin[ scCGS.SelectPlayerCard ].Value <= 0 ){
				// 選択中のカードはOKなので、禁止カードではないのが生きてるか探す
				int selectIndex = -1;
				for( int i = 0; i < 5; ++i ){
					if( 0 < fontCardCoin[ i ].Value ){
						selectIndex = i;
						break;
					}
				}
				if( -1 != selectIndex ){
					GameObject cardParent = GetCardParent( selectIndex );
					Transform effProhibitChange = cardParent.transform.Find( "effProhibitChange(Clone)" );
					if( effProhibitChange != null ){
						cardParent = GetCardParent( scCGS.SelectPlayerCard );
						effProhibitChange.parent = cardParent.transform;
						effProhibitChange.localPosition = Vector3.zero;
					}
					scCGS.scCS[ selectIndex ].SelectCard();
				}
			}
		}
	}


	/// <summary>
	/// Any index outside 0 to 4 falls back to P_CARD0.
	/// </summary>
	GameObject GetCardParent( int cardIndex ){
		GameEnum.eUseObject cardEnum = GameEnum.eUseObject.P_CARD0;
		switch( cardIndex ){
		case 0: cardEnum = GameEnum.eUseObject.P_CARD0; break;
		case 1: cardEnum = GameEnum.eUseObject.P_CARD1; break;
		case 2: cardEnum = GameEnum.eUseObject.P_CARD2; break;
		case 3: cardEnum = GameEnum.eUseObject.P_CARD3; break;
		case 4: cardEnum = GameEnum.eUseObject.P_CARD4; break;
		default: break;
		}
		return scObjCtl.GetUseObject( cardEnum );
	}

	/// <summary>
	/// 発射角を変更.
	/// </summary>
	/// <param name="stage">Stage.</param>
	private void ChangeShootAngle( int stage ){

		// DragCoinOrigin.y becomes 0, so the pull equals -TouchPos_y: 0 at stage 0, -0.2 at stage
		// 1 and 0.4 at stage 2. Other stages leave TouchPos_y unchanged.
		switch( stage ){
		case 0: TouchPos_y = 0f; break;
		case 1: TouchPos_y = 0.2f; break;
		case 2: TouchPos_y = -0.4f; break;
		}
		DragCoinOrigin.y = 0f;

	}
}
