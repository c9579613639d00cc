/*
 * Keeps the game's master data tables and asset bundles current and loads them into memory, using
 * a state machine that Update advances once per frame after ChackStart is set. VersionCheck asks
 * the server for data versions, and ApVerResponse rewrites changed tables as encrypted files
 * through RecvTableWrite, whose Recv* methods flatten each JSON record into one line. DataDownLoad
 * then fetches the bundles in DL_TYPE order. After that, CreatelDataTable decrypts one table file
 * per frame and routes each column to a Create* method. Failures open a retry dialog handled by
 * TableReload, and the Get* methods serve lookups once loading is done.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;


/// <summary>
/// データテーブルマネージャ.
/// </summary>
public class DataTableManager : MonoBehaviour
{
	/// <summary>データの状態定義.</summary>
	public enum DATA_STATE
	{
		/// <summary>
		/// StartState runs in this state and moves straight to VERSION_CHECK through VersionCheck,
		/// so INIT lasts a single frame per start.
		/// </summary>
		INIT = 0,
		/// <summary>
		/// Update re-sends the version request here only when no request is outstanding, which is
		/// tracked by isVerCheck.
		/// </summary>
		VERSION_CHECK,
		/// <summary>
		/// Update starts one DataDownLoad coroutine at a time in this state, one bundle each, until
		/// DLCounter reaches DL_TYPE.MAX.
		/// </summary>
		DATA_DOWNLOAD,
		/// <summary>
		/// One table file is read per frame in this state, chosen by dataCounter, until all
		/// DLDataTable entries are done.
		/// </summary>
		DATA_LOADING,
		/// <summary>
		/// With a dialog present, Update hides it here once the progress bar has caught up; without
		/// one, the first switch in Update finishes at once.
		/// </summary>
		DATA_COMPLETE,
		/// <summary>
		/// Entered after a failed server reply, a non-success server status, or a bundle error;
		/// networkErrorState selects the dialog text.
		/// </summary>
		DOWNLOAD_FAILURE,
		/// <summary>
		/// Entered when a table file is missing on disk; retrying from this state resets saved
		/// versions and the bundle cache.
		/// </summary>
		DATA_LOADING_FAILURE,
	}

	/// <summary>
	/// The values index Save.DataTableNum and line up with the DLDataTable entries in the same
	/// order, because RecvTableWrite takes the file name from DLDataTable[(int)type]. Reordering
	/// either one breaks that mapping.
	/// </summary>
	public enum DATA_TYPE
	{
		AREA = 0,// エリアテーブル
		EVOL, // 進化テーブル
		MAP, // マップテーブル
		MISSION, // ミッションテーブル
		MONSTER, // モンスターテーブル
		MONSTER_LV, // モンスターレベルテーブル
		OPERATOR, // オペレータテーブル
		PVP, // PVPテーブル
		RACE, // レーステーブル
		RACE_DETAIL, // レース詳細テーブル
		SKILL, // スキルテーブル
		USER_LV, // ユーザーレベルテーブル
		OPERA_SKILL, // オペレータスキルテーブル
		TIPS, // TIPSテーブル
		SKILL_PTN, // スキルパターンテーブル
		SKILL_SERIF, // スキルセリフテーブル
		SERIF, // セリフテーブル
		UI_TEXT, // 各種テキストテーブル
		UI_HELP, // ヘルプテーブル
		/// <summary>
		/// Equals the table count, 19, and is the DOWNLOAD_DATA default, which matches no case in
		/// the per-table switches.
		/// </summary>
		MAX,
	}
	/// <summary>
	/// Update ignores this value until ChackStart is set true, which replaces it with INIT.
	/// </summary>
	public DATA_STATE dataState = DATA_STATE.VERSION_CHECK;
	/// <summary>
	/// SetNextState stores the state being left here so TableReload can send the machine back to it
	/// for a retry.
	/// </summary>
	public DATA_STATE dataLastState = DATA_STATE.VERSION_CHECK;
	
	/// <summary>
	/// Passed as both the key and the IV to the Rijndael encryptor and decryptor. Its 16 bytes fit
	/// a 128-bit key and the default 128-bit block, and the table files can only be read back with
	/// the same bytes they were written with.
	/// </summary>
	byte[] CRYPTO_KEY =
	{
		0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
		0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
	};
	
	/// <summary>
	/// Character 27, the ASCII escape control character, separates columns in the table files.
	/// Because it is a control character, text fields can contain commas and other punctuation
	/// without breaking the split in CreatelDataTable.
	/// </summary>
	const char LINE_FEED_CODE_CHAR = (char)27;
	/// <summary>
	/// String form of the separator, appended between fields by every Recv* builder.
	/// </summary>
	string LINE_FEED_CODE_STR = LINE_FEED_CODE_CHAR.ToString();
	/// <summary>
	/// 実行順を制御するためにダウンロードはインドックスでアクセスしないといけない.
	/// </summary>
	public enum DL_TYPE
	{
        CARD,
        MONSTER,
		RACE_BG,
		CHARACTER,
		OPERATOR,
        CUT_IN,
        SOUND,
        EVENT,
        /// <summary>
        /// Count of bundles (8). DataDownLoad compares DLCounter against it to finish, and Update
        /// shows it as the download progress denominator.
        /// </summary>
        MAX,
	}
	
	/// <summary>
	/// Indexed by the DL_TYPE value in DataDownLoad, so the entries must stay in enum order. Each
	/// URL is passed to the bundle cache together with a saved version number.
	/// </summary>
	string[] strDL_URL = {
        "http://assets.example/image/Android/CARD_a.unity3da",
        "http://assets.example/image/Android/MAIN_race_mon.unity3da",
        "http://assets.example/image/Android/race_bg.unity3da",
        "http://assets.example/image/Android/chara.unity3da",
        "http://assets.example/image/Android/operator.unity3da",
        "http://assets.example/image/Android/CutInChara.unity3da",
        "http://assets.example/image/Android/Sound.unity3da",
        "http://assets.example/image/Android/EventTexture.unity3da",
	};
	
	public interface IHasRect
	{
		void load();
	}
	
	public struct DOWNLOAD_DATA
	{
		public string folder;
		public string fileName;
		/// <summary>
		/// Selects which table array CreatelDataTable fills and which DataTableNum slot gives its
		/// row count.
		/// </summary>
		public DATA_TYPE DataType;
		
		/// <summary>
		/// Every argument is optional; a default instance has DataType MAX, which selects no table
		/// in the type switches.
		/// </summary>
		public DOWNLOAD_DATA(string arg0 = "", string arg1 = "", DATA_TYPE arg2 = DATA_TYPE.MAX)
		{
			folder = arg0;
			fileName = arg1;
			DataType = arg2;
		}
	}
	
	/// <summary>ダウンロードデータテーブル</summary>
	DOWNLOAD_DATA[] DLDataTable = new DOWNLOAD_DATA[] {
		new DOWNLOAD_DATA(string.Empty, "AreaTable01.csv", DATA_TYPE.AREA),
		new DOWNLOAD_DATA(string.Empty, "EvolutionTable01.csv", DATA_TYPE.EVOL),
		new DOWNLOAD_DATA(string.Empty, "MapTable01.csv", DATA_TYPE.MAP),
		new DOWNLOAD_DATA(string.Empty, "MissionTable01.csv", DATA_TYPE.MISSION),
		new DOWNLOAD_DATA(string.Empty, "MonsterTable01.csv", DATA_TYPE.MONSTER),
		new DOWNLOAD_DATA(string.Empty, "MonsterLvTable01.csv", DATA_TYPE.MONSTER_LV),
		new DOWNLOAD_DATA(string.Empty, "OperatorTable01.csv", DATA_TYPE.OPERATOR),
		new DOWNLOAD_DATA(string.Empty, "PvPTable01.csv", DATA_TYPE.PVP),
		new DOWNLOAD_DATA(string.Empty, "RaceTable01.csv", DATA_TYPE.RACE),
		new DOWNLOAD_DATA(string.Empty, "RaceDetailTable01.csv", DATA_TYPE.RACE_DETAIL),
		new DOWNLOAD_DATA(string.Empty, "SkillTable01.csv", DATA_TYPE.SKILL),
		new DOWNLOAD_DATA(string.Empty, "UserLvTable01.csv", DATA_TYPE.USER_LV),
		new DOWNLOAD_DATA(string.Empty, "OperaSkillTable01.csv", DATA_TYPE.OPERA_SKILL),
		new DOWNLOAD_DATA(string.Empty, "TipsTable01.csv", DATA_TYPE.TIPS),
		new DOWNLOAD_DATA(string.Empty, "SkillPtnTable01.csv", DATA_TYPE.SKILL_PTN),
		new DOWNLOAD_DATA(string.Empty, "SkillSerifTable01.csv", DATA_TYPE.SKILL_SERIF),
		new DOWNLOAD_DATA(string.Empty, "SerifTable01.csv", DATA_TYPE.SERIF),
		new DOWNLOAD_DATA(string.Empty, "UiTextTable01.csv", DATA_TYPE.UI_TEXT),
        new DOWNLOAD_DATA(string.Empty, "HelpTable01.csv", DATA_TYPE.UI_HELP),
    };
	#region 各データテーブル

	// エリアテーブル
	public AREA_DATA[] areaTable;
	// 進化テーブル
	public EVOLUTION_DATA[] evolTable;
	// マップテーブル.
	public MAP_DATA[] mapTable;
	// ミッションテーブル.
	public MISSION_DATA[] missionTable;
	// モンスターテーブル.
	public MONSTER_DATA[] monsterTable;
	// モンスターレベルテーブル.
	public MONSTER_LV_DATA[] monsterLvTable;
	// オペレータテーブル.
	public OPERATOR_DATA[] operatorTable;
	// PVPテーブル.
	public PVP_DATA[] pvpTable;
	// レーステーブル.
	public RACE_DATA[] raceTable;
	// レース詳細テーブル.
	public RACE_DETAIL_DATA[][] raceDetailTable;
	// スキルテーブル.
	public SKILL_DATA[] skillTable;
	// ユーザーレベルテーブル.
	public USER_LV_DATA[] userLvTable;
	// オペレータスキルテーブル.
	public OPERA_SKILL_DATA[] operaSkillTable;
	// TIPSテーブル.
	public TIPS_DATA[] tipsTable;
	// スキルパターンテーブル.
	public SKILL_PATTERN_DATA[] skillPtnTable;
	// スキルセリフテーブル.
	public SKILL_SERIF_DATA[] skillSerifTable;
	// セリフテーブル.
	public SERIF_DATA[] serifTable;
	// テキストテーブル.
	public TEXT_DATA[] textTable;
	// ヘルプテーブル.
	public HELP_DATA[] helpTable;
	#endregion

	/// <summary>ロードしたテキストインデックス.</summary>
	public Dictionary<string, int> T_TextIndex = new Dictionary<string, int>();
	/// <summary>ロードしたテキスト.</summary>
	public Dictionary<string, string> T_Config = new Dictionary<string, string>();
	
	/// <summary>
	/// Index of the next DL_TYPE bundle to fetch. A failed download leaves it unchanged, so a retry
	/// fetches the same bundle again.
	/// </summary>
	private int DLCounter;// データダウンロードカウンタ
	/// <summary>
	/// Index into DLDataTable of the next table to read; it also names the failing file in the
	/// load-failure dialog.
	/// </summary>
	private int dataCounter;// データのカウンタ
	/// <summary>
	/// Set while a DataDownLoad coroutine is running, so Update, which runs every frame, does not
	/// start a second one for the same bundle.
	/// </summary>
	private bool bNowDownload;
	
	/// <summary>DL確認実行.</summary>
	public bool ChackStart
	{
		// True from the time a check is started until Update finishes loading or hides the dialog.
		get { return isChack; }
		set
		{
			// Assignments only take effect while no check is running. Setting true resets the
			// state to INIT so StartState runs on the next frame; assignments made during a run
			// are ignored.
			if (!isChack)
			{
				if (value)
					dataState = DATA_STATE.INIT;
				
				isChack = value;
			}
		}
	}


	#region ロードデータ
	/// <summary>
	/// The loaded bundles stay in memory until ApVerResponse unloads them just before a new
	/// download round.
	/// </summary>
	public AssetBundle texCard;
	public AssetBundle texMons;
	public AssetBundle texBG;
	public AssetBundle texChara;
	public AssetBundle texOpera;
	public AssetBundle texCutIn;
	public AssetBundle soundData;
    public AssetBundle texEvent;
    #endregion

    /// <summary>ダウンロード用WWW.</summary>
    WWW wwwTable;
	/// <summary>保存先データパス.</summary>
	string dataPath;

	/// <summary>読み込んだ数.</summary>
	float LoadCount;
	/// <summary>読み込む予定の数.</summary>
	float TotalLoad = 19;


	/// <summary>ロードバーのスプライト.</summary>
	UISprite sprFilled;
	/// <summary>データロード画面のダイアログ.</summary>
	GameObject objDialog;
	/// <summary>ロードバーのオブジェクト.</summary>
	GameObject objLoadingBar;
	/// <summary>分母のフォントアトラス.</summary>
	NumberFont fontDeno;
	/// <summary>分子のフォントアトラス.</summary>
	NumberFont fontNume;
	/// <summary>読み込み数値を中央揃えにするスクリプト.</summary>
	AlignmentObject aligProg;
	/// <summary>現在読み込み中の時のテキスト.</summary>
	UILabel labState;
	/// <summary>データを読み込みに失敗した時のテキスト.</summary>
	GameObject objDialogReload;


	/// <summary>全データのロードが終了したか.</summary>
	bool isAllDataLoadEnd;

	/// <summary>実行フラグ.</summary>
	bool isChack;
	/// <summary>バージョンチェック中フラグ.</summary>
	bool isVerCheck;
	/// <summary>通信エラーの原因.</summary>
	int networkErrorState;

	/// <summary>
	/// 開始ステート.
	/// </summary>
	void StartState()
	{
        // バージョン確認
        dataCounter = 0;
		// Both counters restart at zero, so every start from INIT downloads all bundles and reads
		// all tables from the first one.
		DLCounter = 0;
		bNowDownload = false;

		// Folder prefix for every table file; it is joined to each file name by plain string
		// concatenation.
		dataPath = RaldanoUtility.getDataSavePath(string.Empty);

		// Every entry receives the same folder. Because paths are formed as folder + fileName with
		// nothing added, any separator must already end dataPath.
		for (int i = 0; i < DLDataTable.Length; i++)
		{
			DLDataTable[i].folder = dataPath;
		}
	
		// Reset so the loading bar counts from zero for this run.
		LoadCount = 0;
	
		// The dialog is built only when the scene has UIPanel/Dialog. Otherwise objDialog stays
		// null, the progress UI is skipped, and completion is handled by the first switch in
		// Update.
		GameObject panel = GameObject.Find("UIPanel/Dialog");
		if (panel != null)
		{
			GameObject prefab = (GameObject)Resources.Load("prefab/Dialog_DL");
			objDialog = RaldanoUtility.clone(prefab, panel.transform, true);
			// Looked up by global name after cloning, so the prefab must bring an object named
			// DialogReload into the scene.
			objDialogReload = GameObject.Find("DialogReload");
			GameObject btn_left = GameObject.Find("DialogReload/btn_left");
			// The button calls TableReload on this object by name, so renaming that method
			// requires changing the string assigned below.
			UIButtonMessage msgBtnLeft = btn_left.GetComponent<UIButtonMessage>();
			msgBtnLeft.target = gameObject;
			msgBtnLeft.functionName = "TableReload";
			// Kept hidden until Update shows it for a failure state.
			objDialogReload.SetActive(false);
		}

		if(objDialog != null)
		{
			// Each Find result is dereferenced at once, so a prefab missing any of these named
			// objects throws here.
			sprFilled = GameObject.Find("LoadingBarFilled").GetComponent<UISprite>();
			sprFilled.fillAmount = 0;
			fontDeno = GameObject.Find("num_rp_deno").GetComponent<NumberFont>();
			fontNume = GameObject.Find("num_rp_nume").GetComponent<NumberFont>();
			fontNume.Value = (int)LoadCount;
			aligProg = GameObject.Find("LoadProgress").GetComponent<AlignmentObject>();
			objLoadingBar = GameObject.Find("LadingBarRoot");
			// Hidden until the first DATA_DOWNLOAD frame, when Update reveals it.
			objLoadingBar.SetActive(false);
			labState = GameObject.Find("Dialog_DL/text_title").GetComponent<UILabel>();
			labState.text = "Checking the game version...";
		}

		// Sends the version request and moves the state to VERSION_CHECK; the reply arrives in
		// ApVerResponse.
		VersionCheck();
	}

	void Update()
	{
		// Nothing runs until ChackStart has been set true, and completion sets isChack back to
		// false.
		if (!isChack)
			return;

		switch (dataState)
		{
			case DATA_STATE.INIT:
				// StartState calls VersionCheck, which leaves INIT at once, so this runs only once
				// per start.
				StartState();
				break;
			// バージョン確認中
			case DATA_STATE.VERSION_CHECK:
				// Reached again with isVerCheck false only when the state was put back to
				// VERSION_CHECK, for example by TableReload after a failed version check.
				if (!isVerCheck)
                    VersionCheck();
                break;
            // データダウンロード
            case DATA_STATE.DATA_DOWNLOAD:
				// DataDownLoad clears bNowDownload and advances DLCounter when it finishes, so the
				// next frame starts the following bundle.
				if (!bNowDownload)
					StartCoroutine(DataDownLoad(DLCounter));
				break;
			case DATA_STATE.DATA_LOADING:
				// Only the existence of the file is checked here; decryption or parse errors
				// surface inside CreatelDataTable. With 19 tables, loading takes at least 19
				// frames.
				bool isRead = DataTableChack(DLDataTable[dataCounter].folder + DLDataTable[dataCounter].fileName);
				if (isRead)
				{
					// The counter is advanced only after the table is built, so a missing file
					// leaves dataCounter on the table that failed.
					CreatelDataTable();
					dataCounter++;
					// Example: after the 19th table, dataCounter becomes 19, which equals
					// DLDataTable.Length, so the state moves to DATA_COMPLETE.
					if (dataCounter < DLDataTable.Length)
						SetNextState(DATA_STATE.DATA_LOADING);
					else
						SetNextState(DATA_STATE.DATA_COMPLETE);

					// LoadCount feeds the progress bar numerator and the completion test in the
					// second switch.
					LoadCount++;
				}
				else
				{
					SetNextState(DATA_STATE.DATA_LOADING_FAILURE);
				}
				break;
			case DATA_STATE.DATA_COMPLETE:
				// Without a dialog there is no bar to animate, so the run ends here; with a
				// dialog, the second switch ends it once the bar is nearly full.
				if (objDialog == null)
				{
					isChack = false;
					isAllDataLoadEnd = true;
				}
				break;
			case DATA_STATE.DOWNLOAD_FAILURE:
				// The activeInHierarchy test makes the text and tween run once per failure, since
				// TableReload hides the dialog again.
				if (objDialogReload != null && !objDialogReload.activeInHierarchy)
				{
					string str = string.Empty;
					switch (networkErrorState)
					{
						// ネットワークのパッチを促す
						case 99:
							// Status 99 is copied from the server reply; the left button is
							// relabelled UPDATE, and TableReload then opens the saved update URL.
							objDialogReload.transform.FindChild("btn_left_text").gameObject.SetActive(false);
							objDialogReload.transform.FindChild("btn_left_text2").gameObject.SetActive(false);
							objDialogReload.transform.FindChild("btn_left_text_Label").GetComponent<UILabel>().text = "UPDATE";
							str = "Plaese Update to the latest game version";
							break;
						// メンテナンス中
						case 2:
							str = "Under maintenance.\nReturning to the title screen...";
							break;
						// This case covers status 1, which this class sets for transport errors,
						// bundle errors and failed table writes.
						default:
							str = "Network Connection Error";
							break;
					}
					objDialogReload.transform.Find("text_title").GetComponent<UILabel>().text = str;
					objDialogReload.SetActive(true);
					// Animates the dialog's scale to 1 over half a second.
					TweenScale.Begin(objDialogReload, 0.5f, new Vector3(1.0f, 1.0f, 1.0f));
				}
				break;
			case DATA_STATE.DATA_LOADING_FAILURE:
				if (objDialogReload != null && !objDialogReload.activeInHierarchy)
				{
					// dataCounter still points at the missing table, so the message shows the
					// exact path that was checked.
					objDialogReload.transform.Find("text_title").GetComponent<UILabel>().text = "Failed to find some files.\n" + DLDataTable[dataCounter].folder + DLDataTable[dataCounter].fileName;
					objDialogReload.SetActive(true);
					TweenScale.Begin(objDialogReload, 0.5f, new Vector3(1.0f, 1.0f, 1.0f));
				}
				break;
			default:
				break;
		}

		// Progress UI; it is skipped entirely when StartState found no dialog panel.
		if (objDialog != null)
		{
			switch (dataState)
			{
				case DATA_STATE.DATA_DOWNLOAD:
					// The first download frame reveals the bar and sets the denominator to the
					// bundle count, 8.
					if (!objLoadingBar.activeSelf)
					{
						objLoadingBar.SetActive(true);
						labState.text = "Downloading the data...";
						fontDeno.Value = (int)DL_TYPE.MAX;
					}

					if (wwwTable != null)
					{
						// The fill shows the current bundle's progress from 0 to 1, while the
						// numerator shows how many bundles have finished.
						sprFilled.fillAmount = wwwTable.progress;
						fontNume.Value = DLCounter;
					}

					aligProg.IsAlignment = true;

					break;
				case DATA_STATE.DATA_LOADING:
				case DATA_STATE.DATA_COMPLETE:
					if (!isAllDataLoadEnd)
					{
						fontNume.Value = (int)LoadCount;

						// Fraction of the 19 tables read so far, for example 9 / 19 ≈ 0.47.
						float prog = LoadCount / TotalLoad;
						// The fill eases toward the target rather than jumping. At 60 frames per
						// second, deltaTime × 5 ≈ 0.083, so each frame closes about 8% of the
						// remaining gap.
						sprFilled.fillAmount = Mathf.Lerp(sprFilled.fillAmount, prog, Time.deltaTime * 5);

						aligProg.IsAlignment = true;

						// Completion waits until all tables are counted and the eased fill has
						// passed 0.95, so the bar looks nearly full before the dialog closes. The
						// float comparison is exact because LoadCount only grows by whole numbers.
						if (LoadCount == TotalLoad && 0.95f < sprFilled.fillAmount)
						{
							isChack = false;
							isAllDataLoadEnd = true;
							objDialog.SetActive(false);
						}
					}
					else
					{
						// Reached when ApVerResponse found no update and the tables were already
						// loaded, so the dialog is closed without animating.
						isChack = false;
						objDialog.SetActive(false);
					}
					break;
				default:
					break;
			}
		}
	}

	void SetNextState(DATA_STATE next)
	{
		// Example: a bundle failure is entered from DATA_DOWNLOAD, so dataLastState becomes
		// DATA_DOWNLOAD and a retry resumes downloading at the same DLCounter.
		dataLastState = dataState;
		dataState = next;
	}

	bool DataTableChack(string filePath)
	{
		// A missing file returns false, which Update turns into DATA_LOADING_FAILURE.
		if (!File.Exists(filePath))
		{
			print("Not found : " + filePath);
			return false;
		}
		return true;
	}

	/// <summary> データテーブルの生成</summary>
	void CreatelDataTable()
	{
      	// Path and type both come from the entry at dataCounter, which Update advances only after
      	// this method returns.
      	string filePath = DLDataTable[dataCounter].folder + DLDataTable[dataCounter].fileName;
		DATA_TYPE type = DLDataTable[dataCounter].DataType;

		StreamReader srTable;

		FileStream fileStream = null;

		RijndaelManaged aes;
		CryptoStream decryptStream = null;

		// The row count saved by RecvTableWrite plus one. Example: DataTableNum 50 gives 51 slots,
		// indices 0 to 50, so a row whose ID column is 50 still fits.
		int tableSize = Share.get().save.DataTableNum[(int)DLDataTable[dataCounter].DataType] + 1;

		switch (type)
		{
			case DATA_TYPE.AREA:
				areaTable = DataTableInit<AREA_DATA>(tableSize);
				break;
			case DATA_TYPE.EVOL:
				evolTable = DataTableInit<EVOLUTION_DATA>(tableSize);
				break;
			case DATA_TYPE.MAP:
				mapTable = DataTableInit<MAP_DATA>(tableSize);
				break;
			case DATA_TYPE.MISSION:
				missionTable = DataTableInit<MISSION_DATA>(tableSize);
				break;
			case DATA_TYPE.MONSTER:
				monsterTable = DataTableInit<MONSTER_DATA>(tableSize);
				break;
			case DATA_TYPE.MONSTER_LV:
				monsterLvTable = DataTableInit<MONSTER_LV_DATA>(tableSize);
				break;
			case DATA_TYPE.OPERATOR:
				operatorTable = DataTableInit<OPERATOR_DATA>(tableSize);
				break;
			case DATA_TYPE.PVP:
				pvpTable = DataTableInit<PVP_DATA>(tableSize);
				break;
			case DATA_TYPE.RACE:
				raceTable = DataTableInit<RACE_DATA>(tableSize);
				break;
			case DATA_TYPE.RACE_DETAIL:
                // Sized 2 by the race table length instead of by a saved count, so RACE must be
                // loaded first, which the DLDataTable order gives (RACE before RACE_DETAIL). The
                // outer index comes from the type column minus one, and the inner index from the
                // race ID column.
                raceDetailTable = DataTableInit<RACE_DETAIL_DATA>(2, raceTable.Length);
				break;
			case DATA_TYPE.SKILL:
				skillTable = DataTableInit<SKILL_DATA>(tableSize);
				break;
			case DATA_TYPE.USER_LV:
				userLvTable = DataTableInit<USER_LV_DATA>(tableSize);
				break;
			case DATA_TYPE.OPERA_SKILL:
				operaSkillTable = DataTableInit<OPERA_SKILL_DATA>(tableSize);
				break;
			case DATA_TYPE.TIPS:
				tipsTable = DataTableInit<TIPS_DATA>(tableSize);
				break;
			case DATA_TYPE.SKILL_PTN:
				skillPtnTable = DataTableInit<SKILL_PATTERN_DATA>(tableSize);
				break;
			case DATA_TYPE.SKILL_SERIF:
				skillSerifTable = DataTableInit<SKILL_SERIF_DATA>(tableSize);
				break;
			case DATA_TYPE.SERIF:
				serifTable = DataTableInit<SERIF_DATA>(tableSize);
				break;
			case DATA_TYPE.UI_TEXT:
				textTable = DataTableInit<TEXT_DATA>(tableSize);
				break;
			case DATA_TYPE.UI_HELP:
				helpTable = DataTableInit<HELP_DATA>(tableSize);
				break;
		}
        

		// The file is known to exist from DataTableChack, so OpenOrCreate opens it without
		// creating one.
		fileStream = File.Open(filePath, FileMode.OpenOrCreate);
		aes = new RijndaelManaged();
		// Uses the same key and IV pair that RecvTableWrite used to encrypt the file.
		decryptStream = new CryptoStream(fileStream, aes.CreateDecryptor(CRYPTO_KEY, CRYPTO_KEY), CryptoStreamMode.Read);
		srTable = new StreamReader(decryptStream);

		// ファイル内容保存用
		int idCounter = 0;
		// Peek returns -1 at the end of the decrypted stream, which ends the loop.
		while(srTable.Peek()>= 0)
		{
			string textLine = srTable.ReadLine();//行全体を取得
			
			// "があった場合次の行と結合
			if (textLine.IndexOfAny("\"".ToCharArray()) != -1)
			{
				// The quote count decides whether a quoted field runs on past this line. An odd
				// count means a quote is still open, so the following lines are appended with a
				// newline until the running count is even. All quotes are removed from the result.
				// Quotes come from RecvSerifData, which wraps each message so that newlines inside
				// it survive.
				int dollerPos = 0;
				string temp = textLine.Replace("\"", string.Empty);
				dollerPos = textLine.Length - temp.Length;
				textLine = temp;
				
				// Example: a line ending in "Hello has 1 quote, which is odd, so the next line
				// World" is appended. The count becomes 2 and the joined field reads Hello, a
				// newline, then World, with no quotes.
				while (dollerPos % 2 != 0)
				{
					textLine = textLine + "\n" + srTable.ReadLine();
					temp = textLine.Replace("\"", string.Empty);
					dollerPos = dollerPos + (textLine.Length - temp.Length);
				}
				
				textLine = temp;
			}
			
			// Fields are split on the escape character; the column position i is what each Create*
			// method switches on.
			string[] splits = textLine.Split(LINE_FEED_CODE_CHAR);
			
			for (int i = 0; i < splits.Length; i++)
			{
				if (splits[i]!=null)//行内のデータがnullじゃないなら
				{
					int id = 0;
					int id2 = 0;
					switch (type)
					{
						case DATA_TYPE.AREA:
							// The ID column differs between tables. AREA uses column 2,
							// MONSTER_LV, PVP and RACE_DETAIL read column 1, RACE uses column 2,
							// and the others use column 0. TryParse leaves 0 when the text is not
							// a number, so such a row lands in slot 0. The ID is parsed again for
							// every column of the line and gives the same value each time.
							int.TryParse(splits[2], out id);// IDがstring型なのでどれがIDか見つける
							CreateAreaTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.EVOL:
							// EVOL, PVP, SKILL_SERIF and SERIF rows are stored by line position
							// (idCounter) rather than by an ID column, so they fill slots from 0
							// upward in file order.
							CreateEvolTable(idCounter, i, (splits[i]));
							break;
						case DATA_TYPE.MAP:
							int.TryParse(splits[0], out id);
							CreateMapTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.MISSION:
							int.TryParse(splits[0], out id);
							CreateMissionTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.MONSTER:
							int.TryParse(splits[0], out id);
							CreateMonsterTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.MONSTER_LV:
							int.TryParse(splits[1], out id);
							CreateMonsterLvTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.OPERATOR:
							int.TryParse(splits[0], out id);
							CreateOperatorTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.PVP:
							int.TryParse(splits[1], out id);
							CreatePvPTable(idCounter, i, (splits[i]));
							break;
						case DATA_TYPE.RACE:
							int.TryParse(splits[2], out id);
							CreateRaceTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.RACE_DETAIL:
							int.TryParse(splits[1], out id);
							int.TryParse(splits[0], out id2);
							// Example: a line whose column 1 is 2 and column 0 is 15 writes to
							// raceDetailTable[1][15].
							CreateRaceDetailTable(id - 1, id2, i, (splits[i]));
							break;
						case DATA_TYPE.SKILL:
							int.TryParse(splits[0], out id);
							CreateSkillTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.USER_LV:
							int.TryParse(splits[0], out id);
							CreateUserLvTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.OPERA_SKILL:
							int.TryParse(splits[0], out id);
							CreateOperaSkillTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.TIPS:
							int.TryParse(splits[0], out id);
							CreateTipsTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.SKILL_PTN:
							int.TryParse(splits[0], out id);
							CreateSkillPtnTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.SKILL_SERIF:
							int.TryParse(splits[0], out id);
							CreateSkillSerifTable(idCounter, i, (splits[i]));
							break;
						case DATA_TYPE.SERIF:
							int.TryParse(splits[0], out id);
							CreateSerifTable(idCounter, i, (splits[i]));
							break;
						case DATA_TYPE.UI_TEXT:
							// The text table is keyed by column 0, which also becomes tableID and
							// is later used by GetString to index textTable.
							int.TryParse(splits[0], out id);
							CreateTextTable(id, i, (splits[i]));
							CreateTextTable(id, i, (splits[i]));
							break;
						case DATA_TYPE.UI_HELP:
							int.TryParse(splits[0], out id);
							CreateHelpTable(id, i, (splits[i]));
							break;
					}
				}
			}//数列の読み込み終了
			
			// Counted once per logical record after quote joining, so a message spread over
			// several physical lines takes a single slot.
			idCounter++;
		}// テーブルの読み込み終了
		
		// The reader, the decrypting stream and the file are closed in that order, from the
		// outermost wrapper inward.
		srTable.Close();
		if (decryptStream != null)
			decryptStream.Close();
		if (fileStream != null)
			fileStream.Close();

		// テキストテーブルのときはインデックスを作成
		if (type == DATA_TYPE.UI_TEXT)
		{
			// 作り直す
			T_TextIndex.Clear();
			// The index is rebuilt from scratch after each text table load. It maps textID to
			// tableID, and since tableID equals the slot index, GetString can go straight to
			// textTable[tableID].
			int sizeText = textTable.Length;
			for (int i = 0; i < sizeText; i++)
			{
				// Slots that no row filled, such as slot 0 from the +1 sizing, keep a null textID
				// and are skipped. Dictionary.Add throws if two rows share a textID.
				if (textTable[i].textID != null)
				{
					T_TextIndex.Add(textTable[i].textID, textTable[i].tableID);
				}
			}
		}
	}
	
	/// <summary>
	/// Fills every slot with a new instance so the Create* methods can assign fields without null
	/// checks; the new() constraint requires a parameterless constructor.
	/// </summary>
	TempTable[] DataTableInit<TempTable>(int count) where TempTable : new()
	{
		// テーブルの作成
		TempTable[] temp = new TempTable[count];
		
		for (int i = 0; i < count; i++)
		{
			temp[i] = new TempTable();
		}
		
		return temp;
	}
	
	/// <summary>
	/// Builds a jagged array of count rows, each innerCount long, with every element constructed.
	/// </summary>
	TempTable[][] DataTableInit<TempTable>(int count, int innerCount) where TempTable : new()
	{
		// テーブルの作成
		TempTable[][] temp = new TempTable[count][];
		
		for (int i = 0; i < count; i++)
		{
			temp[i] = new TempTable[innerCount];
			
			for (int j = 0; j < innerCount; j++)
			{
				temp[i][j] = new TempTable();
			}
		}
		
		return temp;
	}
	
	public void VersionCheck()
	{
		// Marks a request as outstanding so Update does not send another one every frame;
		// ApVerResponse clears it at its end.
		isVerCheck = true;

		// With the debug flag on, zeroing the saved versions makes every version compare in the
		// status-12 branch differ, so every table group is rewritten.
		if (RaldanoNoUtility.isDebugDataUpdate)
		{
			Save save = Share.get().save;

			save.versionCheck[0] = 0;
			save.versionCheck[1] = 0;
			save.versionCheck[2] = 0;
		}

		SetNextState(DATA_STATE.VERSION_CHECK);
		// The reply handler is passed by name as a string, so renaming ApVerResponse requires
		// changing this argument too.
		NetUtility.sendApVer(gameObject, "ApVerResponse");
	}

	void ApVerResponse()
	{
		// Reads the reply of the request sent by VersionCheck from the shared network object.
		RaldanoNetwork net = Share.get().network;

		if (net.getStatus() == 1)//通信が上手くいっているなら
		{
			// The body is parsed only when the transport reports success; otherwise the else
			// branch records error 1.
			JSONObject json = new JSONObject(net.textUTF8());
			Save save = Share.get().save;

			switch(NetUtility.getStatus(json)) // 通信が成功したか
			{
				// If the tables are already in memory from an earlier run, the machine skips to
				// completion; otherwise bundles are fetched and the existing table files are read.
				case 0:// データ更新が必要ない場合
					// データのチェック
					if(isAllDataLoadEnd)
						SetNextState(DATA_STATE.DATA_COMPLETE);
					else
						SetNextState(DATA_STATE.DATA_DOWNLOAD);

					// Offset between local and server clocks. Example: local 1000 and server now
					// 990 give diffTime 10.
					Share.get().param.user.diffTime = RaldanoDate.getUnixTime() - NetUtility.getFieldInt(json, "now");
					RaldanoDate.SetServerTime(NetUtility.getFieldInt(json, "now"));
					// 更新先のURLを保存
					Share.get().param.updateURL = NetUtility.getFieldStr(json, "patch_url");

					break;
				case 12:// データ差分更新
					// Cleared so the rewritten table files are read again instead of being treated
					// as already loaded.
					isAllDataLoadEnd = false;

					Share.get().param.user.diffTime = RaldanoDate.getUnixTime() - NetUtility.getFieldInt(json, "now");
					RaldanoDate.SetServerTime(NetUtility.getFieldInt(json, "now"));
					// 更新先のURLを保存
					Share.get().param.updateURL = NetUtility.getFieldStr(json, "patch_url");

					// Stays true when no version group differs, in which case no file is written
					// and the flow continues to DATA_DOWNLOAD.
					bool isRecv = true;
					
					JSONObject tableJsonList;

					// Each of the three saved version numbers guards its own group of tables. A
					// group is rewritten only when its number differs, and the saved number is
					// updated right after the writes.
					if (save.versionCheck[0] != NetUtility.getFieldInt(json, "ver_monster"))
					{
						// テーブルデータ受け取り
						tableJsonList = (json.GetField("monster_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.MONSTER);
						tableJsonList = (json.GetField("monster_evol_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.EVOL);
						tableJsonList = (json.GetField("monster_skill_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.SKILL);

						// 情報更新
						save.versionCheck[0] = NetUtility.getFieldInt(json, "ver_monster");
					}

					// The race group covers map, area, operator, race, race detail, PvP, operator
					// skill, story and the skill pattern and words tables.
					if (save.versionCheck[1] != NetUtility.getFieldInt(json, "ver_race"))
					{
						// 受け取ったデータ格納
						tableJsonList = (json.GetField("map_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.MAP);
						tableJsonList = (json.GetField("area_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.AREA);
						tableJsonList = (json.GetField("operator_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.OPERATOR);
						tableJsonList = (json.GetField("race_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.RACE);
						tableJsonList = (json.GetField("race_info_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.RACE_DETAIL);
						tableJsonList = (json.GetField("pvp_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.PVP);
						tableJsonList = (json.GetField("operator_skill_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.OPERA_SKILL);
						tableJsonList = (json.GetField("story_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.SERIF);
						tableJsonList = (json.GetField("skill_pattern_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.SKILL_PTN);
						tableJsonList = (json.GetField("skill_words_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.SKILL_SERIF);
	
						// 情報更新
						save.versionCheck[1] = NetUtility.getFieldInt(json, "ver_race");
					}
					
					// The kernel group covers user level, monster level, mission, tips, UI text
					// and help.
					if (save.versionCheck[2] != NetUtility.getFieldInt(json, "ver_kernel"))
					{
						// 受け取ったデータ格納
						tableJsonList = (json.GetField("level_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.USER_LV);
						tableJsonList = (json.GetField("monster_level_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.MONSTER_LV);
						tableJsonList = (json.GetField("mission_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.MISSION);
						tableJsonList = (json.GetField("tips_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.TIPS);
						tableJsonList = (json.GetField("ui_text_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.UI_TEXT);
						tableJsonList = (json.GetField("help_list_master"));
						isRecv = RecvTableWrite(tableJsonList, DATA_TYPE.UI_HELP);

						// 情報更新
						save.versionCheck[2] = NetUtility.getFieldInt(json, "ver_kernel");
					}

					if (isRecv)
					{
						// Saving here persists the new version numbers and the row counts that
						// RecvTableWrite stored in DataTableNum, which CreatelDataTable needs to
						// size its arrays.
						Share.get().LanguageChangeFlag = 0;
						Share.get().file.save();
	
						SetNextState(DATA_STATE.DATA_DOWNLOAD);
					}
					else
					{
						// Status 1 shows the generic connection error, and retrying returns to
						// VERSION_CHECK.
						networkErrorState = 1;
						SetNextState(DATA_STATE.DOWNLOAD_FAILURE);
					}
	
					break;
				case 33:// データ更新必要, 全データダウンロード
					// Cleared so the freshly written files are read again.
					isAllDataLoadEnd = false;

					Share.get().param.user.diffTime = RaldanoDate.getUnixTime() - NetUtility.getFieldInt(json, "now");
					RaldanoDate.SetServerTime(NetUtility.getFieldInt(json, "now"));
					// 更新先のURLを保存
					Share.get().param.updateURL = NetUtility.getFieldStr(json, "patch_url");

					// The full update writes all 19 tables regardless of the saved version
					// numbers.
					bool isTableRecv = true;

					// モンスター関係
					isTableRecv = RecvTableWrite((json.GetField("monster_master")), DATA_TYPE.MONSTER);
					isTableRecv = RecvTableWrite((json.GetField("monster_evol_master")), DATA_TYPE.EVOL);

					// パーラー操作関係
					isTableRecv = RecvTableWrite((json.GetField("monster_skill_master")), DATA_TYPE.SKILL);
					isTableRecv = RecvTableWrite((json.GetField("map_master")), DATA_TYPE.MAP);
					isTableRecv = RecvTableWrite((json.GetField("area_master")), DATA_TYPE.AREA);
					isTableRecv = RecvTableWrite((json.GetField("operator_master")), DATA_TYPE.OPERATOR);
					isTableRecv = RecvTableWrite((json.GetField("race_master")), DATA_TYPE.RACE);
					isTableRecv = RecvTableWrite((json.GetField("race_info_master")), DATA_TYPE.RACE_DETAIL);
					isTableRecv = RecvTableWrite((json.GetField("pvp_master")), DATA_TYPE.PVP);
					isTableRecv = RecvTableWrite((json.GetField("operator_skill_master")), DATA_TYPE.OPERA_SKILL);
					isTableRecv = RecvTableWrite((json.GetField("story_master")), DATA_TYPE.SERIF);
					isTableRecv = RecvTableWrite((json.GetField("skill_pattern_master")), DATA_TYPE.SKILL_PTN);
					isTableRecv = RecvTableWrite((json.GetField("skill_words_master")), DATA_TYPE.SKILL_SERIF);

					// その他細かい情報
					isTableRecv = RecvTableWrite((json.GetField("level_master")), DATA_TYPE.USER_LV);
					isTableRecv = RecvTableWrite((json.GetField("monster_level_master")), DATA_TYPE.MONSTER_LV);
					isTableRecv = RecvTableWrite((json.GetField("mission_master")), DATA_TYPE.MISSION);
					isTableRecv = RecvTableWrite((json.GetField("tips_master")), DATA_TYPE.TIPS);
					isTableRecv = RecvTableWrite((json.GetField("ui_text_master")), DATA_TYPE.UI_TEXT);
					isTableRecv = RecvTableWrite((json.GetField("help_list_master")), DATA_TYPE.UI_HELP);

					// The saved versions are replaced only on this path, so a failed write leaves
					// the old numbers and the next check tries again.
					if (isTableRecv)
					{
						save.versionCheck[0] = NetUtility.getFieldInt(json, "ver_monster");
						save.versionCheck[1] = NetUtility.getFieldInt(json, "ver_race");
						save.versionCheck[2] = NetUtility.getFieldInt(json, "ver_kernel");
						Share.get().LanguageChangeFlag = 0;
						Share.get().file.save();
						SetNextState(DATA_STATE.DATA_DOWNLOAD);
					}
					else
					{
						networkErrorState = 1;
						SetNextState(DATA_STATE.DOWNLOAD_FAILURE);
					}

					break;
				case 99:// ネットワークパッチ必要
					// 更新先のURLを保存
					Share.get().param.updateURL = NetUtility.getFieldStr(json, "patch_url");
					// The dialog and TableReload test for 99 to offer the update link instead of a
					// plain retry.
					networkErrorState = NetUtility.getStatus(json);
	               SetNextState(DATA_STATE.DOWNLOAD_FAILURE);
					break;
				default:
					// Any other status, for example 2 for maintenance, is stored as-is for the
					// dialog text.
					networkErrorState = NetUtility.getStatus(json);
					SetNextState(DATA_STATE.DOWNLOAD_FAILURE);
					break;
			}
		}
		else//失敗した場合
		{
			// Transport failure; the retry returns to VERSION_CHECK, which was the state before
			// this reply.
			networkErrorState = 1;
   		SetNextState(DATA_STATE.DOWNLOAD_FAILURE);
		}

		// Unload(true) also destroys objects already loaded from these bundles, which frees them
		// before DataDownLoad replaces them.
		if (dataState == DATA_STATE.DATA_DOWNLOAD)
		{
			// ダウンロードする時はバンドルをアンロード
			if (texCard != null)
				texCard.Unload(true);
			if (texMons != null)
				texMons.Unload(true);
			if (texBG != null)
				texBG.Unload(true);
			if (texChara != null)
				texChara.Unload(true);
			if (texOpera != null)
				texOpera.Unload(true);
			if (texCutIn != null)
				texCutIn.Unload(true);
			if (soundData != null)
				soundData.Unload(true);
			if (texEvent != null)
				texEvent.Unload(true);
		}

		// Cleared at the end of every branch so a later VERSION_CHECK state, such as one set by
		// TableReload, can send a new request.
		isVerCheck = false;
	}

	IEnumerator DataDownLoad(int index)
	{
		// Blocks Update from starting another coroutine until this one finishes, whether it
		// succeeds or fails.
		bNowDownload = true;
		wwwTable = null;

		// Bundles use the saved version of the group they belong to. The cache reuses a stored
		// bundle when URL and version match, so a new server version forces a fresh download.
		int Version = 1;
		switch ((DL_TYPE)index)
		{
			case DL_TYPE.CARD:
			case DL_TYPE.MONSTER:
			case DL_TYPE.EVENT:
				Version = Share.get().save.versionCheck[0];
				break;
			case DL_TYPE.RACE_BG:
			case DL_TYPE.CHARACTER:
			case DL_TYPE.OPERATOR:
			case DL_TYPE.CUT_IN:
            case DL_TYPE.SOUND:
                Version = Share.get().save.versionCheck[1];
                break;
        }

        // Starts the download or cache load; Update reads wwwTable.progress each frame to fill the
        // bar.
        wwwTable = WWW.LoadFromCacheOrDownload(strDL_URL[index], Version);

        // Yields once per frame until the request completes.
        while (!wwwTable.isDone)
		{
			yield return 0;
		}
         
        // On error DLCounter is not advanced, so a retry through TableReload fetches the same
        // bundle.
        if (!string.IsNullOrEmpty(wwwTable.error))
		{
			networkErrorState = 1;
			SetNextState(DATA_STATE.DOWNLOAD_FAILURE);

			if (wwwTable.assetBundle != null)
				wwwTable.assetBundle.Unload(true);
		}
		else
		{
			switch ((DL_TYPE)index)
			{
				case DL_TYPE.CARD:
					texCard = wwwTable.assetBundle;
					break;
				case DL_TYPE.MONSTER:
					texMons = wwwTable.assetBundle;
					break;
				case DL_TYPE.RACE_BG:
					texBG = wwwTable.assetBundle;
					break;
				case DL_TYPE.CHARACTER:
					texChara = wwwTable.assetBundle;
					break;
				case DL_TYPE.OPERATOR:
					texOpera = wwwTable.assetBundle;
					break;
				case DL_TYPE.CUT_IN:
					texCutIn = wwwTable.assetBundle;
					break;
				case DL_TYPE.SOUND:
					soundData = wwwTable.assetBundle;
					break;
				case DL_TYPE.EVENT:
					texEvent = wwwTable.assetBundle;
					break;
			}

			// Example: after the eighth bundle DLCounter reaches 8, which equals DL_TYPE.MAX, so
			// the state switches to reading tables.
			DLCounter++;
			if (DLCounter == (int)DL_TYPE.MAX)
			{
				SetNextState(DATA_STATE.DATA_LOADING);
				if (objDialog != null)
				{
					// The bar is reset and the denominator becomes the table count, 19, for the
					// loading phase.
					sprFilled.fillAmount = 0;
					labState.text = "Loading the data...";
					fontDeno.Value = (int)TotalLoad;
					fontNume.Value = 0;
				}
			}
		}
		// Cleared on both the success and the error path so Update can start the next bundle or a
		// retried one.
		bNowDownload = false;
	}

	/// <summary>
	/// 各テーブルの書き込み処理.
	/// </summary>
	/// <returns><c>true</c>, if table write was recved, <c>false</c> otherwise.</returns>
	/// <param name="joList">Jo list.</param>
	/// <param name="type">Type.</param>
	bool RecvTableWrite(JSONObject joList, DATA_TYPE type)
	{
		// Stays false when the JSON field is absent; the existing file and its saved row count are
		// then left untouched.
		bool ret = false;
		
		// All DLDataTable folders hold the same dataPath, so the folder index does not matter
		// here, while the file name is chosen by type. The file is opened with FileMode.Create,
		// which truncates any previous content.
		if (joList != null)
		{
			// モンスターデータのファイルをたたきなおす
			string filePath = DLDataTable[dataCounter].folder + DLDataTable[(int)type].fileName;
			
			// ファイルストリーム生成
			FileStream fileStream = File.Open(filePath, FileMode.Create);
			RijndaelManaged aes = new RijndaelManaged();
			// Uses the same key and IV pair as the decryptor in CreatelDataTable, so written files
			// read back there.
			CryptoStream encryptStream = new CryptoStream(fileStream, aes.CreateEncryptor(CRYPTO_KEY, CRYPTO_KEY), CryptoStreamMode.Write);
			StreamWriter swTable = new StreamWriter(encryptStream);
			
			int count = 0;
			foreach (JSONObject jo in joList.list)
			{
				// JSON nulls are skipped and not counted, so they take up no line and no slot.
				if (jo.ToString() == "null")
					continue;
				
				// 一行ごとに格納する
				string str = string.Empty;
				switch (type)
				{
					case DATA_TYPE.AREA: str = RecvAreaData(jo); break;
					case DATA_TYPE.EVOL: str = RecvEvolData(jo); break;
					case DATA_TYPE.MAP: str = RecvMapData(jo); break;
					case DATA_TYPE.MISSION: str = RecvMissionData(jo); break;
					case DATA_TYPE.MONSTER: str = RecvMonsterData(jo); break;
					case DATA_TYPE.MONSTER_LV: str = RecvMonsterLvData(jo); break;
					case DATA_TYPE.OPERATOR: str = RecvOperatorData(jo); break;
					case DATA_TYPE.PVP: str = RecvPvPData(jo); break;
					case DATA_TYPE.RACE: str = RecvRaceData(jo); break;
					case DATA_TYPE.RACE_DETAIL: str = RecvRaceDetailData(jo); break;
					case DATA_TYPE.SKILL: str = RecvSkillData(jo); break;
					case DATA_TYPE.USER_LV: str = RecvUserLvData(jo); break;
					case DATA_TYPE.OPERA_SKILL: str = RecvOperaSkillData(jo); break;
					case DATA_TYPE.TIPS: str = RecvTipsData(jo); break;
					case DATA_TYPE.SKILL_PTN: str = RecvSkillPtnData(jo); break;
					case DATA_TYPE.SKILL_SERIF: str = RecvSkillSerifData(jo); break;
					case DATA_TYPE.SERIF: str = RecvSerifData(jo); break;
					case DATA_TYPE.UI_TEXT: str = RecvTextData(jo); break;
					case DATA_TYPE.UI_HELP: str = RecvHelpData(jo); break;
				}
				
				// Each record becomes one line, with its fields separated by the escape character.
				// Multi-line text must already be escaped or quoted by the Recv* builder.
				swTable.WriteLine(str);
				count++;
			}
			
			// ファイルの内容を吐き出して
			swTable.Flush();
			
			// ファイルストリームをクローズ
			swTable.Close();
			// Closing the writer first pushes its buffer through the CryptoStream and closes it,
			// which writes the final padded block; without that block the file would not decrypt.
			encryptStream.Close();
			fileStream.Close();
			// The saved count sizes the table on the next load as count + 1. Example: 40 written
			// lines give a 41-slot array.
			ret = true;
			
			// データ数の保存
			Share.get().save.DataTableNum[(int)type] = count;
		}
		
		return ret;
	}

	/// <summary>ダイアログのopenUrlで使う.</summary>
	void TableReload()
	{
		// Hidden first so Update shows the dialog again if the machine lands in a failure state
		// once more.
		objDialogReload.SetActive(false);

		if (dataState != DATA_STATE.DATA_LOADING_FAILURE)
		{
			// For a required update, the saved URL is opened and the state stays DOWNLOAD_FAILURE,
			// so the dialog reappears on the next frame. When no URL was saved, it falls back to a
			// plain retry.
			if (dataState == DATA_STATE.DOWNLOAD_FAILURE && networkErrorState == 99)
			{
				// ネットワークのパッチ
				if (Share.get().param.updateURL != null && Share.get().param.updateURL != string.Empty)
					Application.OpenURL(Share.get().param.updateURL);
				else
					dataState = dataLastState;
			}
			else
				dataState = dataLastState;
		}
		else
		{
			// 最初からやり直してもらう
			dataState = DATA_STATE.VERSION_CHECK;
			// A missing table triggers a full restart: the state returns to VERSION_CHECK, all
			// saved versions become 0 so every group differs and is rewritten, and the bundle
			// cache is emptied so every bundle downloads again.
			DLCounter = 0;
			Save save = Share.get().save;
			for (int i = 0; i < save.versionCheck.Length; i++)
			{
				save.versionCheck[i] = 0;
			}
			// Persists the zeroed versions so they also hold after a restart of the app.
			Share.get().file.save();
			Caching.CleanCache();
		}
	}

	#region 各テーブルのクリエイト
	/// <summary>
	/// Columns follow the order written by RecvAreaData. Rows are indexed by the race group ID from
	/// column 2, so a later line with the same group replaces an earlier one. int.Parse throws on a
	/// non-numeric column.
	/// </summary>
	void CreateAreaTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				areaTable[id].MapID = int.Parse(data);
				break;
			case 1:
				areaTable[id].AreaID = int.Parse(data);
				break;
			case 2:
				areaTable[id].RaceGroupID = int.Parse(data);
				break;
			case 3:
				areaTable[id].RaceGroupIcon = data;
				break;
			case 4:
				areaTable[id].AreaName = data;
				break;
			case 5:
				areaTable[id].ConditonType = int.Parse(data);
				break;
			case 6:
				areaTable[id].Conditon1 = int.Parse(data);
				break;
			case 7:
				areaTable[id].Conditon2 = int.Parse(data);
				break;
			case 8:
				areaTable[id].Conditon3 = int.Parse(data);
				break;
			case 9:
				areaTable[id].AreaType = int.Parse(data);
				break;
			case 10:
				areaTable[id].WeekType = int.Parse(data);
				break;
		}
	}

	/// <summary>
	/// Rows are stored by line position, starting at slot 0, in the column order of RecvEvolData.
	/// </summary>
	void CreateEvolTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				evolTable[id].BaseMonterID = int.Parse(data);
				break;
			case 1:
				evolTable[id].EvolMonsterID = int.Parse(data);
				break;
			case 2:
				evolTable[id].Gold = int.Parse(data);
				break;
			case 3:
				evolTable[id].Recipe1 = int.Parse(data);
				break;
			case 4:
				evolTable[id].Recipe2 = int.Parse(data);
				break;
			case 5:
				evolTable[id].Recipe3 = int.Parse(data);
				break;
			case 6:
				evolTable[id].Recipe4 = int.Parse(data);
				break;
			case 7:
				evolTable[id].Recipe5 = int.Parse(data);
				break;
			case 8:
				evolTable[id].evolution_01 = int.Parse(data);
				break;
			case 9:
				evolTable[id].evolution_02 = int.Parse(data);
				break;
			case 10:
				evolTable[id].evolution_03 = int.Parse(data);
				break;
		}
	}

	/// <summary>
	/// Rows are indexed by map ID from column 0.
	/// </summary>
	void CreateMapTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				mapTable[id].MapID = int.Parse(data);
				break;
			case 1:
				mapTable[id].MapName = data;
				break;
		}
	}

	/// <summary>
	/// Rows are indexed by mission ID; columns follow RecvMissionData.
	/// </summary>
	void CreateMissionTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				missionTable[id].MissionID = int.Parse(data);
				break;
			case 1:
				missionTable[id].MissionName = data;
				break;
			case 2:
				missionTable[id].MissionDitail = data;
				break;
			case 3:
				missionTable[id].AcquisitionType = int.Parse(data);
				break;
			case 4:
				missionTable[id].AcquisitonNum = int.Parse(data);
				break;
		}
	}

	/// <summary>
	/// Twenty columns in the order of RecvMonsterData. Columns 0 to 14 are integers, and columns 15
	/// to 19 are parsed as floats.
	/// </summary>
	void CreateMonsterTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				monsterTable[id].MonsterID = int.Parse(data);
				break;
			case 1:
				monsterTable[id].MonsterName = data;
				break;
			case 2:
				monsterTable[id].Element = int.Parse(data);
				break;
			case 3:
				monsterTable[id].Rare = int.Parse(data);
				break;
			case 4:
				monsterTable[id].Type = int.Parse(data);
				break;
			case 5:
				monsterTable[id].Cost = int.Parse(data);
				break;
			case 6:
				monsterTable[id].ExpType = int.Parse(data);
				break;
			case 7:
				monsterTable[id].MaxLv = int.Parse(data);
				break;
			case 8:
				monsterTable[id].CompositionExp = int.Parse(data);
				break;
			case 9:
				monsterTable[id].SaleGold = int.Parse(data);
				break;
			case 10:
				monsterTable[id].LifeMin = int.Parse(data);
				break;
			case 11:
				monsterTable[id].LifeMax = int.Parse(data);
				break;
			case 12:
				monsterTable[id].SpeedMin = int.Parse(data);
				break;
			case 13:
				monsterTable[id].SpeedMax = int.Parse(data);
				break;
			case 14:
				monsterTable[id].SkillID = int.Parse(data);
				break;
			case 15:
				// float.Parse uses the current culture, and the matching writer formats the floats
				// with the same culture.
				monsterTable[id].posX = float.Parse(data);
				break;
			case 16:
				monsterTable[id].posY = float.Parse(data);
				break;
			case 17:
				monsterTable[id].rotateZ = float.Parse(data);
				break;
			case 18:
				monsterTable[id].scaleX = float.Parse(data);
				break;
			case 19:
				monsterTable[id].scaleY = float.Parse(data);
				break;
		}
	}

	/// <summary>
	/// Rows are indexed by the level in column 1, so a later row with the same level replaces an
	/// earlier one.
	/// </summary>
	void CreateMonsterLvTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				monsterLvTable[id].EXPType = int.Parse(data);
				break;
			case 1:
				monsterLvTable[id].MonsterLv = int.Parse(data);
				break;
			case 2:
				monsterLvTable[id].TotalEXP = int.Parse(data);
				break;
		}
	}

	/// <summary>
	/// Rows are indexed by operator ID, which GetOperatorData later uses directly as an array
	/// index.
	/// </summary>
	void CreateOperatorTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				operatorTable[id].OperatorID = int.Parse(data);
				break;
			case 1:
				operatorTable[id].OperatorName = data;
				break;
		}
	}

	/// <summary>
	/// Rows are stored by line position. Columns 10 to 20 hold eleven rates, in the order coin1
	/// through booster in RecvPvPData, and go to ChuckerLot[0] to [10].
	/// </summary>
	void CreatePvPTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				pvpTable[id].RaceID = int.Parse(data);
				break;
			case 1:
				pvpTable[id].Title = int.Parse(data);
				break;
			case 2:
				pvpTable[id].Distance = int.Parse(data);
				break;
			case 3:
				pvpTable[id].Milestone = int.Parse(data);
				break;
			case 4:
				pvpTable[id].Point = int.Parse(data);
				break;
			case 5:
				pvpTable[id].BGID1 = int.Parse(data);
				break;
			case 6:
				pvpTable[id].BGID2 = int.Parse(data);
				break;
			case 7:
				pvpTable[id].BGID3 = int.Parse(data);
				break;
			case 8:
				pvpTable[id].PusherID = int.Parse(data);
				break;
			case 9:
				pvpTable[id].RaceCoefficient = float.Parse(data);
				break;
			case 10:
				pvpTable[id].ChuckerLot[0] = int.Parse(data);
				break;
			case 11:
				pvpTable[id].ChuckerLot[1] = int.Parse(data);
				break;
			case 12:
				pvpTable[id].ChuckerLot[2] = int.Parse(data);
				break;
			case 13:
				pvpTable[id].ChuckerLot[3] = int.Parse(data);
				break;
			case 14:
				pvpTable[id].ChuckerLot[4] = int.Parse(data);
				break;
			case 15:
				pvpTable[id].ChuckerLot[5] = int.Parse(data);
				break;
			case 16:
				pvpTable[id].ChuckerLot[6] = int.Parse(data);
				break;
			case 17:
				pvpTable[id].ChuckerLot[7] = int.Parse(data);
				break;
			case 18:
				pvpTable[id].ChuckerLot[8] = int.Parse(data);
				break;
			case 19:
				pvpTable[id].ChuckerLot[9] = int.Parse(data);
				break;
			case 20:
				pvpTable[id].ChuckerLot[10] = int.Parse(data);
				break;
		}
	}

	/// <summary>
	/// Rows are indexed by the race ID in column 2, which GetRaceData uses directly as an array
	/// index.
	/// </summary>
	void CreateRaceTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				raceTable[id].MapID = int.Parse(data);
				break;
			case 1:
				raceTable[id].RaceGroupID = int.Parse(data);
				break;
			case 2:
				raceTable[id].RaceID = int.Parse(data);
				break;
			case 3:
				raceTable[id].RaceName = data;
				break;
			case 4:
				raceTable[id].ConditionType = int.Parse(data);
				break;
			case 5:
				raceTable[id].Condition1 = int.Parse(data);
				break;
			case 6:
				raceTable[id].Condition2 = int.Parse(data);
				break;
			case 7:
				raceTable[id].Condition3 = int.Parse(data);
				break;
			case 8:
				raceTable[id].UseRP = int.Parse(data);
				break;
			case 9:
				raceTable[id].OperatorID = int.Parse(data);
				break;
			case 10:
				raceTable[id].OperaSkillID1 = int.Parse(data);
				break;
			case 11:
				raceTable[id].OperaSkillID2 = int.Parse(data);
				break;
			case 12:
				raceTable[id].OperaSkillID3 = int.Parse(data);
				break;
			case 13:
				raceTable[id].skillPattern = int.Parse(data);
				break;
			case 14:
				raceTable[id].skillNum = int.Parse(data);
				break;
			case 15:
				raceTable[id].TotalDistance = int.Parse(data);
				break;
			case 16:
				raceTable[id].MileStone = int.Parse(data);
				break;
			case 17:
				raceTable[id].Star1 = int.Parse(data);
				break;
			case 18:
				raceTable[id].Star2 = int.Parse(data);
				break;
			case 19:
				raceTable[id].Star3 = int.Parse(data);
				break;
			case 20:
				raceTable[id].BGID1 = int.Parse(data);
				break;
			case 21:
				raceTable[id].BGID2 = int.Parse(data);
				break;
			case 22:
				raceTable[id].BGID3 = int.Parse(data);
				break;
			case 23:
				raceTable[id].PusherID = int.Parse(data);
				break;
		}
	}

	/// <summary>
	/// id is the race type minus one and must be 0 or 1, because the outer array has 2 entries. id2
	/// is the race ID and is checked against the race table length, so out-of-range race IDs are
	/// dropped silently.
	/// </summary>
	void CreateRaceDetailTable(int id, int id2, int index, string data)
	{
        if (raceTable.Length <= id2)
            return;
        switch (index)
		{
			case 0:
				raceDetailTable[id][id2].RaceID = int.Parse(data);
				break;
			case 1:
				raceDetailTable[id][id2].RaceType = int.Parse(data);
				break;
			case 2:
				raceDetailTable[id][id2].AcquisitionGold = int.Parse(data);
				break;
			case 3:
				raceDetailTable[id][id2].AcquisitionEXP = int.Parse(data);
				break;
			case 4:
				// Columns 4 to 8 are the five monster IDs.
				raceDetailTable[id][id2].MonsterID[0] = int.Parse(data);
				break;
			case 5:
				raceDetailTable[id][id2].MonsterID[1] = int.Parse(data);
				break;
			case 6:
				raceDetailTable[id][id2].MonsterID[2] = int.Parse(data);
				break;
			case 7:
				raceDetailTable[id][id2].MonsterID[3] = int.Parse(data);
				break;
			case 8:
				raceDetailTable[id][id2].MonsterID[4] = int.Parse(data);
				break;
			case 9:
				// Columns 9 to 26 are the eighteen rates from RecvRaceDetailData, stored in
				// ChuckerLot[0] to [17].
				raceDetailTable[id][id2].ChuckerLot[0] = int.Parse(data);
				break;
			case 10:
				raceDetailTable[id][id2].ChuckerLot[1] = int.Parse(data);
				break;
			case 11:
				raceDetailTable[id][id2].ChuckerLot[2] = int.Parse(data);
				break;
			case 12:
				raceDetailTable[id][id2].ChuckerLot[3] = int.Parse(data);
				break;
			case 13:
				raceDetailTable[id][id2].ChuckerLot[4] = int.Parse(data);
				break;
			case 14:
				raceDetailTable[id][id2].ChuckerLot[5] = int.Parse(data);
				break;
			case 15:
				raceDetailTable[id][id2].ChuckerLot[6] = int.Parse(data);
				break;
			case 16:
				raceDetailTable[id][id2].ChuckerLot[7] = int.Parse(data);
				break;
			case 17:
				raceDetailTable[id][id2].ChuckerLot[8] = int.Parse(data);
				break;
			case 18:
				raceDetailTable[id][id2].ChuckerLot[9] = int.Parse(data);
				break;
			case 19:
				raceDetailTable[id][id2].ChuckerLot[10] = int.Parse(data);
				break;
			case 20:
				raceDetailTable[id][id2].ChuckerLot[11] = int.Parse(data);
				break;
			case 21:
				raceDetailTable[id][id2].ChuckerLot[12] = int.Parse(data);
				break;
			case 22:
				raceDetailTable[id][id2].ChuckerLot[13] = int.Parse(data);
				break;
			case 23:
				raceDetailTable[id][id2].ChuckerLot[14] = int.Parse(data);
				break;
			case 24:
				raceDetailTable[id][id2].ChuckerLot[15] = int.Parse(data);
				break;
			case 25:
				raceDetailTable[id][id2].ChuckerLot[16] = int.Parse(data);
				break;
			case 26:
				raceDetailTable[id][id2].ChuckerLot[17] = int.Parse(data);
				break;
			case 27:
				// Columns 27 to 70 form four blocks of eleven, one block per RaceAdjust entry (0
				// to 3), each starting at 27, 38, 49 and 60 with the race coefficient.
				raceDetailTable[id][id2].RaceAdjust[0].RaceCoefficient = float.Parse(data);
				break;
			case 28:
				// Within a block, columns are written in the order big win, win, draw, lose, big
				// loss and stored at bonus indices 3, 2, 1, 0, 4. Example: column 31
				// (element_lose1) goes to ElementBonus[0], and column 32 (element_biglose1) goes
				// to ElementBonus[4]. The ChangeBonus columns use the same mapping.
				raceDetailTable[id][id2].RaceAdjust[0].ElementBonus[3] = float.Parse(data);
				break;
			case 29:
				raceDetailTable[id][id2].RaceAdjust[0].ElementBonus[2] = float.Parse(data);
				break;
			case 30:
				raceDetailTable[id][id2].RaceAdjust[0].ElementBonus[1] = float.Parse(data);
				break;
			case 31:
				raceDetailTable[id][id2].RaceAdjust[0].ElementBonus[0] = float.Parse(data);
				break;
			case 32:
				raceDetailTable[id][id2].RaceAdjust[0].ElementBonus[4] = float.Parse(data);
				break;
			case 33:
				raceDetailTable[id][id2].RaceAdjust[0].ChangeBonus[3] = float.Parse(data);
				break;
			case 34:
				raceDetailTable[id][id2].RaceAdjust[0].ChangeBonus[2] = float.Parse(data);
				break;
			case 35:
				raceDetailTable[id][id2].RaceAdjust[0].ChangeBonus[1] = float.Parse(data);
				break;
			case 36:
				raceDetailTable[id][id2].RaceAdjust[0].ChangeBonus[0] = float.Parse(data);
				break;
			case 37:
				raceDetailTable[id][id2].RaceAdjust[0].ChangeBonus[4] = float.Parse(data);
				break;
			case 38:
				raceDetailTable[id][id2].RaceAdjust[1].RaceCoefficient = float.Parse(data);
				break;
			case 39:
				raceDetailTable[id][id2].RaceAdjust[1].ElementBonus[3] = float.Parse(data);
				break;
			case 40:
				raceDetailTable[id][id2].RaceAdjust[1].ElementBonus[2] = float.Parse(data);
				break;
			case 41:
				raceDetailTable[id][id2].RaceAdjust[1].ElementBonus[1] = float.Parse(data);
				break;
			case 42:
				raceDetailTable[id][id2].RaceAdjust[1].ElementBonus[0] = float.Parse(data);
				break;
			case 43:
				raceDetailTable[id][id2].RaceAdjust[1].ElementBonus[4] = float.Parse(data);
				break;
			case 44:
				raceDetailTable[id][id2].RaceAdjust[1].ChangeBonus[3] = float.Parse(data);
				break;
			case 45:
				raceDetailTable[id][id2].RaceAdjust[1].ChangeBonus[2] = float.Parse(data);
				break;
			case 46:
				raceDetailTable[id][id2].RaceAdjust[1].ChangeBonus[1] = float.Parse(data);
				break;
			case 47:
				raceDetailTable[id][id2].RaceAdjust[1].ChangeBonus[0] = float.Parse(data);
				break;
			case 48:
				raceDetailTable[id][id2].RaceAdjust[1].ChangeBonus[4] = float.Parse(data);
				break;
			case 49:
				raceDetailTable[id][id2].RaceAdjust[2].RaceCoefficient = float.Parse(data);
				break;
			case 50:
				raceDetailTable[id][id2].RaceAdjust[2].ElementBonus[3] = float.Parse(data);
				break;
			case 51:
				raceDetailTable[id][id2].RaceAdjust[2].ElementBonus[2] = float.Parse(data);
				break;
			case 52:
				raceDetailTable[id][id2].RaceAdjust[2].ElementBonus[1] = float.Parse(data);
				break;
			case 53:
				raceDetailTable[id][id2].RaceAdjust[2].ElementBonus[0] = float.Parse(data);
				break;
			case 54:
				raceDetailTable[id][id2].RaceAdjust[2].ElementBonus[4] = float.Parse(data);
				break;
			case 55:
				raceDetailTable[id][id2].RaceAdjust[2].ChangeBonus[3] = float.Parse(data);
				break;
			case 56:
				raceDetailTable[id][id2].RaceAdjust[2].ChangeBonus[2] = float.Parse(data);
				break;
			case 57:
				raceDetailTable[id][id2].RaceAdjust[2].ChangeBonus[1] = float.Parse(data);
				break;
			case 58:
				raceDetailTable[id][id2].RaceAdjust[2].ChangeBonus[0] = float.Parse(data);
				break;
			case 59:
				raceDetailTable[id][id2].RaceAdjust[2].ChangeBonus[4] = float.Parse(data);
				break;
			case 60:
				raceDetailTable[id][id2].RaceAdjust[3].RaceCoefficient = float.Parse(data);
				break;
			case 61:
				raceDetailTable[id][id2].RaceAdjust[3].ElementBonus[3] = float.Parse(data);
				break;
			case 62:
				raceDetailTable[id][id2].RaceAdjust[3].ElementBonus[2] = float.Parse(data);
				break;
			case 63:
				raceDetailTable[id][id2].RaceAdjust[3].ElementBonus[1] = float.Parse(data);
				break;
			case 64:
				raceDetailTable[id][id2].RaceAdjust[3].ElementBonus[0] = float.Parse(data);
				break;
			case 65:
				raceDetailTable[id][id2].RaceAdjust[3].ElementBonus[4] = float.Parse(data);
				break;
			case 66:
				raceDetailTable[id][id2].RaceAdjust[3].ChangeBonus[3] = float.Parse(data);
				break;
			case 67:
				raceDetailTable[id][id2].RaceAdjust[3].ChangeBonus[2] = float.Parse(data);
				break;
			case 68:
				raceDetailTable[id][id2].RaceAdjust[3].ChangeBonus[1] = float.Parse(data);
				break;
			case 69:
				raceDetailTable[id][id2].RaceAdjust[3].ChangeBonus[0] = float.Parse(data);
				break;
			case 70:
				raceDetailTable[id][id2].RaceAdjust[3].ChangeBonus[4] = float.Parse(data);
				break;
		}
	}

	void CreateSkillTable(int id, int index, string data)
	{
		// A negative skill ID is clamped to slot 0 rather than throwing on a negative array index.
		if (id < 0)
			id = 0;
		
		switch (index)
		{
			case 0:
				skillTable[id].SkillID = int.Parse(data);
				break;
			case 1:
				skillTable[id].Name = data;
				break;
			case 2:
				skillTable[id].Comment = data;
				break;
			case 3:
				skillTable[id].Calc = int.Parse(data);
				break;
			case 4:
				skillTable[id].time_type = int.Parse(data);
				break;
			case 5:
				skillTable[id].time = int.Parse(data);
				break;
			case 6:
				skillTable[id].argument0 = int.Parse(data);
				break;
			case 7:
				skillTable[id].argument1 = int.Parse(data);
				break;
			case 8:
				skillTable[id].TextureID = int.Parse(data);
				break;
			case 9:
				skillTable[id].coin = int.Parse(data);
				break;
			case 10:
				skillTable[id].btnText = data;
				break;
		}
	}

	/// <summary>
	/// Rows are indexed by level from column 0; columns follow RecvUserLvData.
	/// </summary>
	void CreateUserLvTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				userLvTable[id].UserLv = int.Parse(data);
				break;
			case 1:
				userLvTable[id].NextEXP = int.Parse(data);
				break;
			case 2:
				userLvTable[id].DeckCost = int.Parse(data);
				break;
			case 3:
				userLvTable[id].RacePoint = int.Parse(data);
				break;
			case 4:
				userLvTable[id].Friend = int.Parse(data);
				break;
			case 5:
				userLvTable[id].RewardType1 = int.Parse(data);
				break;
			case 6:
				userLvTable[id].RewardID1 = int.Parse(data);
				break;
			case 7:
				userLvTable[id].RewardQty1 = int.Parse(data);
				break;
			case 8:
				userLvTable[id].RewardType2 = int.Parse(data);
				break;
			case 9:
				userLvTable[id].RewardID2 = int.Parse(data);
				break;
			case 10:
				userLvTable[id].RewardQty2 = int.Parse(data);
				break;
		}
	}

	/// <summary>
	/// Rows are indexed by skill ID, which GetOperatorSkillData uses as an array index.
	/// </summary>
	void CreateOperaSkillTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				operaSkillTable[id].OperaSkillID = int.Parse(data);
				break;
			case 1:
				operaSkillTable[id].Name = data;
				break;
			case 2:
				operaSkillTable[id].AcuatePower = int.Parse(data);
				break;
			case 3:
				operaSkillTable[id].Category = int.Parse(data);
				break;
			case 4:
				operaSkillTable[id].AcuateType = int.Parse(data);
				break;
			case 5:
				operaSkillTable[id].DelayTime = int.Parse(data);
				break;
			case 6:
				operaSkillTable[id].AcuateTimeType = int.Parse(data);
				break;
			case 7:
				operaSkillTable[id].AcuateTime = int.Parse(data);
				break;
			case 8:
				operaSkillTable[id].Description = data;
				break;
			case 9:
				operaSkillTable[id].FuncID = int.Parse(data);
				break;
			case 10:
				operaSkillTable[id].Param1 = int.Parse(data);
				break;
			case 11:
				operaSkillTable[id].Param2 = int.Parse(data);
				break;
		}
	}

	/// <summary>
	/// Rows are indexed by tips ID from column 0.
	/// </summary>
	void CreateTipsTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				tipsTable[id].tipsID = int.Parse(data);
				break;
			case 1:
				tipsTable[id].description = data;
				break;
		}
	}

	/// <summary>
	/// Column 0 is the pattern ID; columns 1 to 3 and 4 to 6 fill the first and second skill arrays
	/// of three each.
	/// </summary>
	void CreateSkillPtnTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				skillPtnTable[id].skillPtnID = int.Parse(data);
				break;
			case 1:
				skillPtnTable[id].firstSkill[0] = int.Parse(data);
				break;
			case 2:
				skillPtnTable[id].firstSkill[1] = int.Parse(data);
				break;
			case 3:
				skillPtnTable[id].firstSkill[2] = int.Parse(data);
				break;
			case 4:
				skillPtnTable[id].secondSkill[0] = int.Parse(data);
				break;
			case 5:
				skillPtnTable[id].secondSkill[1] = int.Parse(data);
				break;
			case 6:
				skillPtnTable[id].secondSkill[2] = int.Parse(data);
				break;
		}
	}

	/// <summary>
	/// Rows are stored by line position; GetSkillSerifData searches them by race and skill.
	/// </summary>
	void CreateSkillSerifTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				skillSerifTable[id].raceID = int.Parse(data);
				break;
			case 1:
				skillSerifTable[id].opeSkillID = int.Parse(data);
				break;
			case 2:
				skillSerifTable[id].serif = data;
				break;
		}
	}

	/// <summary>
	/// Rows are stored by line position. Columns from 3 onward are messages, one per column, with
	/// quotes already stripped by the line-joining step.
	/// </summary>
	void CreateSerifTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				serifTable[id].serifID = int.Parse(data);
				break;
			case 1:
				serifTable[id].raceID = int.Parse(data);
				break;
			case 2:
				serifTable[id].mesType = int.Parse(data);
				break;
			default:
				// Appends to the list the new instance carries, so a row gains as many messages as
				// its line has extra columns.
				serifTable[id].serif.Add(data);
				break;
		}
	}

	/// <summary>
	/// Column 0 is tableID, which is also the row's slot; column 1 is the textID key used by
	/// T_TextIndex.
	/// </summary>
	void CreateTextTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				textTable[id].tableID = int.Parse(data);
				break;
			case 1:
				textTable[id].textID = data;
				break;
			case 2:
				textTable[id].desc = data;
				break;
		}
	}

	void CreateHelpTable(int id, int index, string data)
	{
		switch (index)
		{
			case 0:
				helpTable[id].HelpID = int.Parse(data);
				break;
			case 1:
				// Turns the literal backslash-n written by RecvHelpData back into real line
				// breaks.
				helpTable[id].HelpName = data.Replace("\\n", "\n");
				break;
			case 2:
				helpTable[id].HelpDetail = data.Replace("\\n", "\n");
				break;
		}
	}
	#endregion

	#region 各データの受け取り処理

	/// <summary>
	/// The field order here fixes the column numbers read by CreateAreaTable; adding or moving a
	/// field means changing both methods. There is no trailing separator after the last field.
	/// </summary>
	string RecvAreaData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "map_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "area_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "race_group_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "race_group_icon");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "area_name");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "condition_type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "condition1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "condition2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "condition3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "week");
		return ret;
	}

	/// <summary>
	/// Eleven fields, in the column order read by CreateEvolTable.
	/// </summary>
	string RecvEvolData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "base_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "evol_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "price");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "recipe1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "recipe2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "recipe3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "recipe4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "recipe5");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "evolution_01");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "evolution_02");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "evolution_03");
		return ret;
	}

	string RecvMapData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "map_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "name");
		return ret;
	}

	string RecvMissionData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "mission_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "title");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "description");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "reward_type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "reward_value");
		return ret;
	}

	/// <summary>
	/// Twenty fields; the last five are floats and are read back with float.Parse.
	/// </summary>
	string RecvMonsterData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "monster_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "name");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "element");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "grade");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "cost");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "grow_type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "max_level");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "composition_exp");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "gold");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "life_min");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "life_max");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "speed_min");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "speed_max");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "skill_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "pos_x");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "pos_y");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "pos_z");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "scale_x");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "scale_y");
		return ret;
	}

	string RecvMonsterLvData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "grow_type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "level");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "exp");
		return ret;
	}

	string RecvOperatorData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "operator_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "name");
		return ret;
	}

	/// <summary>
	/// Ten scalar fields followed by eleven rates, matching columns 0 to 20 in CreatePvPTable.
	/// </summary>
	string RecvPvPData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "race_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "min_level");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "distance");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "milestone");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "point");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "bg1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "bg2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "bg3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "pusher_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "race_coefficient");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin1_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin4_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin8_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin10_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin20_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "cube_bronze_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "cube_silver_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "cube_gold_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "capsule_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "skill_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "booster_rate");
		return ret;
	}

	/// <summary>
	/// Twenty-four fields; race_id sits third, and CreatelDataTable reads it from column 2 as the
	/// row index.
	/// </summary>
	string RecvRaceData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "map_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "race_group_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "race_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "name");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "condition_type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "condition1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "condition2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "condition3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "rp");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "operator_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "operator_skill1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "operator_skill2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "operator_skill3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "skill_pattern");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "skill_num");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "distance");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "milestone");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "star_1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "star_2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "star_3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "bg1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "bg2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "bg3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "pusher_id");
		return ret;
	}

	/// <summary>
	/// Seventy-one fields: four base values, five monster IDs, eighteen rates, then four blocks of
	/// eleven floats. CreateRaceDetailTable depends on exactly this order.
	/// </summary>
	string RecvRaceDetailData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "race_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "gold");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "exp");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "monster_id1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "monster_id2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "monster_id3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "monster_id4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "monster_id5");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin1_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin4_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin8_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin10_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin20_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "cube_bronze_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "cube_silver_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "cube_gold_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "capsule_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "skill_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "booster_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "pvp_ticket_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "enchant_01_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "enchant_02_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "enchant_03_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "evolution_01_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "evolution_02_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "evolution_03_rate");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "race_coefficient1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_bigwin1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_win1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_drow1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_lose1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_biglose1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_bigwin1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_win1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_drow1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_lose1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_biglose1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "race_coefficient2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_bigwin2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_win2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_drow2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_lose2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_biglose2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_bigwin2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_win2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_drow2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_lose2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_biglose2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "race_coefficient3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_bigwin3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_win3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_drow3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_lose3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_biglose3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_bigwin3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_win3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_drow3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_lose3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_biglose3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "race_coefficient4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_bigwin4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_win4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_drow4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_lose4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "element_biglose4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_bigwin4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_win4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_drow4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_lose4");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldFloat(jo, "change_biglose4");
		return ret;
	}

	string RecvSkillData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "skill_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "name");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "description");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "actuate_time_type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "actuate_time");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "param1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "param2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "image_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "coin");
		ret += LINE_FEED_CODE_STR;
		// Real newlines are turned into a literal backslash-n so the record stays on one physical
		// line.
		ret += NetUtility.getFieldStrDec(jo, "btnText").Replace("\n", "\\n");
		return ret;
	}

	string RecvUserLvData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "level");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "exp");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "cost");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "rp");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "friend_max");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "reward_type1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "reward_id1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "reward_qty1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "reward_type2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "reward_id2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "reward_qty2");
		return ret;
	}

	string RecvOperaSkillData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "skill_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "name");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "actuate_power");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "category");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "actuate_type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "delay_time");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "actuate_time_type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "actuate_time");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "description");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "effect_type");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "param1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "param2");
		return ret;
	}

	string RecvTipsData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "tips_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "description");
		return ret;
	}

	string RecvSkillPtnData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "pattern_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "first_id1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "first_id2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "first_id3");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "second_id1");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "second_id2");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "second_id3");
		return ret;
	}

	string RecvSkillSerifData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "race_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "skill_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "words");
		return ret;
	}

	string RecvSerifData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "story_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "race_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldInt(jo, "message_type");
		ret += LINE_FEED_CODE_STR;
		
		// Each message becomes its own column after the three fixed ones, so the column count
		// varies per record.
		ArrayList mesList = NetUtility.getFieldArrayDec(jo, "message");
		int meslistCnt = mesList.Count;
		
		foreach (JSONObject mesObj in mesList)
		{
			// Quotes let a message with embedded newlines span several lines; CreatelDataTable
			// joins lines until the quotes balance and then removes them. Example: messages Hi and
			// Go give the fields "Hi" and "Go" after the fixed columns.
			ret += "\"" + mesObj.str + "\"";
			ret += LINE_FEED_CODE_STR;
		}
		// Removes the separator left after the last message, so no empty column follows it.
		ret = ret.TrimEnd(LINE_FEED_CODE_CHAR);
		return ret;
	}


	string RecvTextData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "text_id");
		ret += LINE_FEED_CODE_STR;
		// This column becomes textID, the key that GetString looks up.
		ret += NetUtility.getFieldStrDec(jo, "indexs");
		ret += LINE_FEED_CODE_STR;
		// Escaped to keep the record on one line; GetString turns the literal backslash-n back
		// into newlines.
		ret += NetUtility.getFieldStrDec(jo, "description").Replace("\n", "\\n");
		return ret;
	}

	string RecvHelpData(JSONObject jo)
	{
		string ret = string.Empty;
		ret += NetUtility.getFieldInt(jo, "help_id");
		ret += LINE_FEED_CODE_STR;
		ret += NetUtility.getFieldStrDec(jo, "help_name");
		ret += LINE_FEED_CODE_STR;
		// Only the detail is escaped here, while CreateHelpTable unescapes both name and detail.
		ret += NetUtility.getFieldStrDec(jo, "help_detail").Replace("\n", "\\n");
		return ret;
	}
	#endregion

	#region ゲームに必要なデータを取得
	/// <summary>オペレータ情報を取得</summary>
	public OPERATOR_DATA GetOperatorData(int operaID)
	{
		// Slot 0 and out-of-range IDs return null; slot 0 is the extra entry added by the +1
		// sizing in CreatelDataTable.
		if(operaID > 0 && operaID < operatorTable.Length)
			return operatorTable[operaID];
		else
			return null;
	}

	/// <summary>レース情報を取得</summary>
	public RACE_DATA GetRaceData(int raceID)
	{
		if(raceID > 0 && raceID < raceTable.Length)
			return raceTable[raceID];
		else
			return null;
	}

	/// <summary>オペレータスキル情報を取得</summary>
	public OPERA_SKILL_DATA GetOperatorSkillData(int operaSkillID)
	{
		if (operaSkillID > 0 && operaSkillID < operaSkillTable.Length)
			return operaSkillTable[operaSkillID];
		else
			return null;
	}

	/// <summary>セリフ情報を取得</summary>
	public SERIF_DATA GetSerifData(int raceID, int mesType)
	{
		// Linear search for the first row matching both race and message type.
		int size = serifTable.Length;
		for(int i = 0; i < size; i++)
		{
			if(raceID == serifTable[i].raceID)
			{
				if(mesType == serifTable[i].mesType)
				{
					return serifTable[i];
				}
			}
		}

		// Returns a fresh empty instance instead of null when nothing matches, unlike
		// GetSkillSerifData.
		SERIF_DATA data = new SERIF_DATA();
		return data;
	}

	/// <summary>オペレータスキルセリフ情報を取得</summary>
	public SKILL_SERIF_DATA GetSkillSerifData(int raceID, int skillNum)
	{
		// Linear search for the first row matching both race and skill; null when none matches.
		int size = skillSerifTable.Length;
		for(int i = 0; i < size; i++)
		{
			if(raceID == skillSerifTable[i].raceID)
			{
				if(skillNum == skillSerifTable[i].opeSkillID)
				{
					return skillSerifTable[i];
				}
			}
		}
		return null;
	}

	JSONObject CreateText()
	{
		// Reads a file from a relative path and parses its whole content as JSON; closing the
		// reader also closes the file stream.
		FileStream fs = File.Open("MCR_STRING_TABLE.txt", FileMode.Open);
		StreamReader sr = new StreamReader(fs);
		
		JSONObject json = new JSONObject(sr.ReadToEnd());
		sr.Close();

		return json;
	}

	JSONObject CreateHelpText()
	{
		// Same pattern as CreateText, for a different file.
		FileStream fs = File.Open("HelpTable01.txt", FileMode.Open);
		StreamReader sr = new StreamReader(fs);
		
		JSONObject json = new JSONObject(sr.ReadToEnd());
		sr.Close();
		
		return json;
	}

	/// <summary>
	/// テキスト取得 string textIndex  
	/// </summary>
	/// <returns><c>string</c>.</returns>
	/// <param name="textIndex">Text index.</param>
	public string GetString(string textIndex)
	{
		// Looks up the row by textID through the index built after the text table loads; an
		// unknown key gives an empty string.
		if (T_TextIndex.ContainsKey(textIndex))
		{
			int id = T_TextIndex[textIndex];
			// Turns the literal backslash-n written by RecvTextData back into real line breaks.
			string desc = textTable[id].desc.Replace("\\n", "\n");
			return desc;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// テキスト取得
	/// データ一個を中のテキストと持っているデータにぶっこむ
	/// </summary>
	/// <returns><c>string</c>.</returns>
	/// <param name="textIndex">Text index.</param>
	public string GetString(string textIndex, string data1)
	{
		if (T_TextIndex.ContainsKey(textIndex))
		{
			int id = T_TextIndex[textIndex];
			string desc = textTable[id].desc.Replace("\\n", "\n");
			// Every occurrence of [D1] is replaced. Example: "Get [D1] coins" with "5" gives "Get
			// 5 coins".
			desc = desc.Replace("[D1]", data1);
			return desc;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// テキスト取得
	/// データ二個を中のテキストと持っているデータにぶっこむ
	/// </summary>
	/// <returns><c>string</c>.</returns>
	/// <param name="textIndex">Text index.</param>
	public string GetString(string textIndex, string data1, string data2)
	{
		if (T_TextIndex.ContainsKey(textIndex))
		{
			int id = T_TextIndex[textIndex];
			string desc = textTable[id].desc.Replace("\\n", "\n");
			// [D1] is replaced before [D2], so a data1 value that itself contains [D2] is also
			// replaced by data2.
			desc = desc.Replace("[D1]", data1);
			desc = desc.Replace("[D2]", data2);
			return desc;
		}
		return string.Empty;
	}
	
	/// <summary>
	/// 言語に応じて取得したい文字列を取得する.
	/// </summary>
	/// <returns>The field string dec_, lang "Kor".</returns>
	/// <param name="jo">Jo.</param>
	/// <param name="fieldName">Field name.</param>
	public string getFieldStrDec_Lang(JSONObject jo, string fieldName)
	{
		string ret = null;
		
		// Appends a language suffix to the field name. Example: field "title" with KOR reads
		// "titleKor".
		switch(Share.get().CurrentLanguage)
		{
			case Share.LanguageCode.KOR:
				ret = NetUtility.getFieldStrDec(jo, fieldName + "Kor");
				break;
			case Share.LanguageCode.ENG:
				ret = NetUtility.getFieldStrDec(jo, fieldName + "Eng");
				break;
			case Share.LanguageCode.JPN:
				ret = NetUtility.getFieldStrDec(jo, fieldName + "Jpn");
				break;
			// Any other language falls back to the English field.
			default:
				ret = NetUtility.getFieldStrDec(jo, fieldName + "Eng");
				break;
		}

		return ret;
	}
	
	/// <summary>
	/// コンフィグデータ配置.
	/// </summary>
	public void InitConfigData()
	{
		// Empties the config map before a fresh set is added through SetConfigData.
		T_Config.Clear();
	}
	
	/// <summary>
	/// コンフィグデータ配置.
	/// </summary>
	/// <param name="json">Json.</param>
	public void SetConfigData(JSONObject json)
	{
		// A null input is ignored and the existing entries are kept.
		if (json == null)
			return;
		
		foreach(JSONObject jo in json.list)
		{
			// JSON nulls in the list are skipped.
			if (jo.ToString() == "null")
				continue;
			
			string key = NetUtility.getFieldStr(jo, "cfg_key");
			string value = NetUtility.getFieldStr(jo, "cfg_value");

			// Empty or null keys and values are dropped, and the first value stored for a key
			// wins; later duplicates are ignored.
			if(key != string.Empty && key != null && value != string.Empty && value != null
			   && !T_Config.ContainsKey(key))
			{
				T_Config.Add(key, value);
			}
		}
	}
	
	/// <summary>
	/// コンフィグデータ取得.
	/// </summary>
	/// <returns>The config data.</returns>
	/// <param name="configKey">Config key.</param>
	public string GetConfigData(string configKey)
	{
		if (T_Config.ContainsKey(configKey))
		{
			// A missing key gives an empty string, which the typed getters below turn into 0.
			return T_Config[configKey];
		}
		return string.Empty;
	}
	
	/// <summary>
	/// コンフィグデータ取得int.
	/// </summary>
	/// <returns>The config data_ int.</returns>
	/// <param name="configKey">Config key.</param>
	public int GetConfigData_Int(string configKey)
	{
		// Returns 0 for a missing or empty key; a value that is not an integer makes int.Parse
		// throw.
		string buf = GetConfigData(configKey);
		if (buf == string.Empty)
			return 0;
		return int.Parse(buf);
	}
	
	/// <summary>
	/// コンフィグデータ取得float.
	/// </summary>
	/// <returns>The config data_ float.</returns>
	/// <param name="configKey">Config key.</param>
	public float GetConfigData_Float(string configKey)
	{
		string buf = GetConfigData(configKey);
		if (buf == string.Empty)
			return 0;
		// float.Parse uses the current culture, so the decimal separator in the stored value must
		// match it.
		return float.Parse(buf);
	}
	
	/// <summary>
	/// コンフィグデータを消す.
	/// </summary>
	/// <param name="configKey">Config key.</param>
	public void RemoveConfigData(string configKey)
	{
		// Removing a missing key does nothing.
		if (T_Config.ContainsKey(configKey))
		{
			T_Config.Remove(configKey);
		}
	}
	#endregion
}
