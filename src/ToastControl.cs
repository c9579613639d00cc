/*
 * Initializes the Toast analytics SDK in Start and forwards game events to it through static
 * methods. Start keeps only the newest instance, destroying the game object of any earlier one,
 * then initializes the SDK and records activation when that succeeds. The static flag m_bInit
 * gates every trace call, so events sent before a successful initialization are dropped silently.
 */
using UnityEngine;
using Toast.Analytics;

public class ToastControl : MonoBehaviour
{
	private const string strCompanyId			= "YOUR_COMPANY_ID";
	private const string strAndroidAppKey		= "YOUR_ANDROID_APP_KEY";
	private const string striosAppKey			= "YOUR_IOS_APP_KEY";
	
	public const string strCustomStage			= "Stage";
	public const string strCustomPvP			= "PvP";
	public const string strCustomFever			= "Fever";
	public const string strCustomPlayTime		= "PlayTime";
	public const string strLogin				= "Login";

	/// <summary>
	/// Holds the most recent instance; only Start reads or writes it.
	/// </summary>
	private static ToastControl m_Instance;

	private static bool m_bInit = false;

	// Use this for initialization
	void Start ()
	{
		if( m_Instance != null )
		{
			Destroy(m_Instance.gameObject);
			m_Instance = null;
		}
		m_Instance = this;
		
		// Only Result.SUCCESS sets m_bInit; any other result leaves tracing disabled.
		if(GameAnalytics.initializeSdk(strAndroidAppKey,       // OS에 맞는 App Key 입력
		                               strCompanyId,       // Company ID 입력
		                               "1.0.0",           // App Version 입력
		                               false) == Result.SUCCESS)
		{
			m_bInit = true;
		}
		if(m_bInit)
			GameAnalytics.traceActivation();
	}

	void OnApplicationQuit()
	{
		// Play time is whole seconds since startup, truncated by the int cast, e.g. 125.7 becomes
		// 125; it is sent as the value, with the user's rank as the level.
		TraceEvent( strCustomPlayTime, strCustomPlayTime, strCustomPlayTime, string.Empty, (int)Time.realtimeSinceStartup, Share.get().param.user.rank );
	}

	public static void TraceFriendCount( int friendCount ){
		if( m_bInit )
			GameAnalytics.traceFriendCount(friendCount);
	}

	public static void TraceLevelUp( int level ){
		if( m_bInit )
			GameAnalytics.traceLevelUp(level);
	}

	public static void TraceMoneyAcqisition( string usageCode, string type, double acquistionAmount, int level ){
		if( m_bInit )
			GameAnalytics.traceMoneyAcquisition(usageCode, type, acquistionAmount, level);
	}

	public static void TraceMoneyConsumption( string usageCode, string type, double consumptionAmount, int level ){
		if( m_bInit )
			GameAnalytics.traceMoneyConsumption(usageCode, type, consumptionAmount, level);
	}

	public static void TracePurchase( string itemCode, float payment, float unitCost, string currency, int level ){
		if( m_bInit )
			GameAnalytics.tracePurchase(itemCode, payment, unitCost, currency, level);
	}

	/// <summary>
	/// Optional parameters default to empty strings and zero, so callers can pass just an event
	/// type.
	/// </summary>
	public static void TraceEvent( string eventType, string eventCode = "", string param1 = "", string param2 = "", double value = 0, int level = 0 ){
		if( m_bInit )
			GameAnalytics.traceEvent(eventType, eventCode, param1, param2, value, level);
	}
}
