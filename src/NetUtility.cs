/*
 * Builds every request to the game server and reads values out of its JSON answers. Each public
 * send method passes its route and per-call name/value pairs to send, which adds the common login
 * and version fields and hands the form to Share's network component. The reply is delivered later
 * by sending the callback name to the given object, which then reads the fields with the get
 * helpers here. These helpers accept numbers given as JSON numbers or as strings, and return 0, an
 * empty string or an empty list when a field is missing.
 */
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;

// 通信API. Request scheme (the game server implements it):
//   POST (WWWForm) to Common.URL_unicorn + "/" + ROUTE, ROUTE = method name without "send"/"Send"
//   (sendApVer -> /ApVer, sendShopBuy_android -> /ShopBuy_android, SendCouponNumber -> /CouponNumber).
//   Fields on every request: user_id (save.userID, -1 = none), password (save.password as UTF-8,
//   passwordLength bytes), ver_monster, ver_race, ver_kernel (save.versionCheck[0..2]),
//   lang (Share.LanguageCode name: ENG, KOR, JPN, ...), code_ver (Share.CURRENT_VERSION).
//   Per-call fields: see each send* below (ids/monsters/materials are csv, team/items are json;
//   enchant_01..03 are upgrade stones used).
// Answer: a JSON object; "status" 0 = OK (2 maintenance, 3 error, 12/33 table update, 13 not enough,
//   17 team cost, 22 session/re-login, 25 session error, 30 PvP closed, 99 force update,
//   40 no such user id, 41 target's friend list full, 42 own request limit).
//   Numbers may be JSON numbers or strings. Text fields read with getFieldStrDec are
//   percent-encoded (Uri.EscapeDataString) by the server.
public class NetUtility
{
	/// <summary>
	/// getStatus results can be compared with this, or with the Status and StatusCode enums, which
	/// give names to the same status numbers.
	/// </summary>
	public const int STATUS_OK = 0;

	public enum Status
	{
		ok = 0,
		id_ng = 40,
		param_err = 3,
		auth_fail = 22,
		maintenance = 2,
		force_update = 99,
		other = 25,
		friend_accept_over = 41,
		friend_request_over = 42,
	}

	public enum StatusCode
	{
		OK = 0,
		TeamCostError = 17,
		AccountInputError = 3,
		SessionIdError = 22,
		Limit = 25,
		Maintenance = 2,
		VersionError = 99,
	}

	/// <summary>共通フィールド + 名前, 値 の組を送る.</summary>
	static void send(string route, GameObject go, string callback, params object[] fields)
	{
		Share share = Share.get();
		Save save = share.save;
		WWWForm form = new WWWForm();
		form.AddField("user_id", save.userID);
		form.AddField("password", Encoding.UTF8.GetString(save.password, 0, save.passwordLength));
		form.AddField("ver_monster", save.versionCheck[0]);
		form.AddField("ver_race", save.versionCheck[1]);
		form.AddField("ver_kernel", save.versionCheck[2]);
		form.AddField("lang", share.CurrentLanguage.ToString());
		form.AddField("code_ver", Share.CURRENT_VERSION);
		// Fields come as name, value pairs; with ("team", team, "team_no", 2) two fields are
		// added, and an unpaired trailing name is skipped because i + 1 must stay in range.
		for (int i = 0; i + 1 < fields.Length; i += 2)
		{
			// Values are written with the invariant culture, so a fractional number is sent as
			// "1.5" whatever the device locale.
			form.AddField((string)fields[i], System.Convert.ToString(fields[i + 1], CultureInfo.InvariantCulture));
		}
		// The route is appended to the base URL, e.g. "RaceStart" is posted to Common.URL_unicorn
		// + "/RaceStart".
		share.network.send(Common.URL_unicorn + "/" + route, form, go, callback);
	}

	#region 送信
	public static void sendApVer(GameObject go, string cb)				{ send("ApVer", go, cb); }
	public static void sendUserLogin(GameObject go, string cb)			{ send("UserLogin", go, cb); }
	public static void sendUserHome(GameObject go, string cb)			{ send("UserHome", go, cb); }
	public static void sendUserFriend(GameObject go, string cb)			{ send("UserFriend", go, cb); }
	public static void sendUserPictorial(GameObject go, string cb)		{ send("UserPictorial", go, cb); }
	public static void sendUserBanner(GameObject go, string cb)			{ send("UserBanner", go, cb); }
	public static void sendUserTeam(GameObject go, string cb, string team, int teamNo)		{ send("UserTeam", go, cb, "team", team, "team_no", teamNo); }
	public static void sendUserPvpTeam(GameObject go, string cb, string team, int teamNo)	{ send("UserPvpTeam", go, cb, "team", team, "team_no", teamNo); }
	/// <summary>missionId null = 達成済みを一括.</summary>
	public static void sendUserMission(string missionId, GameObject go, string cb)
	{
		// Leaving out mission_id is what asks the server to collect every achieved mission at
		// once.
		if (missionId == null)	send("UserMission", go, cb);
		else					send("UserMission", go, cb, "mission_id", missionId);
	}
	public static void sendTutorial(GameObject go, string cb, int step)				{ send("Tutorial", go, cb, "step", step); }
	public static void sendInfoConfirmation(GameObject go, string cb, int infoId)	{ send("InfoConfirmation", go, cb, "info_id", infoId); }
	public static void sendGetGift(GameObject go, string cb, int infoId)			{ send("GetGift", go, cb, "info_id", infoId); }
	public static void sendGetGifts(GameObject go, string cb, string infoIds)		{ send("GetGifts", go, cb, "ids", infoIds); }
	public static void sendFriendSearch(GameObject go, string cb, int userId)		{ send("FriendSearch", go, cb, "target_user_id", userId); }
	public static void sendFriendRequest(GameObject go, string cb, int userId)		{ send("FriendRequest", go, cb, "target_user_id", userId); }
	public static void sendFriendDelete(GameObject go, string cb, int userId)		{ send("FriendDelete", go, cb, "target_user_id", userId); }
	public static void sendFriendCommit(GameObject go, string cb, int userId, int mode)	{ send("FriendCommit", go, cb, "target_user_id", userId, "mode", mode); }
	public static void sendRaceSupportList(GameObject go, string cb)	{ send("RaceSupportList", go, cb); }
	public static void sendRaceStart(GameObject go, string cb, int raceId, int mode, int supporterId, int areaId, int areaGroupId)
	{
		send("RaceStart", go, cb, "race_id", raceId, "mode", mode, "supporter_id", supporterId, "area_id", areaId, "area_group_id", areaGroupId);
	}
	public static void sendRaceResult(GameObject go, string cb, int result, string monsters, int clearSec, string items)
	{
		send("RaceResult", go, cb, "result", result, "monsters", monsters, "clear_sec", clearSec, "items", items);
	}
	public static void sendRaceContinue(GameObject go, string cb)		{ send("RaceContinue", go, cb); }
	public static void sendRacePvpStart(GameObject go, string cb, int category)	{ send("RacePvpStart", go, cb, "category", category); }
	public static void sendPvpRaceStart(GameObject go, string cb)		{ send("PvpRaceStart", go, cb); }
	public static void sendGetPvpState(GameObject go, string cb)		{ send("GetPvpState", go, cb); }
	public static void sendShopPvpTicket(GameObject go, string cb, int shopId)	{ send("ShopPvpTicket", go, cb, "shop_id", shopId); }
	public static void sendGetPvpRank(GameObject go, string cb, int count, int offset)	{ send("GetPvpRank", go, cb, "count", count, "offset", offset); }
	public static void sendGetPvpRankReward(GameObject go, string cb)	{ send("GetPvpRankReward", go, cb); }
	public static void sendGetPvpPointReward(GameObject go, string cb)	{ send("GetPvpPointReward", go, cb); }
	public static void sendPvpRewardClearRanking(GameObject go, string cb, int rewardId)	{ send("PvpRewardClearRanking", go, cb, "reward_id", rewardId); }
	public static void sendPvpRewardClearPoint(GameObject go, string cb, int rewardId)	{ send("PvpRewardClearPoint", go, cb, "reward_id", rewardId); }
	public static void sendGetFeverStage(GameObject go, string cb)		{ send("GetFeverStage", go, cb); }
	public static void sendFeverStart(GameObject go, string cb, int useKey)	{ send("FeverStart", go, cb, "use_key", useKey); }
	public static void sendGachaEvent(GameObject go, string cb)			{ send("GachaEvent", go, cb); }
	public static void sendShopGacha(GameObject go, string cb, int type, int count)	{ send("ShopGacha", go, cb, "type", type, "count", count); }
	public static void sendShopCure(GameObject go, string cb)			{ send("ShopCure", go, cb); }
	public static void sendShopBuy_android(GameObject go, string cb, string json, string signature)	{ send("ShopBuy_android", go, cb, "json", json, "signature", signature); }
	public static void sendMonsterSell(GameObject go, string cb, string serialIds)	{ send("MonsterSell", go, cb, "ids", serialIds); }
	public static void sendMonsterGrow(GameObject go, string cb, long serialId, string materials)	{ send("MonsterGrow", go, cb, "serial_id", serialId, "materials", materials); }
	public static void sendMonsterUpgrade(GameObject go, string cb, long serialId, string materials, int stone1, int stone2, int stone3)
	{
		send("MonsterUpgrade", go, cb, "serial_id", serialId, "materials", materials, "enchant_01", stone1, "enchant_02", stone2, "enchant_03", stone3);
	}
	public static void sendMonsterEvolve(GameObject go, string cb, long serialId)		{ send("MonsterEvolve", go, cb, "serial_id", serialId); }
	public static void sendMonsterNewEvolve(GameObject go, string cb, long serialId)	{ send("MonsterNewEvolve", go, cb, "serial_id", serialId); }
	public static void SendCouponNumber(GameObject go, string cb, string coupon)		{ send("CouponNumber", go, cb, "coupon", coupon); }
	#endregion

	#region 受信
	/// <summary>フィールドの値の文字列. 文字列はそのまま, 数値はその表記. ない時は null.</summary>
	static string raw(JSONObject jo)
	{
		if (jo == null || jo.type == JSONObject.Type.NULL)
		{
			return null;
		}
		// A string field gives its text without quotes; any other type gives its JSON text, e.g.
		// 12 gives "12".
		return jo.type == JSONObject.Type.STRING ? jo.str : jo.ToString();
	}

	static string raw(JSONObject jo, string name)
	{
		return jo == null ? null : raw(jo.GetField(name));
	}

	static double number(string s)
	{
		double d;
		// Anything that is not a float in invariant format, including null, counts as 0.
		if (s != null && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
		{
			return d;
		}
		return 0;
	}

	/// <summary>"status". ない時は -1.</summary>
	public static int getStatus(JSONObject jo)
	{
		bool found = false;
		// A missing field or JSON null gives -1, which no listed status uses.
		int status = getFieldInt(jo, "status", ref found);
		return found ? status : -1;
	}

	public static int getFieldInt(JSONObject jo, string name)
	{
		bool found = false;
		return getFieldInt(jo, name, ref found);
	}

	public static int getFieldInt(JSONObject jo, string name, ref bool found)
	{
		string s = raw(jo, name);
		// found reports only that the field is present and not null; a present value that does not
		// parse still returns 0.
		found = s != null;
		int i;
		if (s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
		{
			return i;
		}
		// A value that is not a whole number is read as a double and truncated toward zero, e.g.
		// "3.7" gives 3 and "-2.5" gives -2.
		return (int)number(s);
	}

	public static long GetFieldLong(JSONObject jo, string name)
	{
		string s = raw(jo, name);
		long l;
		// Same order as getFieldInt: an exact 64-bit parse first, then the double fallback, which
		// truncates.
		if (s != null && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
		{
			return l;
		}
		return (long)number(s);
	}

	public static float getFieldFloat(JSONObject jo, string name)
	{
		return (float)number(raw(jo, name));
	}

	public static string getFieldStr(JSONObject jo, string name)
	{
		// Unlike raw, a missing field or JSON null gives an empty string here.
		return raw(jo, name) ?? string.Empty;
	}

	/// <summary>サーバーの文字列 (パーセントエンコード) を戻す.</summary>
	public static string getFieldStrDec(JSONObject jo, string name)
	{
		string s = raw(jo, name);
		// Percent escapes are decoded, e.g. "%E3%81%82" becomes the character it encodes.
		return s == null ? string.Empty : WWW.UnEscapeURL(s);
	}

	/// <summary>文字列の配列を戻して, 文字列の JSONObject (.str) の ArrayList にする.</summary>
	public static ArrayList getFieldArrayDec(JSONObject jo, string name)
	{
		ArrayList ret = new ArrayList();
		JSONObject array = jo == null ? null : jo.GetField(name);
		// A missing field, or one without a list, gives an empty list rather than null.
		if (array == null || array.list == null)
		{
			return ret;
		}
		foreach (JSONObject item in array.list)
		{
			string s = raw(item);
			s = s == null ? string.Empty : WWW.UnEscapeURL(s);
			// Serialize turns the decoded text into a quoted, escaped JSON string, so the new
			// JSONObject holds the text unchanged in .str.
			ret.Add(new JSONObject(System.Text.Json.JsonSerializer.Serialize(s)));
		}
		return ret;
	}
	#endregion
}
