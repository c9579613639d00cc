/*
 * Runs the Noah SDK connection and relays banner and offer requests for the rest of the game.
 * Update steps a state machine: INIT resets counters and the pending request, CONNECT calls
 * Connect and moves to CONNECTING, and CONNECTING falls back to CONNECT after a timeout. After
 * three attempts the machine ends in FAILURE. The SDK reports results through the On* callbacks,
 * which decode a JSON string into a Hashtable. OnConnect moves to SUCCESS or back to CONNECT.
 * RequestNoah records a pending request in nowReq and reqFlag, and OnBannerView and OnOffer clear
 * it when the matching result arrives.
 */
#pragma warning disable 649

using UnityEngine;
using System.Collections;
using NoahUnity;

//-------------------------------
/// <summary>
/// Noah handler.
/// </summary>
//-------------------------------
public class NoahHandler : MonoBehaviour, NoahHandlerInterface
{
	/// <summary>
	/// Passed with secret_key and action_id to Noah.Connect on every connect attempt. Because these
	/// are static, each attempt uses whatever values they hold when the CONNECT step runs.
	/// </summary>
	public static string consumer_key = "YOUR_CONSUMER_KEY";
	// Consumer secret key
	public static string secret_key = "YOUR_SECRET_KEY";
	// Media(Action) id
	public static string action_id = "YOUR_ACTION_ID";
	/// <summary>
	/// Read once in Start and passed to SetDebugMode, so changing it afterwards does not reach the
	/// SDK.
	/// </summary>
	public static bool noahDebug = true;

	//--------------
	// definition
	//--------------

	// Reconnect Limit
	private const int RECONNECT_MAX = 3;
	// Time-out for Offerwall open
	private const float CONNECT_TIMEOUT = 60f;
	// state
	public enum STATE
	{
		/// <summary>
		/// Resets the attempt count and any pending request, then hands over to CONNECT within the
		/// same Update.
		/// </summary>
		INIT,
		CONNECT,
		CONNECTING,
		/// <summary>
		/// SUCCESS and FAILURE are end states: Update does nothing in them until
		/// OnApplicationPause(false) sets INIT again.
		/// </summary>
		SUCCESS,
		FAILURE
	}
	public STATE nowState = STATE.INIT;
	
	// Timer(to Reconnect)
	private int connectCount = 0;
	/// <summary>
	/// Time.time of the latest CONNECT pass; CONNECTING measures its 60-second timeout from here.
	/// </summary>
	private float startTime = 0;
	
	// request type
	public enum REQ
	{
		NONE,
		BANNER_OPEN,
		BANNER_CLOSE,
		OFFER
	}
	/// <summary>
	/// The request RequestNoah last issued. Together with reqFlag it tells OnBannerView and OnOffer
	/// whether an incoming result answers a pending request.
	/// </summary>
	public REQ nowReq = REQ.NONE;
	/// <summary>
	/// True from RequestNoah until the matching result clears it. INIT also clears it, so a resume
	/// drops any request still waiting.
	/// </summary>
	public bool reqFlag = false;
	
	// watching instance
	private GameObject delegateObject = null;
	/// <summary>
	/// Method name for the SendMessage made when a banner request completes. A null or empty name
	/// means no message is sent.
	/// </summary>
	private string functionName = null;

	//--------------------
	// Unityの処理たち
	//--------------------
	
	// Use this for initialization
	/// <summary>
	/// Awake this instance.
	/// </summary>
	//-------------------------------
	public void Awake() {
		// Keeps the handler, and with it the connection state and pending request, alive across
		// scene changes.
		DontDestroyOnLoad(transform.gameObject);
	}

	//-------------------------------
	/// <summary>
	/// Start this instance.
	/// </summary>
	//-------------------------------
	public void Start () {
		//--------------------------
		// Noah SDKの設定
		//--------------------------
		Noah.Instance.SetDebugMode(noahDebug);

        // Makes the first Update begin a fresh connect cycle.
        nowState = STATE.INIT;
	}
	
	// Update is called once per frame
	//-------------------------------
	/// <summary>
	/// Update this instance.
	/// </summary>
	//-------------------------------
	void Update () {
		if ((nowState != STATE.FAILURE) && (nowState != STATE.SUCCESS))
		{
			switch (nowState)
			{
				case STATE.INIT:
			        connectCount = 0;
					nowState = STATE.CONNECT;
					nowReq = REQ.NONE;
					reqFlag = false;
					break;
				case STATE.CONNECT:
					//--------------------------
					// Noah SDKの設定
					//--------------------------
					connectCount += 1;
					startTime = Time.time;
					// connectCount is reset only in INIT, so retries caused by the timeout and by
					// OnConnect's RETRY_LATER or NG all count. Passes 1 to 3 call Connect, and the
					// fourth pass sets FAILURE.
					if (connectCount <= RECONNECT_MAX) {
						Noah.Instance.Connect(consumer_key, secret_key, action_id);
						nowState = STATE.CONNECTING;
					}
					else{
						nowState = STATE.FAILURE;
					}
					break;
				case STATE.CONNECTING:
					// Elapsed time must be strictly over 60 seconds with no state change from
					// OnConnect. For example, a Connect at Time.time 10 times out on the first
					// frame after 70, and the machine then tries again.
					if(CONNECT_TIMEOUT < (Time.time-startTime))
					{
						nowState = STATE.CONNECT;
					}
					break;
				case STATE.SUCCESS:
					break;
				case STATE.FAILURE:
					break;
			}
		}
	}

	//-------------------------------
	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	//-------------------------------
	public void OnApplicationPause(bool flag)
	{
		//---------------------------------------------------
		// stop Noah(with suspend)
		//---------------------------------------------------
		if (flag) {
		
			// While the app is in the background, the banner is closed before the SDK is
			// suspended.
			Noah.Instance.CloseBanner();
			Noah.Instance.Suspend();
		}
		else{

			//---------------------------------------
			// Noah Resumeは何度でも実行してOKです。
			//---------------------------------------
			Noah.Instance.Resume();
			// Following Resume with INIT makes the next Update reconnect with a fresh attempt
			// count, even after SUCCESS or FAILURE.
			nowState = STATE.INIT;
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	//-------------------------------
	public void OnDestroy()
	{
		//----------------
		// Noah 終了処理
		//----------------
		Noah.Instance.Suspend();
		// Suspend and then Close end the SDK session. Because DontDestroyOnLoad keeps this object,
		// scene changes alone do not reach this point.
		Noah.Instance.Close();
	}
	
	//--------------------------------------
	// NoahHandlerInterface継承メソッド
	//--------------------------------------
	//	IOSとの合わせるため
 	public void On15minutes(){}
 
	//-------------------------------
	/// <summary>
	/// Raises the commit event.
	/// </summary>
	//-------------------------------
	public void OnCommit( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		// Each result arrives as a JSON string; an argument that does not decode to an object is
		// ignored.
		if(result == null){
			return;
		}
		// A missing key makes the Hashtable return null, and ToString then throws. So result and
		// action_id must both be present, and result must parse as an integer for int.Parse.
		string resultParameter = result["result"].ToString();
		string actionId = result["action_id"].ToString();
		switch( Noah.ConvertResultState(int.Parse(resultParameter)) )
		{
		case Noah.ResultState.RETRY_LATER:
			break;
		case Noah.ResultState.NG:
			break;
		case Noah.ResultState.OK:
			break;
		case Noah.ResultState.CANCEL:
			break;
		default:
			break;
		}
	}

	//-------------------------------
	/// <summary>
	/// Raises the connect event.
	/// </summary>
	//-------------------------------
	public void OnConnect( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		// ConvertResultState maps the parsed integer code to a ResultState, which picks the
		// branch.
		switch( Noah.ConvertResultState(int.Parse(resultParameter)) )
		{
		case Noah.ResultState.RETRY_LATER:
			// Both RETRY_LATER and NG return to CONNECT, so the next Update calls Connect again
			// and uses up one of the three attempts.
			nowState = STATE.CONNECT;	// 接続リトライ
			break;
		case Noah.ResultState.NG:
			nowState = STATE.CONNECT;	// 接続リトライ
			break;
		case Noah.ResultState.OK:
			// SUCCESS stops the state machine. CANCEL and unknown results leave the state at
			// CONNECTING, so its 60-second timeout still triggers a retry for them.
			nowState = STATE.SUCCESS;	// 連続成功
			// The reward view opens only when the SDK reports at least one reward, placed at 0,0.
			if( Noah.Instance.GetRewardNum() > 0 )
			{
				Vector2 size = Noah.Instance.GetRewardSize();
				Noah.Instance.ShowRewardView( 0f, 0f );	// リワード画面
			}
			break;
		case Noah.ResultState.CANCEL:
			break;
		default:
			break;
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the delete event.
	/// </summary>
	//-------------------------------
	public void OnDelete( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		switch( Noah.ConvertResultState(int.Parse(resultParameter)) )
		{
		case Noah.ResultState.RETRY_LATER:
			break;
		case Noah.ResultState.NG:
			break;
		case Noah.ResultState.OK:	// user_id, appに紐づい全ての広告主様のデータ削除させる場合使用
			break;
		default:
			break;
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the get point event.
	/// </summary>
	//-------------------------------
	public void OnGetPoint( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		// The point key is required as well; if it is missing, ToString throws before the switch
		// runs.
		string pointParameter  = result["point"].ToString();
		switch( Noah.ConvertResultState(int.Parse(resultParameter)) )
		{
		case Noah.ResultState.RETRY_LATER:
			break;
		case Noah.ResultState.NG:
			break;
		case Noah.ResultState.OK:
			break;
		default:
			break;
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the guid event.
	/// </summary>
	//-------------------------------
	public void OnGUID( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		switch( Noah.ConvertResultState(int.Parse(resultParameter)) )
		{
		case Noah.ResultState.RETRY_LATER:
			break;
		case Noah.ResultState.NG:
			break;
		case Noah.ResultState.OK:
			break;
		default:
			break;
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the purchased event.
	/// </summary>
	//-------------------------------
	public void OnPurchased( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		// goods_count must be present too, for the same reason as result.
		string goodsCount  = result["goods_count"].ToString();
		switch( Noah.ConvertResultState(int.Parse(resultParameter)) )
		{
		case Noah.ResultState.RETRY_LATER:
			break;
		case Noah.ResultState.NG:
			break;
		case Noah.ResultState.OK:
			break;
		default:
			break;
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the used point event.
	/// </summary>
	//-------------------------------
	public void OnUsedPoint( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		string pointParameter  = result["point"].ToString();
		switch( Noah.ConvertResultState(int.Parse(resultParameter)) )
		{
		case Noah.ResultState.RETRY_LATER:
			break;
		case Noah.ResultState.NG:
			break;
		case Noah.ResultState.OK:
			break;
		case Noah.ResultState.NO_POINT:
			break;
		case Noah.ResultState.LESS_POINT:
			break;
		default:
			break;
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the banner view event.
	/// </summary>
	//-------------------------------
	public void OnBannerView( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		// The result is parsed before the reqFlag check, so a malformed argument throws even when
		// no request is pending.
		Noah.ResultState state = Noah.ConvertResultState(int.Parse(resultParameter));
		// Banner results count only while a request is pending. OK completes a BANNER_OPEN and
		// DONE completes a BANNER_CLOSE. Any other pairing, such as DONE while BANNER_OPEN is
		// pending, leaves the request waiting.
		if(reqFlag){
			bool isScut = false;
			switch( state )
			{
			case Noah.ResultState.OK:
				if(nowReq == REQ.BANNER_OPEN){
					isScut = true;
				}
				break;
			case Noah.ResultState.DONE:
				if(nowReq == REQ.BANNER_CLOSE){
					isScut = true;
				}
				break;
			}
			if(isScut){
				if( (null != functionName) && (functionName != string.Empty) )
				{
					// Passes the ResultState as the message value to the object given to
					// RequestNoah.
					delegateObject.SendMessage( functionName, state );
				}
				// Clearing both fields means a repeated banner result no longer reaches the
				// callback.
				reqFlag = false;
				nowReq = REQ.NONE;
			}
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the review event.
	/// </summary>
	//-------------------------------
	public void OnReview( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		switch( Noah.ConvertResultState(int.Parse(resultParameter)) )
		{
		case Noah.ResultState.RETRY_LATER:
			break;
		case Noah.ResultState.NG:
			break;
		case Noah.ResultState.OK:
			break;
		case Noah.ResultState.SHOW:
			break;
		case Noah.ResultState.DONE:
			break;
		default:
			break;
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the reward view event.
	/// </summary>
	//-------------------------------
	public void OnRewardView( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		Noah.ResultState state = Noah.ConvertResultState(int.Parse(resultParameter));
		switch( state )
		{
		case Noah.ResultState.RETRY_LATER:
			break;
		case Noah.ResultState.NG:
			break;
		case Noah.ResultState.OK:
			break;
		default:
			break;
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the offer event.
	/// </summary>
	//-------------------------------
	public void OnOffer( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		switch( Noah.ConvertResultState(int.Parse(resultParameter)) )
		{
		case Noah.ResultState.OK:
			break;
		case Noah.ResultState.DONE:
			break;
		}
		// Any decoded offer result, whatever its state, completes a pending OFFER request.
		if(reqFlag){
			if(nowReq == REQ.OFFER){
				reqFlag = false;
				nowReq = REQ.NONE;
			}
		}
	}
	
	//-------------------------------
	/// <summary>
	/// Raises the shop event.
	/// </summary>
	//-------------------------------
	public void OnShop( string arg )
	{
		//-------------------------------
		// Noah SDK Api の返却を受けて処理
		//-------------------------------
		Hashtable result = NewJSON.JsonDecode( arg ) as Hashtable;
		if(result == null){
			return;
		}
		string resultParameter = result["result"].ToString();
		switch( Noah.ConvertResultState(int.Parse(resultParameter)) )
		{
		case Noah.ResultState.OK:
			break;
		case Noah.ResultState.DONE:
			break;
		}
	}

	//--------------------------------------
	// 以下、ノア・ウォール専用処理(NotUsing)
	//--------------------------------------
	// ノア・ウォール終了時
	public void NoahBannerWallViewControllerDidFnish(string arg){}
	
	//-------------------------------
	/// <summary>
	/// Requests the noah.
	/// </summary>
	//-------------------------------
	public void RequestNoah(REQ req, GameObject delegeObj = null, string funcName = "" )
	{
		// Issues the SDK call first and then records the request. A new call replaces any request
		// still pending, so only the latest is answered. REQ.NONE makes no call but still sets
		// reqFlag, and neither callback clears a NONE request.
		switch(req)
		{
			case REQ.BANNER_OPEN:
				Noah.Instance.SetBannerEffect(Noah.BannerEffect.ANIMATION);
				Vector2 bannerSize = Noah.Instance.GetBannerSize(Noah.BannerSize.SIZE_320x50);
				// Puts the 320x50 banner at x 0 and at a y equal to screen height minus the
				// reported banner height; for example, 960 minus 50 gives 910.
				Noah.Instance.ShowBannerView( Noah.BannerSize.SIZE_320x50, 0, Screen.height - bannerSize.y );
				break;
			case REQ.BANNER_CLOSE:
				Noah.Instance.CloseBanner();
				break;
			case REQ.OFFER:
				// The offer is keyed by the saved user ID from Share, converted to a string, in
				// portrait orientation.
				Noah.Instance.Offer( Share.get().save.userID.ToString(), Noah.Orientation.PORTRAIT );
				break;
		}
		nowReq = req;
		reqFlag = true;
		// delegeObj and funcName default to null and empty, which OnBannerView treats as no
		// callback. They are stored for every request type, but only banner results use them.
		delegateObject = delegeObj;
		functionName = funcName;
	}
}
