/*
 * Runs one chucker slot. Coins entering its trigger start a spin and stock up to three more.
 * Update steps a frame-counted roulette through WAIT, INIT, START, PLAY and STOP: it picks a
 * result from the coin pusher controller or a forced value, cycles the panel sprites, blinks the
 * result, then hands it to the controller. After STOP it either starts the next stocked spin or
 * closes the panel and returns to WAIT. In a fever stage Start returns early and Update does
 * nothing; otherwise Start finds its objects by name and sets the state to WAIT.
 */
using UnityEngine;

public class Chucker : MonoBehaviour {
	
	private const int CHACKER_STOCK_MAX = 3;
	
	///////////////
	// パブリック
	///////////////
	
	public bool IsPause = false;					// ルーレットのポーズフラグ
	/// <summary>
	/// Builds every object and animation name this slot looks up in Start, so it must match the
	/// scene's naming.
	/// </summary>
	public int ChuckerNum = 0;						// チャッカー番号(0～2)
	public RACE_DETAIL_DATA.CHACKER ChuckerElement; // チャッカーの種類データ
	
	///////////////
	// プライベート
	///////////////
	
	// ルーレットのアニメーションテーブル
	private int[] ChuckerAnimTable = {
		11,		// [0]
		6,		// [1]
		1,		// [2]
		8,		// [3]
		9,		// [4]
		10,		// [5]
		5,		// [6]
		3,		// [7]
		7,		// [8]
		2,		// [9]
		8,		// [10]
		12,		// [11]
		4,		// [12]
		13,		// [13]
		14,		// [14]
		15,		// [15]
		16,		// [16]
		17,		// [17]
		18};	// [18]
	
	// スプライト名のテーブル
	private string[] ChakerNameTable = {"chaker_base","chaker_coin0","chaker_coin1","chaker_coin2","chaker_coin3","chaker_coin4","chaker_cube1","chaker_cube2","chaker_cube3","chaker_egg","chaker_skill","chaker_boost","chaker_PvPticket","chaker_upgrade1","chaker_upgrade2","chaker_upgrade3","chaker_evolution1","chaker_evolution2","chaker_evolution3"};
	
	// 各番号のルーレット
	GameObject[] objStock = new GameObject[3];
	
	/// <summary>
	/// -1 means idle. The first coin raises it to 0 and starts the spin itself without a gauge.
	/// Each later coin adds one gauge, up to 3.
	/// </summary>
	int chacker_stock = -1;							// 停止中に入ってきたチャッカーのコインストック数
	int RouletteCounter = 0;						// ルーレットのカウンタ
	public bool IsThroughDestory = true;			// true:コインが通過したら破壊
	public bool IsEnable = true;					// 当たり判定処理のあり、無し切替
	
	int AnimStartPoint = 0;							// ルーレットのスタート位置
	int WaitTime = 3;								// ウエイトのタイマー
	
	bool IsStart = false;							// ストップからスタートにするフラグ
	
	GameObject objChuckerPanel;						// チャッカーの枠のオブジェクト
	
	CoinPusherController scCPC;						// コインプッシャー制御スクリプト
	SoundControl scSound;							// サウンド制御スクリプト
    OperaSkills scOpeSkill;                          // SP技制御
	
	public ROULETTE_ANIM RouletteState = ROULETTE_ANIM.INIT;	// ルーレットのステータス
	
	string ChuckerInName;				// アニメーションで使用する名称
	string ChuckerOutName;				// アニメーションで使用する名称
	
	UISprite sprPanel = null;			// チャッカーの枠スプライト
	
	GameObject objStopEff;				// チャッカーの停止エフェクト
	/// <summary>
	/// MAX means no forced result; any other value is used for the next spin only and then reset to
	/// MAX.
	/// </summary>
	public RACE_DETAIL_DATA.CHACKER ChuckerElementForce = RACE_DETAIL_DATA.CHACKER.MAX;	// 強制的に次のチャッカールーレットの結果を変えたい時
	
	//ルーレットのステータス
	public enum ROULETTE_ANIM{
		WAIT , //待機
		INIT , //初期化
		START , //回転開始
		PLAY , //回転
		STOP , //回転終了
	};
	
	
	/// <summary>
	/// Set false only in a fever stage, which keeps Update from touching references Start never
	/// filled in.
	/// </summary>
	bool _UPDATE_FLAG = true;			// 強制的にアップデートの周期外になる時にfalse
	
	// Use this for initialization
	void Start () {
		// フィーバーステージ時は何もしない
		if(Share.get().param.mainGame.isFeverStage == true){
			_UPDATE_FLAG = false;
			return;
		}

		GameState scGS;
		scGS = GameObject.Find("ScriptObject").GetComponent<GameState>();

		// 各スクリプトの取得
		scCPC = scGS.scCPC;
		scSound = scGS.scSound;
        scOpeSkill = scGS.scOpeSkill;

		//　オブジェクトなどの取得
		string ChuckerPanelName  = "chacker_"+ChuckerNum;					// チャッカーのオブジェクト名を作成 
		string ChuckerSprName  = "chacker_panel_"+ChuckerNum+"_spr";		// チャッカーのスプライト名を作成
		ChuckerInName      = "chacker_"+ChuckerNum+"_in";					// チャッカーのインアニメ名を作成
		ChuckerOutName     = "chacker_"+ChuckerNum+"_out";					// チャッカーのアウトアニメ名を作成
		string stockName         = "stock"+ChuckerNum+"_";					// チャッカーのストック名を作成
		
		objChuckerPanel = GameObject.Find(ChuckerPanelName);
		sprPanel = GameObject.Find(ChuckerSprName).GetComponent<UISprite>();
		
		// Three gauge sprites, named stock{ChuckerNum}_{i}_spr, all hidden until coins are
		// stocked.
		for(int i = 0; i < 3; i++) {
			objStock[i] = GameObject.Find(stockName + i + "_spr");
			objStock[i].SetActive(false);
		}
		
		Transform[] trans = objChuckerPanel.GetComponentsInChildren<Transform>();    

	    foreach(Transform t in trans){
	        if(t.name == "EFF_chaker"){
	            objStopEff = t.gameObject;
				objStopEff.SetActive (false);
	        }
        }
		
		// 初期化
		chacker_stock = -1;
		IsStart = false;
		IsEnable = true;
		IsPause = false;
		RouletteState = ROULETTE_ANIM.WAIT;
		ChuckerElementForce = RACE_DETAIL_DATA.CHACKER.MAX;
	}
	
	// Update is called once per frame
	void Update () {
		// 一時停止判定
		if (IsPause == false)
		{
			// フィーバーステージ時は何もしない
			if (_UPDATE_FLAG)
			{
				// 技で破壊不可中はストップ
				if(scOpeSkill.isChackerBreak) return;
				
				// ルーレットの進行状態で処理を分岐	
				switch (RouletteState)
				{
				// 処理待ち状態
				case ROULETTE_ANIM.WAIT:
					// IsStart is set by a coin in OnTriggerEnter or by ChuckerStockMax. The panel
					// slides in, and the spin is set up on the next frame.
					if (IsStart == true)
						{
							objChuckerPanel.animation.Play(ChuckerInName);
							RouletteState = ROULETTE_ANIM.INIT;
						}	
					break;
				// ルーレット初期化
				case ROULETTE_ANIM.INIT:
					// 再度チャッカールーレットを動かす時のために初期化
					IsStart = false;
					WaitTime = 3;
					RouletteCounter = 0;
					// Random.value can be exactly 1, giving 17, so the modulo keeps the start
					// point in 0–16.
					AnimStartPoint = (int)(UnityEngine.Random.value * 17) % 17;
					
					////////////////////////////////////////
					// ルーレットの結果選出
					////////////////////////////////////////
					if (ChuckerElementForce == RACE_DETAIL_DATA.CHACKER.MAX)
					{
						// The result is fixed here, before any animation, and the sprites that
						// follow only display it.
						ChuckerElement = scCPC.ChuckerLot();
					}
					else
					{
						ChuckerElement = ChuckerElementForce;
						ChuckerElementForce = RACE_DETAIL_DATA.CHACKER.MAX;
					}
					
					// 次の状態へ
					RouletteState = ROULETTE_ANIM.START;
					scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_077, 0f, 1f);						
					
					break;
				case ROULETTE_ANIM.START:
					// For 50 frames the sprite changes every 3 frames. For example, with start
					// point 5 at counter 9, index is (5+3)%17 = 8, which gives ChakerNameTable[7].
					// Only anim table entries 0–16 are reached.
					if(RouletteCounter < 50)	
					{
						if(RouletteCounter % WaitTime == 0)
						{
							int index = (AnimStartPoint + RouletteCounter / WaitTime) % 17;
							int panelIndex = ChuckerAnimTable[index];
								sprPanel.spriteName = ChakerNameTable[panelIndex];									
						}
					}
					else
					{
						// ルーレットの演出最終段階へ		
						int panelIndex = (int)ChuckerElement + 1;
						sprPanel.spriteName = ChakerNameTable[panelIndex];
						// Blinks are slowed to 8 frames, and the counter restarts for the PLAY
						// phase.
						WaitTime = 8;
						RouletteCounter = 0;
						RouletteState = ROULETTE_ANIM.PLAY;
						scSound.SoundPlayOnce(SoundControl.SOUND_LIST_SE.SE_078, 0f , 1f);
						objStopEff.SetActive (true);
					}
					
					RouletteCounter++;
					break;
				// 当たった! 
				case ROULETTE_ANIM.PLAY:
					if(RouletteCounter < 60)	
					{
						if(RouletteCounter % WaitTime == 0)
						{
							// The result sprite shows on even 8-frame steps (counter 0, 16, 32)
							// and the base on odd ones (8, 24). From 40 on it stays on the result,
							// so it holds still before the payout.
							int result = ((RouletteCounter / WaitTime) % 2);
							
							// 若干の間を作る
							result = (RouletteCounter < 40)?result:0;
							
							// スプライト名から値を決める
							if(result == 0)
							{
								int panelIndex = (int)ChuckerElement + 1;
								sprPanel.spriteName = ChakerNameTable[panelIndex];	
							}
							else
							{
								sprPanel.spriteName = ChakerNameTable[0];	
							}
						}
						RouletteCounter++;
					}
					else
					{
						// ルーレットの最終段階へ		
						RouletteCounter = 0;	
						// The result goes to the controller only once, when PLAY has run its 60
						// frames.
						RouletteState = ROULETTE_ANIM.STOP;
						// コインプッシャー側の制御へデータを渡す
						scCPC.ChuckerCoinCount(ChuckerElement);
					}
					
					break;
				// ルーレットを止める
				case ROULETTE_ANIM.STOP:
					//　回転終了
					if(RouletteCounter > 29)
					{
						// Brings the stock back from 0 to -1, the idle value, after 30 frames with
						// no new coins.
						chacker_stock--;
						RouletteState = ROULETTE_ANIM.WAIT;
						sprPanel.spriteName = ChakerNameTable[0];
						objChuckerPanel.animation.Play(ChuckerOutName);
						objStopEff.SetActive (false);
					}
					else
					{
						// Checked on every STOP frame, so a stocked coin starts the next spin at
						// once. After the decrement, the hidden gauge is the highest one still
						// shown, for example stock 1 becomes 0 and hides objStock[0].
						if (chacker_stock > 0)
						{
							chacker_stock--;
							objStock[chacker_stock].SetActive(false);
							IsStart = true;

							// ルーレット、演出停止
							objStopEff.SetActive (false);
						}
					
						//　チャッカールーレット開始
						if (IsStart == true)
						{
							// ルーレット初期化状態へ
							RouletteState = ROULETTE_ANIM.INIT;
						}
					}
					
					// カウンター増加
					RouletteCounter++;
					break;
				default:
					break;
				}
			}
		}
	}
	
	// コインが当たった判定を行う。処理自体は、CoinPusherControllerでカウントする
	void OnTriggerEnter(Collider collider)
	{
		string[] name = collider.gameObject.name.Split('_');

		// 同名で二重でカウントしないように注意(顔重なりのあるステージ等)
		if((IsEnable == true) && (name[0] == "coin") && (collider.tag != "ChakerIn")) 
		{
		    // The tag becomes ChakerIn below, so a coin that touches again, as on stages with
		    // overlapping faces, is counted only once.
		    scCPC.total_chacker_in++;
		    
			Share.get().param.mainGame.chucker++;
				
			IsStart = true;
			
			collider.tag = "ChakerIn"; // 重複判定用
			
			// The first coin takes the stock from -1 to 0 with no gauge. The next takes it to 1
			// and shows objStock[0], and so on up to objStock[2] at the cap of 3.
			chacker_stock ++;
			
			// MAXを超えていた場合の処理
			if (chacker_stock > 3)
			{
				chacker_stock = 3;
			}
			
			// ストックゲージ表示
			if (chacker_stock > 0)
			{
				objStock[chacker_stock - 1].SetActive(true);
			}
		}
		
		// 当たり判定を消す処理を付加
		if ((IsThroughDestory == true) && (name[0] == "coin")) 
		{
			// Any coin whose name starts with coin is destroyed here, even one the branch above
			// skipped.
			Destroy(collider.gameObject);
		}
	}
	
	// ストックがマックスになるアイテムを使用した時の処理
	public void ChuckerStockMax ()
	{
		// Fills the stock and all three gauges, so three more spins follow the one IsStart begins.
		IsStart = true;
		chacker_stock = 3;
		for(int i=0;i<3;i++) {
			objStock[i].SetActive(true);
		}
	}
	
	// ルーレット回転状態の判定
	public bool CheckLotEnd ()
	{
		// ルーレット稼働中の場合は、falseを返す
		if (IsStart == false)
		{
			// Reports true only when no spin is pending and the roulette is idle in WAIT.
			if ((int)RouletteState == (int)ROULETTE_ANIM.WAIT)
			{
				return true;
			}
		}
		return false;
	}
	
	// ゲーム終了時のチャッカー
	public void GameClear ()
	{
		// チャッカー稼働中の場合は、コインの制御を終えるため閉じて終了する
		if ((int)RouletteState != (int)ROULETTE_ANIM.WAIT)
		{
			// Only an active slot has its panel in, so only then is the out animation played.
			objChuckerPanel.animation.Play(ChuckerOutName);
		}
	}
}
