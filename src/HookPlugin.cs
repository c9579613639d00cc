/*
 * Declares native entry points bound through DllImport("__Internal"), which resolves functions
 * linked into the app binary itself. GTokenAnalytics calls these only when TYPE_DEVICE is 1 and
 * wraps each call in a catch. String arguments are converted by the default marshaler.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class HookPlugin
{
	/// <summary>
	/// Each name must match an exported native symbol. A missing one throws
	/// EntryPointNotFoundException on first use, and GTokenAnalytics discards that exception.
	/// </summary>
	[DllImport ("__Internal")]
	public extern static void initGoPayHooBridge (String game_id, String track_guid, String track_id, String track_name, String currency, bool is_debug, String version);

	[DllImport ("__Internal")]
	public extern static void trackLogin (String username);

	[DllImport ("__Internal")]
	public extern static void trackRegistrationCompletes (String username, String country_code);

	[DllImport ("__Internal")]
	public extern static void trackSessionStarts ();

	[DllImport ("__Internal")]
	public extern static void trackTutorialStarts ();

	[DllImport ("__Internal")]
	public extern static void trackTutorialCompletes ();

	[DllImport ("__Internal")]
	public extern static void trackEnterScreen (String screen_name);

	[DllImport ("__Internal")]
	public extern static void trackPauseGame ();

	[DllImport ("__Internal")]
	public extern static void trackLevelStarts (String level_name, int level_number);

	[DllImport ("__Internal")]
	public extern static void trackLevelCompletes ();

	[DllImport ("__Internal")]
	public extern static void trackAchievementCompletes (String achievement_name, String achievement_reward);

	[DllImport ("__Internal")]
	public extern static void trackSessionEnds ();

	/// <summary>
	/// Segregation comes fourth here, before the double, int and bool values, which differs from
	/// the Android bridge. The native function must declare this same order.
	/// </summary>
	[DllImport ("__Internal")]
	public extern static void purchaseTracking (string transaction_id,
	                                            string exchange_option_type,
	                                            string exchange_option_identifier,
	                                            string segregation,
	                                            double fenroria_token_value,
	                                            int quantity,
	                                            bool is_free);
}
