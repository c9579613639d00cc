using UnityEngine;

/// <summary>
/// 共有データ. One object "__ShareObject" kept across scenes; get() and Instance are the same.
/// </summary>
public class Share : RaldanoBaseShare
{
	public enum LanguageCode
	{
		NONE,
		ENG,
		KOR,
		JPN,
		SCH,
		TCH,
		THI,
		IND,
	}

	public const string CODE_VER = "1.0.4";
	public const int CURRENT_VERSION = Common.NETWORK_version;
	public const int MonsterDeck = 5;	// チーム数
	public const int DeckCount = 4;		// チーム内のカード数

	// save.reserve0 の使い道
	const int RESERVE_LANGUAGE = 0;
	const int RESERVE_LANGUAGE_CHANGE = 1;

	public Param param;
	public Save save;
	public SaveFile file;
	public DataTableManager dataTableManager;
	public SceneManager sceneManager;
	public RaldanoNetwork network;
	public RaldanoStoreHelper store;
	public SoundControl_menu scSoundmenu;
	public AntiCheatManager antiCheatManager;

	int _alertStatus;
	Dialog _alertDialog;

	public static Share get()
	{
		createInstance<Share>();
		return (Share)_obj;
	}

	public static Share Instance
	{
		get { return get(); }
	}

	void Awake()
	{
		// _obj はまだ null なので this を使う
		_obj = this;

		save = new Save();
		save.clear();
		file = new SaveFile(save);
		file.load();

		param = new Param();
		param.clear();

		dataTableManager = RaldanoUtility.addComponentOnce<DataTableManager>(gameObject);
		sceneManager = RaldanoUtility.addComponentOnce<SceneManager>(gameObject);
		network = RaldanoUtility.addComponentOnce<RaldanoNetwork>(gameObject);
		store = RaldanoUtility.addComponentOnce<RaldanoStoreHelper>(gameObject);
		scSoundmenu = RaldanoUtility.addComponentOnce<SoundControl_menu>(gameObject);
		antiCheatManager = RaldanoUtility.addComponentOnce<AntiCheatManager>(gameObject);
	}

	/// <summary>言語. 未設定は英語.</summary>
	public LanguageCode CurrentLanguage
	{
		get
		{
			LanguageCode code = (LanguageCode)save.reserve0[RESERVE_LANGUAGE];
			return code == LanguageCode.NONE ? LanguageCode.ENG : code;
		}
	}

	/// <summary>1 = 言語変更後、テーブル未更新.</summary>
	public int LanguageChangeFlag
	{
		get { return save.reserve0[RESERVE_LANGUAGE_CHANGE]; }
		set { save.reserve0[RESERVE_LANGUAGE_CHANGE] = value; }
	}

	/// <summary>
	/// Texts and names come with the master tables, so the versions are reset and the next
	/// version check downloads every table in the new language.
	/// </summary>
	public void setLanguage(LanguageCode code)
	{
		save.reserve0[RESERVE_LANGUAGE] = (int)code;
		LanguageChangeFlag = 1;
		for (int i = 0; i < 3; i++)
		{
			save.versionCheck[i] = 0;
		}
		file.save();
	}

	/// <summary>
	/// 共通エラーダイアログ. 2 maintenance, 3 error, 22 session (re-login) → title;
	/// 25 session error → quit; 99 → update page.
	/// </summary>
	public void alertDialog(int status)
	{
		alertDialog(status, null);
	}

	/// <summary>dialog: the scene's own dialog where there is no tab menu (title).</summary>
	public void alertDialog(int status, Dialog dialog)
	{
		string msg;
		switch (status)
		{
			case 2:		msg = "NET_maintenance";	break;
			case 22:	msg = "NET_session";		break;
			case 25:	msg = "SESSION_ERROR";		break;
			case 99:	msg = "NET_version";		break;
			default:	msg = "NET_error";			break;
		}
		_alertStatus = status;
		_alertDialog = dialog != null ? dialog : Utility.dialog();
		if (_alertDialog == null)
		{
			_alertDialog = GameObject.Find("Dialog/Dialog_base").GetComponent<Dialog>();
		}
		_alertDialog.open(dataTableManager.GetString("NET_title"), dataTableManager.GetString(msg), gameObject, "alertDialogButton", BaseDialog.Label.ok, BaseDialog.Pivot.Center);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
	}

	void alertDialogButton(GameObject obj)
	{
		switch (_alertStatus)
		{
			case 99:
				// 更新するまで閉じない
				Application.OpenURL(param.updateURL);
				break;
			case 25:
				_alertDialog.close(string.Empty);
				Application.Quit();
				break;
			default:
				_alertDialog.close(string.Empty);
				sceneManager.SetScene("Top");
				break;
		}
	}
}
