/*
 * Shows the PvP outcome from Param.mainGame, posts it with sendRaceResult and fills in the gains
 * from the reply. connectResult, responseRaceResult, retry, dialogButton and responseUserLogin
 * form a loop driven by _msg: a failed request offers a plain resend, an unhandled server status
 * offers a login first and then a resend, and a session error ends in a dialog that quits the app.
 * Taps stay blocked from the send until a successful reply shows the next button.
 */
using UnityEngine;

/// <summary>
/// PvP race result (MenuRace page 7, RESULT_pvp). Shows the outcome, sends it with sendRaceResult
/// as MenuRace_result does, shows what was gained, then the next button returns to the PvP ranking
/// page.
/// </summary>
public class MenuRace_result_pvp : BasePage
{
	/// <summary>
	/// Picks what the single dialog's button does next; for None and NetConnect, dialogButton does
	/// nothing.
	/// </summary>
	private class Msg
	{
		public const int None          = 0;
		public const int NetConnect    = 100;
		public const int NetRetry      = 102;
		public const int NetRetryLogin = 103;
	}

	private Dialog _dialog;
	private int _msg;
	private GameObject _nextBtn;

	void Awake()
	{
		_nextBtn = transform.Find("btn_next").gameObject;
		RaldanoNGUIUtility.setButtonMessage(_nextBtn, gameObject, "nextButton");
	}

	public override void init()
	{
		MenuRace race = Utility.race();
		race.setBackButton(false, null, string.Empty);
		race.setSortButton(false, null, string.Empty);
		race.setPageTitleName(true, MenuRace.Page.result_pvp);
		_dialog = Utility.dialog();

		Param.MainGame game = Share.get().param.mainGame;
		bool win = game.result == (int)Config.RACE_RESULT.WIN;
		transform.Find("result_win").gameObject.SetActive(win);
		transform.Find("result_lose").gameObject.SetActive(!win);
		transform.Find("label_enemy_name").GetComponent<UILabel>().text = game.pvpEnemy.name;
		transform.Find("num_time").GetComponent<NumberFont>().SetTimeValue(game.clearTime, NumberFont.TIME.MS);
		// Gains start at zero and the next button stays hidden until the server answers.
		setGain(0, 0, 0);
		_nextBtn.SetActive(false);
		connectResult();
	}

	private void setGain(int gold, int exp, int pvpPoint)
	{
		transform.Find("num_gold").GetComponent<NumberFont>().SetValue(gold);
		transform.Find("num_exp").GetComponent<NumberFont>().SetValue(exp);
		transform.Find("num_pvp_point").GetComponent<NumberFont>().SetValue(pvpPoint);
	}

	/// <summary>
	/// Blocks or restores taps on this page, the race menu buttons and the footer together, so
	/// nothing can leave the page while the result is being sent.
	/// </summary>
	private void setBoxCollider(bool flag)
	{
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, flag);
		Utility.race().setButtonCollider(flag);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), flag);
	}

	// PvPは カプセルなし、取得アイテムはレースと同じ形式.
	private void connectResult()
	{
		Param.MainGame game = Share.get().param.mainGame;
		_msg = Msg.NetConnect;
		_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
		// getItem is JSON built by hand from the race counters, e.g. {"coin":3,"chucker":1,...};
		// CeilToInt rounds the clear time up, so 41.2 is sent as 42.
		string getItem = "{\"coin\":" + game.coin + ",\"chucker\":" + game.chucker + ",\"cube\":" + game.cube
			+ ",\"monsterskill\":" + game.monsterSkill + ",\"operatorskill\":" + game.operatorSkill + ",\"change\":" + game.change + "}";
		NetUtility.sendRaceResult(gameObject, "responseRaceResult", game.result, string.Empty, Mathf.CeilToInt(game.clearTime), getItem);
		setBoxCollider(false);
	}

	private void responseRaceResult()
	{
		RaldanoNetwork network = Share.get().network;
		// Any request state other than 1 offers a plain resend with no login.
		if (network.getStatus() != 1) {
			retry(Msg.NetRetry);
			return;
		}
		JSONObject json = new JSONObject(network.textUTF8());
		int status = NetUtility.getStatus(json);
		switch (status) {
		case Config.NET_STATUS_OK:
			Param.SvUser user = Share.get().param.user;
			user.rank        = NetUtility.getFieldInt(json, "level");
			user.racePoint   = NetUtility.getFieldInt(json, "rp");
			user.update_d    = NetUtility.GetFieldLong(json, "update_d");
			user.gold        = NetUtility.getFieldInt(json, "gold");
			user.exp         = NetUtility.getFieldInt(json, "exp");
			user.friendPoint = NetUtility.getFieldInt(json, "point");
			user.deckCost    = NetUtility.getFieldInt(json, "cost");
			user.friendMax   = NetUtility.getFieldInt(json, "max_friend");
			user.pvpTicket   = NetUtility.getFieldInt(json, "pvp_ticket");
			user.pvpPoint    = NetUtility.getFieldInt(json, "pvp_point");
			// 行動力上限と経験値バー（MenuRace_resultと同じ計算）
			user.racePointMax = Utility.getUserTableRacePointMax(user.rank);
			// The exp bar counts from the previous rank's threshold: at rank 5, with thresholds
			// 1000 and 1600 and exp 1300, nextNeedExp is 600 and nowExp is 300; rank 1 counts from
			// 0.
			int pre = user.rank != 1 ? Utility.getUserTableNextExp(user.rank - 1) : 0;
			user.racePointNow = user.racePoint;
			user.nextNeedExp  = Utility.getUserTableNextExp(user.rank) - pre;
			user.nowExp       = user.exp - pre;
			Utility.tab().headerParam();

			setGain(NetUtility.getFieldInt(json, "get_gold"), NetUtility.getFieldInt(json, "get_exp"), NetUtility.getFieldInt(json, "get_pvp_point"));
			Share.get().param.resultPage = false;
			_msg = Msg.None;
			_dialog.close(string.Empty);
			_nextBtn.SetActive(true);
			setBoxCollider(true);
			break;

		// A session error cannot be retried here; its only button quits the app.
		case Config.NET_STATUS_SESSION_ERROR:
			_dialog.close(string.Empty);
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("SESSION_ERROR"), gameObject, "AppQuitButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			break;

		default:
			// Any other status, maintenance included, goes through a new login before the result
			// is resent.
			retry(Msg.NetRetryLogin);
			break;
		}
	}

	private void responseUserLogin()
	{
		RaldanoNetwork network = Share.get().network;
		if (network.getStatus() == 1 && NetUtility.getStatus(new JSONObject(network.textUTF8())) == Config.NET_STATUS_OK) {
			connectResult();
		} else {
			retry(Msg.NetRetryLogin);
		}
	}

	/// <summary>
	/// Replaces the current dialog with the retry prompt; its OK button acts on the _msg set here.
	/// </summary>
	private void retry(int msg)
	{
		_dialog.close(string.Empty);
		_msg = msg;
		_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
	}

	private void dialogButton(GameObject obj)
	{
		switch (_msg) {
		case Msg.NetRetry:
			connectResult();
			break;
		case Msg.NetRetryLogin:
			_msg = Msg.NetConnect;
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
			// The login reply goes to responseUserLogin, which resends the result on success or
			// comes back to this prompt.
			NetUtility.sendUserLogin(gameObject, "responseUserLogin");
			break;
		}
	}

	private void AppQuitButton(GameObject obj)
	{
		Application.Quit();
	}

	// 対人戦のランキングページへ
	private void nextButton()
	{
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
		Share.get().param.mainGame.isPVP = false;
		_nextBtn.SetActive(false);
		Utility.race().pageMgr().moveLeft(MenuRace.Page.rank, MenuRace.Page.result_pvp);
	}
}
