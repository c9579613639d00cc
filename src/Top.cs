/*
 * Runs the title screen as a one-way chain of steps. Start begins the data check and, once the
 * privacy terms were accepted earlier, skips the consent screen. Update waits for acceptance and
 * for the data check to finish, then signs in to GToken with the stored id and password or opens
 * the account dialog. A successful sign-in leads to the game-server login, whose answer
 * setUserData copies into Save and Param. After that, a stored unconfirmed purchase is resent, and
 * nextScene picks Opening or Menu. Each handler checks _step, so stray taps and callbacks do
 * nothing outside their own stage.
 */
using UnityEngine;
using System.Text;
using MelveLor;

/// <summary>
/// タイトル (scene Top, TOP/top). Starts the data check, waits for the privacy acceptance and the
/// tables, signs in to the GToken account (kept account by itself, else DialogGToken), logs in to
/// the game server, resends a kept purchase, then goes to Opening (tutorial not begun) or Menu.
/// Login answer: user_id, password (a new account), the user fields as the race result spells them,
/// tutorial, monsters[], team / pvp_team {"1":"s,s,s,s",...}, races[], guerrilla[], config[].
/// </summary>
public class Top : MonoBehaviour
{
	/// <summary>
	/// _step only moves forward (DATA, ACCOUNT, LOGIN, END) and never goes back.
	/// </summary>
	private enum STEP
	{
		DATA,		// 規約とデータ待ち
		ACCOUNT,	// GTokenのログイン待ち
		LOGIN,		// ゲームサーバーのログイン待ち
		END,
	}
	private STEP _step = STEP.DATA;

	void Start()
	{
		// Update stays in DATA until this flag reads false again.
		Share.get().dataTableManager.ChackStart = true;
		// 規約に同意済みなら同意画面は出さない
		if (PlayerPrefs.GetInt("init", 0) == 1) {
			GameObject privacy = GameObject.Find("Privacy");
			if (privacy != null) {
				Destroy(privacy);
			}
			transform.Find("eff_kira").gameObject.SetActive(true);
		}
		RaldanoNGUIUtility.setButtonMessage(RaldanoUtility.addComponentOnce<UIButtonMessage>(gameObject), gameObject, "TapTitle");
	}

	void Update()
	{
		// All three must hold: still in DATA, init accepted, and the data check done; otherwise it
		// waits for the next frame.
		if (_step != STEP.DATA || PlayerPrefs.GetInt("init", 0) != 1 || Share.get().dataTableManager.ChackStart) {
			return;
		}
		// The step advances before any sign-in attempt, so this block runs only once.
		_step = STEP.ACCOUNT;
		string id = RaldanoCryptography.GetString("GTokenID");
		string pw = RaldanoCryptography.GetString("GTokenPW");
		// Only the id is checked; an empty id means no kept account, so the user signs in through
		// the dialog.
		if (id.Length == 0) {
			OpenAccountDialog();
			return;
		}
		// The handler is attached before Login so the result is caught; HandleOnLogin detaches it
		// again.
		MelveLor.MelveLor.Instance.OnLogin += HandleOnLogin;
		MelveLor.MelveLor.Instance.Login(id, pw);
	}

	public Dialog GetDialog()
	{
		return GameObject.Find("Dialog/Dialog_base").GetComponent<Dialog>();
	}

	private void OpenAccountDialog()
	{
		// Transform.Find also finds an inactive child, which is why the dialog can be looked up
		// before it is activated.
		GameObject obj = GameObject.Find("UI Root (2D)/Camera/Anchor/UIPanel").transform.Find("DialogGToken").gameObject;
		obj.SetActive(true);
		UITweener tween = obj.GetComponent<UITweener>();
		if (tween != null) {
			tween.Play(true);
		}
	}

	// 閉じたアカウントダイアログをタイトルのタップで開き直す
	private void TapTitle()
	{
		// Taps in any other step are ignored.
		if (_step == STEP.ACCOUNT) {
			OpenAccountDialog();
		}
	}

	private void HandleOnLogin(IResult result)
	{
		// Detached first, so each subscription handles exactly one result.
		MelveLor.MelveLor.Instance.OnLogin -= HandleOnLogin;
		LoginResult response = result as LoginResult;
		// A failed or non-LoginResult answer reopens the account dialog and leaves _step in
		// ACCOUNT, so sign-in can be tried again.
		if (response != null && response.Succeeded) {
			PushSutart();
		} else {
			OpenAccountDialog();
		}
	}

	/// <summary>The GToken account is signed in: log in to the game server.</summary>
	public void PushSutart()
	{
		// PushSutart is public; this guard stops a second call from sending a second login.
		if (_step != STEP.ACCOUNT) {
			return;
		}
		_step = STEP.LOGIN;
		Share.get().save.loginType = SaveData.DEVICE_LOGIN;
		sendLogin();
	}

	private void sendLogin()
	{
		GetDialog().open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), gameObject, "dialogButton", BaseDialog.Label.none, BaseDialog.Pivot.Center);
		NetUtility.sendUserLogin(gameObject, "responseUserLogin");
	}

	private void responseUserLogin()
	{
		RaldanoNetwork network = Share.get().network;
		// A status other than 1 is treated as a failed exchange; the ok button reaches
		// dialogButton, which resends the login.
		if (network.getStatus() != 1) {
			GetDialog().open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_retry_yes"), gameObject, "dialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
			return;
		}
		JSONObject json = new JSONObject(network.textUTF8());
		int status = NetUtility.getStatus(json);
		// Error statuses go to Share's shared handler, given the title's own dialog, where 99
		// opens the update page and 25 quits.
		if (status != NetUtility.STATUS_OK) {
			GetDialog().close(string.Empty);
			Share.get().alertDialog(status, GetDialog());
			return;
		}
		setUserData(json);

		// 承認されていない購入があれば送り直す
		Save save = Share.get().save;
		// A non-zero length means a purchase was kept; the data and signature bytes are decoded
		// only up to their stored lengths.
		if (0 < save.skuDataLength) {
			NetUtility.sendShopBuy_android(gameObject, "responseBuy",
				Encoding.UTF8.GetString(save.skuData, 0, save.skuDataLength),
				Encoding.UTF8.GetString(save.skuSignature, 0, save.skuSignatureLength));
			return;
		}
		nextScene();
	}

	private void setUserData(JSONObject json)
	{
		Save save = Share.get().save;
		Param param = Share.get().param;
		bool found = false;
		// user_id is only read when present; the password is then truncated to fit the save
		// buffer, so 40 bytes into a 32-byte buffer keeps the first 32.
		int userId = NetUtility.getFieldInt(json, "user_id", ref found);
		if (found) {
			save.userID = userId;
			byte[] pw = RaldanoUtility.stringToByte(NetUtility.getFieldStr(json, "password"));
			save.passwordLength = Mathf.Min(pw.Length, save.password.Length);
			System.Array.Copy(pw, save.password, save.passwordLength);
		}

		save.tutorialFlg = NetUtility.getFieldInt(json, "tutorial");

		Param.SvUser user = param.user;
		user.name            = NetUtility.getFieldStrDec(json, "name");
		user.rank            = NetUtility.getFieldInt(json, "level");
		user.crystal         = NetUtility.getFieldInt(json, "crystal");
		user.gold            = NetUtility.getFieldInt(json, "gold");
		user.upgradeStone1   = NetUtility.getFieldInt(json, "enchant_01");
		user.upgradeStone2   = NetUtility.getFieldInt(json, "enchant_02");
		user.upgradeStone3   = NetUtility.getFieldInt(json, "enchant_03");
		user.evolutionStone1 = NetUtility.getFieldInt(json, "evolution_01");
		user.evolutionStone2 = NetUtility.getFieldInt(json, "evolution_02");
		user.evolutionStone3 = NetUtility.getFieldInt(json, "evolution_03");
		user.box             = NetUtility.getFieldInt(json, "box");
		user.racePoint       = NetUtility.getFieldInt(json, "rp");
		user.update_d        = NetUtility.GetFieldLong(json, "update_d");
		user.exp             = NetUtility.getFieldInt(json, "exp");
		user.friendPoint     = NetUtility.getFieldInt(json, "point");
		user.pvpPoint        = NetUtility.getFieldInt(json, "pvp_point");
		user.pvpTicket       = NetUtility.getFieldInt(json, "pvp_ticket");
		user.feverKey        = NetUtility.getFieldInt(json, "fever");
		user.title           = NetUtility.getFieldInt(json, "title");
		user.wins            = NetUtility.getFieldInt(json, "wins");
		user.loses           = NetUtility.getFieldInt(json, "loses");
		user.deckCost        = NetUtility.getFieldInt(json, "cost");
		user.friendMax       = NetUtility.getFieldInt(json, "max_friend");
		// 行動力上限と経験値バー（MenuRace_resultと同じ計算）
		user.racePointMax = Utility.getUserTableRacePointMax(user.rank);
		// pre is the exp already spent on earlier ranks, or 0 at rank 1. If NextExp(2)=100,
		// NextExp(3)=250 and exp=130 at rank 3, then nextNeedExp=150 and nowExp=30.
		int pre = user.rank != 1 ? Utility.getUserTableNextExp(user.rank - 1) : 0;
		user.racePointNow = user.racePoint;
		user.nextNeedExp  = Utility.getUserTableNextExp(user.rank) - pre;
		user.nowExp       = user.exp - pre;

		JSONObject list;
		// Cleared before refilling, so logging in again does not duplicate entries.
		param.monstersList.Clear();
		if ((list = json.GetField("monsters")) != null) {
			foreach (JSONObject jo in list.list) {
				Utility.addMonster(jo);
			}
		}
		setTeam(param.teamList, json.GetField("team"));
		setTeam(param.pvpTeamList, json.GetField("pvp_team"));
		Utility.addRaceClear(json.GetField("races"));
		param.guerrillaList.Clear();
		if ((list = json.GetField("guerrilla")) != null) {
			foreach (JSONObject jo in list.list) {
				Utility.addGuerrilla(jo);
			}
		}
		Share.get().dataTableManager.SetConfigData(json.GetField("config"));
		// The save is written once, after every field has been set.
		Share.get().file.save();
	}

	// {"1":"s1,s2,s3,s4", ...} をチーム一覧へ（空きは -1）
	private void setTeam(System.Collections.ArrayList teams, JSONObject jo)
	{
		// Team i reads key i+1; a missing or empty entry leaves that deck cleared.
		for (int i = 0; i < teams.Count; i++) {
			Param.TeamDeck deck = (Param.TeamDeck)teams[i];
			deck.clear();
			string csv = NetUtility.getFieldStr(jo, (i + 1).ToString());
			if (string.IsNullOrEmpty(csv)) {
				continue;
			}
			// Slots start at -1, and a 0 or unparsable entry becomes -1; entries past four are
			// ignored. For example, "12,0,x" gives 12,-1,-1,-1.
			long[] serial = { -1, -1, -1, -1 };
			string[] s = csv.Split(',');
			for (int j = 0; j < s.Length && j < serial.Length; j++) {
				if (!long.TryParse(s[j], out serial[j]) || serial[j] == 0) {
					serial[j] = -1;
				}
			}
			deck.serialId1 = serial[0];
			deck.serialId2 = serial[1];
			deck.serialId3 = serial[2];
			deck.serialId4 = serial[3];
		}
	}

	// 購入の再送の結果（失敗時は保存したまま次回また送る）
	private void responseBuy()
	{
		RaldanoNetwork network = Share.get().network;
		// On any failure the stored purchase is kept, so the next login sends it again; either way
		// the scene moves on.
		if (network.getStatus() == 1) {
			JSONObject json = new JSONObject(network.textUTF8());
			if (NetUtility.getStatus(json) == NetUtility.STATUS_OK) {
				Share.get().param.user.crystal = NetUtility.getFieldInt(json, "crystal");
				// Zeroing the lengths marks the purchase as handled.
				Share.get().save.skuProductLength = 0;
				Share.get().save.skuDataLength = 0;
				Share.get().save.skuSignatureLength = 0;
				Share.get().file.save();
			}
		}
		nextScene();
	}

	private void nextScene()
	{
		// END makes PushSutart and dialogButton do nothing from here on.
		_step = STEP.END;
		GetDialog().close(string.Empty);
		// A tutorialFlg of 0 means the tutorial was never begun, so the game starts at Opening.
		Share.get().sceneManager.SetScene(Share.get().save.tutorialFlg == 0 ? "Opening" : "Menu");
	}

	// 通信リトライ
	private void dialogButton(GameObject obj)
	{
		// Only a login in progress is retried.
		if (_step == STEP.LOGIN) {
			sendLogin();
		}
	}
}
