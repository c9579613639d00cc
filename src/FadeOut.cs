/*
 * Fades the UISprite on this GameObject up toward fadeMaxAlpha or down to zero, one fadeSpeed step
 * per frame, and can notify another GameObject when the fade ends. Awake caches the sprite and
 * BoxCollider and sets the starting state from transmission. StartFade arms a fade, running Awake
 * first if it has not run yet. Update steps the alpha until it reaches its end value, then
 * disables the collider and sends the stored method name.
 */
using UnityEngine;

public class FadeOut : MonoBehaviour 
{
	bool isAwake;

	void Awake()
	{
		// Guard so that when StartFade has already called Awake, Unity's own later Awake call does
		// not reset the sprite and collider state.
		if(isAwake) return;

		uis = this.gameObject.GetComponent<UISprite>();
		bc	= this.gameObject.GetComponent<BoxCollider>();	

		//フェードイン？
		if(transmission){
			uis.alpha = 0.0f;
			bc.enabled = false;
			uis.enabled = false;
		}
		else{
			uis.alpha = 1f;
			bc.enabled = true;
		}
		isAwake = true;
	}

	void Start () {
	}

	void Update () {
		//フラグが立っていないならフェードをしない
		if(startFlg){

			//表示状態
			if(brightness){
				uis.alpha += fadeSpeed;

				//終了
				if(uis.alpha >= fadeMaxAlpha){
					uis.alpha = fadeMaxAlpha;
					startFlg = false;
					
					//コライダーを無くす
					bc.enabled = false;

					//メソッドを呼び出し
					if(method != string.Empty){
						call.SendMessage(method);
					}
				}
				
			}
			//透過状態
			else{
				uis.alpha -= fadeSpeed;
				
				//終了
				if(uis.alpha <= -0.1f){
					uis.alpha = 0.0f;
					startFlg = false;
					
					//コライダーを無くす
					bc.enabled = false;
					
					//メソッドを呼び出し
					if(method != string.Empty){
						call.SendMessage(method);
					}
					
					uis.enabled = false;
				}
			}
		}
	}
	//フェードを開始する
	//flg ... 明るくするのか暗くするのか obj...終了したときに呼び出すゲームオブジェクト、name...終了したときに呼び出すメソッド
	public void StartFade( bool flg, GameObject obj = null, string name = "" )
	{
		StartFade( flg, obj, name, 0.05f );
	}

	//フェードを開始する
	//flg ... 明るくするのか暗くするのか obj...終了したときに呼び出すゲームオブジェクト、name...終了したときに呼び出すメソッド
	public void StartFade( bool flg, GameObject obj, string name, float speed)
	{
		if(!isAwake) Awake();

		brightness 	= flg;				//明るくするのか暗くするか
		startFlg 	= true;				//フェードを開始する
		bc.enabled 	= true;				//コライダーを有効にする
		call 		= obj;				//フェードが終了した時に呼び出すゲームオブジェクト
		method 		= name;				//フェードが終了した時に呼び出すメソッド
		fadeSpeed	= speed;			//フェードのスピード

		uis.enabled = true;
	}

	//アルファ値を変更する
	public void SetAlpha( bool flg )
	{
		if(flg){
			uis.alpha = 0.0f;
			uis.enabled = false;
		}
		else{
			uis.alpha = 1f;
			uis.enabled = true;
			//アルファ値をスクリプトに登録し直す
			uis.Update();
		}
	}

	private UISprite 		 uis;
	private BoxCollider		 bc;
	private bool	         startFlg;
	private bool	         brightness;
	private GameObject       call;
	private float            fadeSpeed;

	public bool 			transmission;	//フェードインさせるのか
	public float			fadeMaxAlpha = 1f;
	private string 			method = string.Empty;
}
