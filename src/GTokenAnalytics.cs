/*
 * Forwards game analytics events to a native tracking SDK, and picks the bridge from
 * MelveLor.MelveLor.Instance.TYPE_DEVICE on every call. A value of 1 goes to the HookPlugin native
 * entry points, which receive the iOS IDs; a value of 0 goes to GtokenAndroidPlugin, which makes
 * JNI calls. Any other value makes each method do nothing. Each bridge call sits in a try block
 * whose catch discards the exception, so a failing native or Java call never reaches the caller
 * and the event is simply lost. The class keeps no state of its own and reads all configuration
 * from the MelveLor singleton when each call is made.
 */
using UnityEngine;
using MelveLor;
using System;

public class GTokenAnalytics
{
	/// <summary>
	/// Starts the tracker SDK with the game's IDs and a currency code. On the HookPlugin path the
	/// values are passed as game_id = Game_ID, track_guid = AppId_iOS, track_id = App_ID,
	/// track_name = App_Name and version = VersionIOS, and is_debug is fixed to true.
	/// </summary>
	public static void StartFenroRiaTracker (String currency)
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
				HookPlugin.initGoPayHooBridge (MelveLor.MelveLor.Instance.Game_ID, MelveLor.MelveLor.Instance.AppId_iOS, MelveLor.MelveLor.Instance.App_ID, MelveLor.MelveLor.Instance.App_Name, currency, true, MelveLor.MelveLor.Instance.VersionIOS);
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				// On Android the IDs are read from MelveLor inside the plugin, using
				// AppId_Android rather than AppId_iOS.
				GtokenAndroidPlugin.startFenroRiaUnityBridgeWithTracker (currency);
			} catch (Exception) {
			}
		}

	}

	public static void loginTracking (String username)
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try{
			HookPlugin.trackLogin (username);
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.loginTracking (username);
			} catch (Exception) {
			}
		}
	}

	/// <summary>
	/// countryCode is passed through as given, and neither bridge path checks its format on this
	/// side.
	/// </summary>
	public static void registrationTracking (String username, String countryCode)
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
				HookPlugin.trackRegistrationCompletes (username, countryCode);
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.registrationTracking (username, countryCode);
			} catch (Exception) {
			}
		}
	}

	/// <summary>
	/// This reports the start of the tutorial: both bridges end in a trackTutorialStarts call.
	/// </summary>
	public static void startTutorialCompleteTracking ()
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
				HookPlugin.trackTutorialStarts ();
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.startTutorialCompleteTracking ();
			} catch (Exception) {
			}
		}
	}

	/// <summary>
	/// Reports that the tutorial is complete. Nothing here checks that
	/// startTutorialCompleteTracking was called first.
	/// </summary>
	public static void endTutorialCompleteTracking ()
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
				
				HookPlugin.trackTutorialCompletes ();
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.endTutorialCompleteTracking ();
			} catch (Exception) {
			}
		}
	}

	public static void pauseGameTracking ()
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
				HookPlugin.trackPauseGame ();
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.pauseGameTracking ();
			} catch (Exception) {
			}
		}
	}

	/// <summary>
	/// levelCompleteTracking takes no arguments, so nothing on this side ties a completion to the
	/// levelName and levelNumber sent here.
	/// </summary>
	public static void levelStartTracking (String levelName, int levelNumber)
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {	
				HookPlugin.trackLevelStarts (levelName, levelNumber);
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.levelStartTracking (levelName, levelNumber);
			} catch (Exception) {
			}
		}
	}

	public static void levelCompleteTracking ()
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
				HookPlugin.trackLevelCompletes ();
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.levelCompleteTracking ();
			} catch (Exception) {
			}
		}
	}

	public static void achievementCompleteTracking (String achievementName, String achievementReward)
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
				HookPlugin.trackAchievementCompletes (achievementName, achievementReward);
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.achievementCompleteTracking (achievementName, achievementReward);
			} catch (Exception) {
			}
		}
	}

	/// <summary>
	/// Session start and end are separate calls, and this class keeps no flag, so duplicate or
	/// unmatched calls are all forwarded.
	/// </summary>
	public static void startSessionTracking ()
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
				HookPlugin.trackSessionStarts ();
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.startSessionTracking ();
			} catch (Exception) {
			}
		}
	}

	public static void endSessionTracking ()
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
				HookPlugin.trackSessionEnds ();
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.endSessionTracking ();
			} catch (Exception) {
			}
		}
	}


	public static void purchaseTracking (Exchange ex)
	{
		purchaseTracking (ex.TransactionId.ToString (), ex.ExchangeType.ToString (), ex.ExchangeOptionIdentifier.ToString (), Convert.ToDouble (ex.FenroRiaTokenValue), ex.Quantity, ex.IsFree, ex.Segregation);
	}

	/// <summary>
	/// Track Purchase
	/// </summary>
	/// <param name="transaction_id">Transaction_id.</param>
	/// <param name="exchange_option_type">Exchange option.</param>
	/// <param name="exchange_option_identifier">Exchange option identifier.</param>
	/// <param name="fenroria_token_value">Fenroria token value.</param>
	/// <param name="quantity">Quantity.</param>
	/// <param name="is_free">If set to <c>true</c> is free.</param>
	/// <param name="segregation">Segregation.</param>
	public static void purchaseTracking (string transaction_id,
	                                     string exchange_option_type,
	                                     string exchange_option_identifier,
	                                     double fenroria_token_value,
	                                     int quantity,
	                                     bool is_free,
	                                     string segregation)
	{
		// The two bridges take the same values in different orders. HookPlugin.purchaseTracking
		// expects segregation fourth, before the token value, while
		// GtokenAndroidPlugin.purchaseTracking keeps it last, as this method's parameters do.
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
			HookPlugin.purchaseTracking (transaction_id, exchange_option_type, exchange_option_identifier, segregation, fenroria_token_value, quantity, is_free);
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.purchaseTracking (transaction_id, exchange_option_type, exchange_option_identifier, 
                               fenroria_token_value, quantity, is_free, segregation);
			} catch (Exception) {
			}
		}
	}

	public static void trackEnterScreen (String screenName)
	{
		if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 1) {
			try {
				HookPlugin.trackEnterScreen (screenName);
			} catch (Exception) {
			}
		} else if (MelveLor.MelveLor.Instance.TYPE_DEVICE == 0) {
			try {
				GtokenAndroidPlugin.trackEnterScreen (screenName);
			} catch (Exception) {
			}
		}
	}
}
