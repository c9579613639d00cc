/*
 * Runs the monster evolution screen. A main list of owned cards opens a before/after comparison
 * panel, which sends an evolve request and plays the evolution sequence. init builds the list
 * through SetMainMenu. Picking an eligible card runs SetMonsterInfo, which fills both panels,
 * stores the stone needs and gold price, and slides the panels across. ButtonEvolution checks gold
 * and stones against that stored state, then sends the request. ResponseEvolutionNew applies the
 * result and starts a fade. The fade chains SinkaObjLoad, then AfterSinka, then DeleteGathaObj
 * through callbacks passed by method name. Input is blocked with SetCollider(false) while a
 * dialog, request or animation is in progress.
 */
using UnityEngine;
using System.Collections;
public class MenuMonster_evolution : BasePage
{

	/// <summary>
	/// Sub-page state read by backButton to choose what the back action does; backButton takes no
	/// action for NONE and RESULT.
	/// </summary>
	public enum EVOLUTION_PAGE
	{
		NONE,
		MAIN,
		EVOLUTION,
		RESULT,
	};
	/// <summary>
	/// Shared screen and dialog references, filled in InitMenuData, so init must run before any
	/// button or back handler.
	/// </summary>
	private MenuMonster	_monster;
	private Dialog		_dialog;
	private DialogMonster _dialogMonster;

	private GameObject	_mainMenu;
	private GameObject _evolutionStonMenu;
	private Zukan		_mainMonsterCardList;

	/// <summary>
	/// Per-refresh copies of the owned cards handed to the Zukan list; SetMainMenu clears and
	/// refills it each time.
	/// </summary>
	private ArrayList	_mainMonsterData = new ArrayList();

	private GameObject _evolutionMenu;
	private GameObject _targetMonsterMenu;
	private GameObject _evolutionMonsterMenu;
	private GameObject _materialMenu;
	
	// 進化パネル用
	private UITexture _targetMonsterTexture;
	private UITexture _evolutionMonsterTexture;
	/// <summary>
	/// Scale captured in Awake and put back after every setCardTexture call on the after-evolution
	/// texture, so the texture always returns to its authored size.
	/// </summary>
	private Vector3 _evolutionMonsterTextureScale;
	/// <summary>
	/// Eight value labels per panel, in the order level, max level, rare, speed, life, cost, skill
	/// name, skill description; SetMonsterInfo writes them by these indices.
	/// </summary>
	private UILabel[] _targetMonsterInfo = new UILabel[8];
	private UILabel _labelEvolutionStone1;
	private UILabel _labelEvolutionStone2;
	private UILabel _labelEvolutionStone3;
	private UILabel _labelEvolutionPrice;
	/// <summary>
	/// Results of GetComponentsInChildren, which also returns group_rare's own transform at index
	/// 0, so the rarity loops count from that parent.
	/// </summary>
	private Transform[] _targetRare;
	private Transform[] _evolutionRare;
	private UILabel[] _evolutionMonsterInfo = new UILabel[8];
	
	private bool _isMainCreate = false;
	/// <summary>
	/// Holds the selected card's serial id (drag.tagTmp), not a list position; ResponseEvolutionNew
	/// compares it with serialId.
	/// </summary>
	private long _targetMonsterIndex;
	private int _targetMonsterId;
	private int _evolutionMonsterId;
	private int _useEvolutionStone1;
	private int _useEvolutionStone2;
	private int _useEvolutionStone3;
	/// <summary>
	/// Stone counts required by the chosen evolution, set in SetMaterialInfo and compared by
	/// IsPossibleEvolution.
	/// </summary>
	private int _needEvolutionStone1;
	private int _needEvolutionStone2;
	private int _needEvolutionStone3;
	/// <summary>
	/// Gold price of the chosen evolution, set in SetEvolutionPrice and used both for the pre-check
	/// and for the local deduction after success.
	/// </summary>
	private int _useEvolutionPrice;
	/// <summary>
	/// Debounce flag for the Android back key; it is set when a press is handled and cleared 0.5 s
	/// later by AndroidBackKeyInit.
	/// </summary>
	private bool androidBackKey = false;

	private FadeOut _fadeOut;
	/// <summary>
	/// Instance of the evolution prefab, alive from SinkaObjLoad until DeleteGathaObj destroys it.
	/// </summary>
	private GameObject _evolutionObject;

	public EVOLUTION_PAGE _currentPage = EVOLUTION_PAGE.NONE;
	public int _maxEvolutionStone1 = 0;
	public int _maxEvolutionStone2 = 0;
	public int _maxEvolutionStone3 = 0;

	void Awake()
	{
		// GetComponentInChildren<Transform>() returns this object's own transform first, and
		// enumerating a Transform yields its direct children, so only top-level child names are
		// matched here.
		foreach (Transform tr in gameObject.GetComponentInChildren<Transform>()) {
			switch (tr.name) {
				case "main_menu" :
					_mainMenu = tr.gameObject;
					_mainMonsterCardList = tr.gameObject.GetComponent<Zukan>();
					_mainMonsterCardList.awake();
					break;
				case "evolution_menu":
					
					_evolutionMenu = tr.gameObject;
					// WindowBeforeInfo
					_targetMonsterMenu = tr.FindChild("window_before_info").gameObject;
					// WindowAfterInfo
					_evolutionMonsterMenu = tr.FindChild("window_after_info").gameObject;
					// WindowMaterialInfo
					_materialMenu = tr.FindChild("window_material_info").gameObject;
					
					// The child names here must match the prefab hierarchy exactly; a missing
					// child makes FindChild return null and the chained GetComponent throws during
					// Awake.
					_targetMonsterInfo[0] = _targetMonsterMenu.transform.FindChild("label_value_level").GetComponent<UILabel>();
					_targetMonsterInfo[1] = _targetMonsterMenu.transform.FindChild("label_value_maxlevel").GetComponent<UILabel>();
					_targetMonsterInfo[2] = _targetMonsterMenu.transform.FindChild("label_value_rare").GetComponent<UILabel>();
					_targetMonsterInfo[3] = _targetMonsterMenu.transform.FindChild("label_value_speed").GetComponent<UILabel>();
					_targetMonsterInfo[4] = _targetMonsterMenu.transform.FindChild("label_value_life").GetComponent<UILabel>();
					_targetMonsterInfo[5] = _targetMonsterMenu.transform.FindChild("label_value_cost").GetComponent<UILabel>();
					_targetMonsterInfo[6] = _targetMonsterMenu.transform.FindChild("label_value_skillname").GetComponent<UILabel>();
					_targetMonsterInfo[7] = _targetMonsterMenu.transform.FindChild("label_value_skilldesc").GetComponent<UILabel>();
					_targetMonsterTexture = _targetMonsterMenu.transform.FindChild("texture_monster").GetComponent<UITexture>();
					// Rarity icons are captured as transforms so SetMonsterInfo can toggle them
					// individually.
					_targetRare = _targetMonsterMenu.transform.FindChild("group_rare").gameObject.GetComponentsInChildren<Transform>();

					_evolutionMonsterInfo[0] = _evolutionMonsterMenu.transform.FindChild("label_value_level").GetComponent<UILabel>();
					_evolutionMonsterInfo[1] = _evolutionMonsterMenu.transform.FindChild("label_value_maxlevel").GetComponent<UILabel>();
					_evolutionMonsterInfo[2] = _evolutionMonsterMenu.transform.FindChild("label_value_rare").GetComponent<UILabel>();
					_evolutionMonsterInfo[3] = _evolutionMonsterMenu.transform.FindChild("label_value_speed").GetComponent<UILabel>();
					_evolutionMonsterInfo[4] = _evolutionMonsterMenu.transform.FindChild("label_value_life").GetComponent<UILabel>();
					_evolutionMonsterInfo[5] = _evolutionMonsterMenu.transform.FindChild("label_value_cost").GetComponent<UILabel>();
					_evolutionMonsterInfo[6] = _evolutionMonsterMenu.transform.FindChild("label_value_skillname").GetComponent<UILabel>();
					_evolutionMonsterInfo[7] = _evolutionMonsterMenu.transform.FindChild("label_value_skilldesc").GetComponent<UILabel>();
					_evolutionMonsterTexture = _evolutionMonsterMenu.transform.FindChild("texture_monster").GetComponent<UITexture>();
					// Capture before any texture is assigned, so later scale resets restore the
					// prefab's authored scale.
					_evolutionMonsterTextureScale = _evolutionMonsterTexture.transform.localScale;
					_evolutionRare = _evolutionMonsterMenu.transform.FindChild("group_rare").gameObject.GetComponentsInChildren<Transform>();

					// Each material label sits one level below its window, so the window and then
					// the label are looked up by name.
					_labelEvolutionStone1 = _materialMenu.transform.FindChild("window_evolution_stone01").FindChild("label_value_evloution_stone01").GetComponent<UILabel>();
					_labelEvolutionStone2 = _materialMenu.transform.FindChild("window_evolution_stone02").FindChild("label_value_evloution_stone02").GetComponent<UILabel>();
					_labelEvolutionStone3 = _materialMenu.transform.FindChild("window_evolution_stone03").FindChild("label_value_evloution_stone03").GetComponent<UILabel>();
					_labelEvolutionPrice = _materialMenu.transform.FindChild("window_evolution_price").FindChild("label_value_name").GetComponent<UILabel>();
					break;

				case "result_menu":
					break;
			}
		}
		// StartMenuをすべて隠す
		_mainMenu.SetActive(false);
		// Both panels start hidden; InitMainMenu shows the main one when the page is entered.
		_evolutionMenu.SetActive(false);

	}

	/// <summary>
	/// Back-key handling is gated on the page manager reporting page 2 and the saved tutorial flag
	/// equalling 100. An open common dialog takes priority, then the monster dialog, and only then
	/// the page-level back action.
	/// </summary>
	void Update()
	{
		// Android専用の処理（Escキーで戻る）
		if ( Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape) )
		{
			// チュートリアル中は戻らない
			if ( androidBackKey == false && Utility.monster().pageMgr().getPage() == 2 && Share.get().save.tutorialFlg == 100 )
			{
				// 共通ダイアログ
				if ( _dialog != null && _dialog.gameObject.activeSelf == true )
				{
					// Pressing back imitates a tap on the dialog's cancel button by sending the
					// button's configured UIButtonMessage function to its target.
					string functionName = Utility.dialog().cancel().GetComponent<UIButtonMessage>().functionName;
					GameObject target = Utility.dialog().cancel().GetComponent<UIButtonMessage>().target;
					if ( target != null )
					{
						target.SendMessage(functionName, Utility.dialog().cancel());
					}
					androidBackKey = true;
					// Blocks repeated key-ups for half a second, so one press cannot trigger
					// several close or back actions.
					Invoke("AndroidBackKeyInit", 0.5f);
				}
				// モンスターダイアログ
				else if ( _dialogMonster != null && _dialogMonster.gameObject.activeSelf == true )
				{
					string functionName = Utility.dialogMonster().cancel().GetComponent<UIButtonMessage>().functionName;
					GameObject target = Utility.dialogMonster().cancel().GetComponent<UIButtonMessage>().target;
					if ( target != null )
					{
						target.SendMessage(functionName, Utility.dialogMonster().cancel());
					}
					androidBackKey = true;
					Invoke("AndroidBackKeyInit", 0.5f);
				}
				// モンスターダイアログが表示されていない
				else
				{
					// The flag is set before backButton runs, so a second press within 0.5 s
					// cannot start another page transition.
					androidBackKey = true;
					Invoke("AndroidBackKeyInit", 0.5f);
					backButton();
				}
			}
		}
	}
	/// <summary>
	/// Invoke target named by string in Update, so renaming it breaks the debounce reset.
	/// </summary>
	private void AndroidBackKeyInit()
	{
		androidBackKey = false;
	}

	/// <summary>
	/// Entry point for the page: references first, then static texts, then the list. InitMainMenu
	/// depends on _monster and the menus set up in the earlier steps.
	/// </summary>
	override public void init()
	{
		// 初期データ作成
		InitSystemData();

		// メニューの初期化
		InitMenuData();

		// テキスト
		InitConstText();
		
		// メイン画面の初期化
		InitMainMenu();
	}

	/// <summary>
	/// Runs after init; colliders are turned on here, so the page accepts taps only once setup has
	/// finished.
	/// </summary>
	override public void didInit()
	{
		// コライダーを有効にする
		SetCollider(true);


	}

	/// <summary>
	/// Undoes the header and button changes made in InitMenuData and SetMainMenu when the page is
	/// left.
	/// </summary>
	override public void exit()
	{
		// モンスター画面を下げる
		_monster.dispObjMoveDown();
		
		// 戻るボタン
		_monster.setBackButton (false, this.gameObject, "backButton");
		// ソートボタン
		_monster.setSortButton(false, this.gameObject, "sortButton");
	}

	private void InitSystemData()
	{
	}

	/// <summary>
	/// Fetches the shared monster screen and dialogs. It shows the back button wired to backButton
	/// and reads the MAX_METERIAL config, then hides both panels again so every entry starts from a
	/// known state.
	/// </summary>
	private void InitMenuData()
	{
		// モンスター参照
		_monster = Utility.monster();
		_monster.dispObjMoveDown();
		_monster.setPageTitleName(true, 2);
		// 戻るボタン
		_monster.setBackButton(true, this.gameObject, "backButton");
		// ダイアログ参照
		_dialog = Utility.dialog();
		_dialogMonster = Utility.dialogMonster();
		// フッター・ヘッダー参照
		Utility.tab().headerMoveUp();


		// These three maximums are read here but are not used by the logic shown in this class.
		_maxEvolutionStone1 = Share.get().dataTableManager.GetConfigData_Int("MAX_METERIAL");
		_maxEvolutionStone2 = Share.get().dataTableManager.GetConfigData_Int("MAX_METERIAL");
		_maxEvolutionStone3 = Share.get().dataTableManager.GetConfigData_Int("MAX_METERIAL");

		ClearEvolutionStone();

		_mainMenu.SetActive(false);
		_evolutionMenu.SetActive(false);
	}

	/// <summary>
	/// Fills the fixed captions from the string table, with the same keys for the before and after
	/// panels, plus the evolve button text.
	/// </summary>
	private void InitConstText()
	{
		_targetMonsterMenu.transform.FindChild("label_const_level").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_sort01");
		_targetMonsterMenu.transform.FindChild("label_const_maxlevel").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_num_a_maxlv");
		_targetMonsterMenu.transform.FindChild("label_const_rare").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_num_a_rare");
		_targetMonsterMenu.transform.FindChild("label_const_speed").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_sort02");
		_targetMonsterMenu.transform.FindChild("label_const_life").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_sort03");
		_targetMonsterMenu.transform.FindChild("label_const_cost").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_sort04");
		// The skill-name value label is given a caption here, but SetMonsterInfo overwrites it
		// with the real skill name when a card is chosen.
		_targetMonsterMenu.transform.FindChild("label_value_skillname").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONSTER_TYPE06");

		_evolutionMonsterMenu.transform.FindChild("label_const_level").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_sort01");
		_evolutionMonsterMenu.transform.FindChild("label_const_maxlevel").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_num_a_maxlv");
		_evolutionMonsterMenu.transform.FindChild("label_const_rare").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_num_a_rare");
		_evolutionMonsterMenu.transform.FindChild("label_const_speed").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_sort02");
		_evolutionMonsterMenu.transform.FindChild("label_const_life").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_sort03");
		_evolutionMonsterMenu.transform.FindChild("label_const_cost").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_sort04");
		_evolutionMonsterMenu.transform.FindChild("label_value_skillname").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONSTER_TYPE06");


		_evolutionMenu.transform.FindChild("button_evolution").FindChild("label_evolution").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_btn_sinka");
	}
	
	/// <summary>
	/// Shows the list page; the Zukan list is created once per component lifetime, because
	/// _isMainCreate stays true across later inits.
	/// </summary>
	private void InitMainMenu()
	{
		// メニューの表示
		_mainMenu.SetActive(true);

		// NewCreate(3) runs only on the first entry, while ClearOldMonsterSerialId and SetMainMenu
		// run on every entry to refresh the state.
		if (!_isMainCreate) {

			// 所持モンスターリストの有効化
			_mainMonsterCardList.NewCreate(3);
			_isMainCreate = true;
		}

		// 所持モンスターの状態をクリア
		_mainMonsterCardList.ClearOldMonsterSerialId();

		// メニューデータの作成
		SetMainMenu();
	}

	/// <summary>
	/// Resets the three use counters; InitMenuData calls it on each page entry.
	/// </summary>
	private void ClearEvolutionStone()
	{
		_useEvolutionStone1 = 0;
		_useEvolutionStone2 = 0;
		_useEvolutionStone3 = 0;
	}

	/// <summary>
	/// Toggles box colliders on the footer, on this page's children and on the monster screen's
	/// buttons together. Passing false therefore blocks all taps while a dialog, request or
	/// animation is in progress.
	/// </summary>
	private void SetCollider(bool isActive)
	{
		// コライダーの切り替え
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), isActive);
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, isActive);
		_monster.setButtonCollider(isActive);
	}

	/// <summary>
	/// Rebuilds the list data and the stone counts, and resets the page to MAIN. It runs on entry
	/// and again whenever the evolution panel slides back.
	/// </summary>
	private void SetMainMenu()
	{
		// メニュー名
		SetEvolutionPage(EVOLUTION_PAGE.MAIN);

		// ソートボタン
		_monster.setSortButton(true, _mainMenu, "sortButton");

		// Cleared first so that repeated refreshes do not append duplicates.
		_mainMonsterData.Clear();

		// 所持モンスターデータをここで取得しておく
		for (int index = 0; index < Utility.monsterCardCount(); index++) {
			// Each entry is a new MonsterCard carrying only serialId, id and exp from the owned
			// card; setMonsterData then derives the remaining fields from id and exp.
			MonsterCard tmpMonster = new MonsterCard();
			
			// モンスター情報のセット
			MonsterCard monster = Utility.getMonsterCard(index);
			tmpMonster.clear();
			
			tmpMonster.serialId = monster.serialId;		// シリアル番号
			tmpMonster.id = monster.id;					// モンスターID
			tmpMonster.exp = monster.exp;				// 経験値
			
			Utility.setMonsterData(tmpMonster, tmpMonster.id, tmpMonster.exp);	// 詳細情報をセット
			
			_mainMonsterData.Add(tmpMonster);
			

			
		}

		// Refreshes the owned-stone header so counts changed by a finished evolution are shown.
		SetEvolutionStone();

		// モンスター状態のセット
		_mainMonsterCardList.SetEvolution();
		// SetEvolution puts the list into its evolution mode before setUp receives the freshly
		// built data.
		_mainMonsterCardList.setUp(_mainMonsterData, Utility.monsterCardCount(), false);
	}

	/// <summary>
	/// Writes "owned / max" for each stone type. For example, 4 owned with a MAX_METERIAL value of
	/// 99 shows "4 / 99".
	/// </summary>
	public void SetEvolutionStone()
	{
		string stone1 = Share.get().param.user.evolutionStone1.ToString() + " / " + Share.get().dataTableManager.GetConfigData("MAX_METERIAL");
		string stone2 = Share.get().param.user.evolutionStone2.ToString() + " / " + Share.get().dataTableManager.GetConfigData("MAX_METERIAL");
		string stone3 = Share.get().param.user.evolutionStone3.ToString() + " / " + Share.get().dataTableManager.GetConfigData("MAX_METERIAL");
		_mainMenu.transform.FindChild("window_evolution_stone").FindChild("evolution_stone01").FindChild("label_stone01_value").GetComponent<UILabel>().text = stone1;
		_mainMenu.transform.FindChild("window_evolution_stone").FindChild("evolution_stone02").FindChild("label_stone02_value").GetComponent<UILabel>().text = stone2;
		_mainMenu.transform.FindChild("window_evolution_stone").FindChild("evolution_stone03").FindChild("label_stone03_value").GetComponent<UILabel>().text = stone3;
	}

	/// <summary>
	/// Only records the state; no panels are moved here.
	/// </summary>
	public void SetEvolutionPage(EVOLUTION_PAGE setPage)
	{
		_currentPage = setPage;
	}

	public EVOLUTION_PAGE GetEvolutionPage()
	{
		return _currentPage;
	}

	/// <summary>
	/// Plays the cancel sound, then acts on the current sub-page. On MAIN it leaves for the monster
	/// page and disables the buttons; on EVOLUTION it slides back to the list.
	/// </summary>
	private void backButton()
	{	
		Utility.se(global::SoundControl_menu.SOUND_LIST_SE.NO_005);

		switch (_currentPage) {
			case EVOLUTION_PAGE.NONE:
				break;
				
			case EVOLUTION_PAGE.MAIN:
				// ページを[NONE]に設定
				SetEvolutionPage(EVOLUTION_PAGE.NONE);
				// モンスター管理に戻る
				_monster.pageMgr().moveRight(0, 2);
				// ボタン押下処理を無効にする
				_monster.setButtonCollider(false);
				break;
				
			// MoveCenterFromLeft also calls SetMainMenu, which sets the page back to MAIN.
			case EVOLUTION_PAGE.EVOLUTION:	//　進化
				MoveCenterFromLeft(_evolutionMenu, _mainMenu, "MoveOutEvolution");
				break;
				
			case EVOLUTION_PAGE.RESULT:
				break;
		};
	}

	/// <summary>
	/// Callback named "ButtonDialog" in the dialog open calls; it closes the common dialog and
	/// restores input.
	/// </summary>
	private void ButtonDialog(GameObject obj)
	{
		// メニューダイアログを閉じる
		_dialog.close();
		
		// ボタン押下処理を有効にする
		SetCollider(true);
	}
	
	private void ButtonDialogMonster(GameObject obj)
	{
		// メニューダイアログを閉じる
		_dialogMonster.close();
		
		// ボタン押下処理を有効にする
		SetCollider(true);
	}

	/// <summary>
	/// Handler for a tapped list card. It exits early for LOCK or PRIVATE slots, Type 2 monsters,
	/// cards whose evolveFlag is false and cards below their table MaxLv. Only the remaining cards
	/// open the evolution panel.
	/// </summary>
	public void ButtonSelectTargetMonster(GameObject obj)
	{
		// 進化モンスター
		TestDrag drag = obj.GetComponent("TestDrag") as TestDrag;
		// drag.tagTmp carries the card's serial id, which findMonsterCard resolves to the owned
		// card.
		if (drag.tagZ == SLOT_TYPE.LOCK || drag.tagZ == SLOT_TYPE.PRIVATE) {
			return;
		} else {
			MonsterCard monsterCard = Utility.findMonsterCard(drag.tagTmp);
			MONSTER_DATA monsterData  = Share.get().dataTableManager.monsterTable[monsterCard.id];
			// Example: a card at level 29 with MaxLv 30 is ignored; at level 30 it passes,
			// provided evolveFlag is set and Type is not 2.
			if (monsterData.Type == 2 || !monsterCard.evolveFlag || monsterCard.level < monsterData.MaxLv) {
				return;
			}
		}
		// The serial id is stored before SetMonsterInfo so later handlers and the network request
		// target the same card.
		_targetMonsterIndex = drag.tagTmp;
		SetMonsterInfo(_targetMonsterIndex);
		SetEvolutionPage(EVOLUTION_PAGE.EVOLUTION);

		// ソートボタン
		_monster.setSortButton(false, gameObject, "sortButton");
	}

	/// <summary>
	/// Opens the detail dialog for the pre-evolution card at its current level, and disables input
	/// until ButtonDialogMonster closes the dialog.
	/// </summary>
	public void ButtonTargetMonsterCard()
	{
		// モンスター詳細ダイアログ
		_dialogMonster.open(string.Empty, string.Empty, gameObject, "ButtonDialogMonster");
		Utility.monsterDialogParam(_dialogMonster, _targetMonsterId, Utility.findMonsterCard(_targetMonsterIndex).level);
		SetCollider(false);
	}
	
	/// <summary>
	/// Shows the evolved form at level 1, matching the level used for its stats in SetMonsterInfo.
	/// </summary>
	public void ButtonEvolutionMonsterCard()
	{
		// モンスター詳細ダイアログ
		_dialogMonster.open(string.Empty, string.Empty, gameObject, "ButtonDialogMonster");
		Utility.monsterDialogParam(_dialogMonster, _evolutionMonsterId, 1);
		SetCollider(false);
	}
	
	/// <summary>
	/// Checks gold first and stones second, so a player short of both sees only the gold warning
	/// (EVOLUTION_POPUP02). Only when both checks pass is the connecting dialog opened and the
	/// request sent.
	/// </summary>
	private void ButtonEvolution()
	{

		if (_useEvolutionPrice <= Share.get().param.user.gold) {
			if (IsPossibleEvolution()) {
				SetCollider(false);
				_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), gameObject, "ButtonDialog", Dialog.Label.none, Dialog.Pivot.Center);
				// The reply arrives at ResponseEvolutionNew through its name string; input stays
				// disabled until that handler re-enables it.
				NetUtility.sendMonsterNewEvolve(gameObject, "ResponseEvolutionNew", _targetMonsterIndex);		// 新進化
				// SE
				Utility.se(global::SoundControl_menu.SOUND_LIST_SE.NO_004);

			} else {
				SetCollider(false);
				_dialog.open("(code)Warning", Share.get().dataTableManager.GetString("EVOLUTION_POPUP01"), base.gameObject, "ButtonDialog", Dialog.Label.ok, Dialog.Pivot.Center);
			}
		} else {
			SetCollider(false);
			_dialog.open("(code)Warning", Share.get().dataTableManager.GetString("EVOLUTION_POPUP02"), base.gameObject, "ButtonDialog", Dialog.Label.ok, Dialog.Pivot.Center);
		}
	}

	/// <summary>
	/// Each of the three needs must be covered. Example: needs 2/0/1 with owned 2/5/0 fails on the
	/// third stone.
	/// </summary>
	private bool IsPossibleEvolution()
	{
		if (_needEvolutionStone1 <= Share.get().param.user.evolutionStone1 && _needEvolutionStone2 <= Share.get().param.user.evolutionStone2 && _needEvolutionStone3 <= Share.get().param.user.evolutionStone3) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Handles the evolve reply and runs only when the request succeeded. On success it takes the
	/// stone counts from the server, deducts gold locally, adds the returned monster, removes the
	/// consumed card, then starts the fade that leads into the evolution animation.
	/// </summary>
	private void ResponseEvolutionNew()
	{
		RaldanoNetwork network = Share.get().network;

		// 送信結果
		if (network.getStatus() == RaldanoNetwork.REQUEST_STATE_SUCCESS) {
			
			// JSON形式文字列取得
			JSONObject root = new JSONObject(network.textUTF8());
			// The status code in the JSON body selects between the success path and the error
			// dialog.
			int status = NetUtility.getStatus(root);
			switch (status) {
				case WebDefine.STATUS_SUCCESS:
					// モンスター情報追加
					JSONObject fieldMonster;
					int evolutionMonsterId = 0;

					// 素材の消費
					Share.get().param.user.evolutionStone1 = NetUtility.getFieldInt(root, "evolution_01");
					// Stone counts are overwritten with the server's values rather than reduced
					// locally, so the client cannot drift from the server.
					Share.get().param.user.evolutionStone2 = NetUtility.getFieldInt(root, "evolution_02");
					Share.get().param.user.evolutionStone3 = NetUtility.getFieldInt(root, "evolution_03");

					// 支払いのお金
					Share.get().param.user.gold = Share.get().param.user.gold - _useEvolutionPrice;
					// Gold is floored at zero. Example: 500 gold minus a price of 800 would give
					// -300, which is stored as 0.
					Share.get().param.user.gold = Share.get().param.user.gold <= 0 ? 0 : Share.get().param.user.gold;
					Utility.tab().headerParam();

					// The new monster and its id are stored only when the reply contains a
					// "monster" field; otherwise evolutionMonsterIDx is left unchanged.
					if ((fieldMonster = root.GetField("monster")) != null) {
						evolutionMonsterId = NetUtility.getFieldInt(fieldMonster, "monster_id");
						Utility.addMonster(fieldMonster);
						Share.get().param.evolutionMonsterIDx = evolutionMonsterId;
					}
					
					// Removes only the first card whose serialId matches the selected one, then
					// stops.
					for (int i = 0; i < Share.get().param.monstersList.Count; i++) {
						if (((MonsterCard)Share.get().param.monstersList[i]).serialId == _targetMonsterIndex) {
							Share.get().param.monstersList.RemoveAt(i);
							break;
						}
					}
					
					// The pre-evolution id is stored in shared params next to evolutionMonsterIDx,
					// presumably for the evolution animation to read.
					Share.get().param.targetMonsterIDx = _targetMonsterId;

					// リストとか更新する系
					SetCollider(true);
					
					_dialog.close();

					// The fade's completion calls SinkaObjLoad by name, so the animation loads
					// only after the screen has faded.
					_fadeOut = GameObject.Find("FadeOut").GetComponent<FadeOut>();
					_fadeOut.StartFade(true, this.gameObject, "SinkaObjLoad");

					// Slides back to the list while the fade runs, rebuilding the list data
					// through SetMainMenu.
					MoveCenterFromLeft(_evolutionMenu, _mainMenu, "MoveOutEvolution");
					SetEvolutionPage(EVOLUTION_PAGE.MAIN);
					// ソートボタン
					_monster.setSortButton(true, _mainMenu, "sortButton");

					break;

				// On an error status the connecting dialog is replaced by an OK dialog whose close
				// restores input.
				case WebDefine.STATUS_ERROR:
					_dialog.close();
					_dialog.open("ERROR", "Access the wrong path", base.gameObject, "ButtonDialog", Dialog.Label.ok, Dialog.Pivot.Center);
					break;
			}
		}
	}

	/*******************************
	 * 新進化 
	 * ***************************
	 */

	// 進化用オブジェクトのロード
	private void SinkaObjLoad()
	{
		// The scene camera is kept so it can be handed to the animation controller before it is
		// disabled at the end of this method.
		GameObject cameraObj = GameObject.Find ("Camera");

		// Loads the evolution prefab from Resources and instantiates it at the world origin.
		GameObject obj = Resources.Load("prefab/MONSTER_EVOLUTION") as GameObject;
		_evolutionObject = UnityEngine.Object.Instantiate(obj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		MenuMonster_sinka_move enhanceObj = _evolutionObject.transform.FindChild("Controller").GetComponent<MenuMonster_sinka_move>();

		// The controller is told to call AfterSinka on this object when the sequence ends, and is
		// given the camera that was turned off.
		enhanceObj.NextObj = this.gameObject;
		enhanceObj.NextMethod = "AfterSinka";
		enhanceObj.NextCamera = cameraObj;
		// The "(Clone)" suffix is removed so the instance carries the prefab's plain name.
		_evolutionObject.name = _evolutionObject.name.Replace("(Clone)", "");
		
		// During the tutorial, if the tutorial dialog exists, it is moved to its evolution step.
		if (Share.get().save.tutorialFlg != WebDefine.TUTORIAL_END && GameObject.Find ("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU") != null ) {
			GameObject.Find ("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU").GetComponent<DialogTutorial>().SetExternalAnimationStep(2);		// 進化
		}
		// Disabled last, after the controller has received the camera reference.
		cameraObj.SetActive(false);
	}
	

	/// <summary>
	/// Called by the animation controller when it finishes; it resets the fade alpha and fades back
	/// over 2 seconds, then calls DeleteGathaObj.
	/// </summary>
	private void AfterSinka()
	{
		_fadeOut.SetAlpha (false);
		// The 2f argument is the fade duration used only for this return fade.
		_fadeOut.StartFade(false, this.gameObject, "DeleteGathaObj", 2f);

	}
	
	/// <summary>
	/// Final step of the chain: input comes back and the animation instance is destroyed.
	/// </summary>
	private void DeleteGathaObj()
	{
		SetCollider(true);
		UnityEngine.Object.Destroy(_evolutionObject);
	}

	/// <summary>
	/// Fills the before panel from the owned card and the after panel from the evolution table at
	/// level 1. It then records the stone needs and the price, and slides the evolution panel in
	/// from the right.
	/// </summary>
	private void SetMonsterInfo(long monsterIndex)
	{
		MonsterCard targetCard = Utility.findMonsterCard(monsterIndex);
		// The table lookups assume the card id, the skill id and the evolution target exist in
		// their tables; a missing key throws here.
		MONSTER_DATA targetData  = Share.get().dataTableManager.monsterTable[targetCard.id];
		SKILL_DATA targetSkill = Share.get().dataTableManager.skillTable[targetData.SkillID];
		
		// モンスターIDのセット
		_targetMonsterId = targetCard.id;

		_targetMonsterMenu.transform.FindChild("label_value_number").GetComponent<UILabel>().text = "No." + targetData.MonsterID.ToString();
		_targetMonsterMenu.transform.FindChild("label_value_name").GetComponent<UILabel>().text = targetData.MonsterName;

		_targetMonsterInfo[0].text = targetCard.level.ToString();
		_targetMonsterInfo[1].text = targetData.MaxLv.ToString();
		_targetMonsterInfo[2].text = targetCard.rare.ToString();
		_targetMonsterInfo[3].text = targetCard.speed.ToString();
		_targetMonsterInfo[4].text = targetCard.life.ToString();
		_targetMonsterInfo[5].text = targetCard.cost.ToString();
		_targetMonsterInfo[6].text = targetSkill.Name;
		_targetMonsterInfo[7].text = targetSkill.Comment;

		// レア度の表示
		for (int i = 0; i < _targetRare.Length; i++) {

			// 指定レア度以下を表示
			if (i <= targetCard.rare) {
				// Index i includes the group_rare parent at 0. Example: rare 2 keeps indices 0, 1
				// and 2 active and hides every later icon.
				_targetRare[i].gameObject.SetActive(true);
			} else {	// これ以外は非表示
				_targetRare[i].gameObject.SetActive(false);
			}
		}
		
		Utility.setCardTexture(_targetMonsterTexture, _targetMonsterId);

		// The evolution row for the card's id supplies the target monster, three stone needs and
		// the gold cost.
		EVOLUTION_DATA evolutionData = Utility.findEvolutionData(targetCard.id);
		
		// 対象モンスターデータ
		MONSTER_DATA evolutionMonsterData  = Share.get().dataTableManager.monsterTable[evolutionData.EvolMonsterID];
		_evolutionMonsterId = evolutionData.EvolMonsterID;

		// 進化後のモンスターデータ
		SKILL_DATA evolutionSkillData = Share.get().dataTableManager.skillTable[evolutionMonsterData.SkillID];
		
		
		_evolutionMonsterMenu.transform.FindChild("label_value_number").GetComponent<UILabel>().text = "No." + evolutionMonsterData.MonsterID.ToString();
		_evolutionMonsterMenu.transform.FindChild("label_value_name").GetComponent<UILabel>().text = evolutionMonsterData.MonsterName;
		
		// Preview stats use level 1, because the evolved monster is shown at level 1.
		int evolutionLevel = 1;
		// モンスターの状態データ情報作成
		int evolutionSpeed = Utility.getLevelParamTekitou(evolutionMonsterData.SpeedMin, evolutionMonsterData.SpeedMax, evolutionMonsterData.MaxLv, evolutionLevel);
		int evolutionLife = Utility.getLevelParamTekitou(evolutionMonsterData.LifeMin, evolutionMonsterData.LifeMax, evolutionMonsterData.MaxLv, evolutionLevel);

		// 表示内容
		
		_evolutionMonsterInfo[0].text = evolutionLevel.ToString();
		_evolutionMonsterInfo[1].text = evolutionMonsterData.MaxLv.ToString();
		_evolutionMonsterInfo[2].text = evolutionMonsterData.Rare.ToString();
		_evolutionMonsterInfo[3].text = evolutionSpeed.ToString();
		_evolutionMonsterInfo[4].text = evolutionLife.ToString();
		_evolutionMonsterInfo[5].text = evolutionMonsterData.Cost.ToString();
		_evolutionMonsterInfo[6].text = evolutionSkillData.Name;
		_evolutionMonsterInfo[7].text = evolutionSkillData.Comment;

		
		// レア度の表示
		for (int i = 0; i < _evolutionRare.Length; i++) {
			
			// 指定レア度以下を表示
			if (i <= evolutionMonsterData.Rare) {
				_evolutionRare[i].gameObject.SetActive(true);
			} else {	// これ以外は非表示
				_evolutionRare[i].gameObject.SetActive(false);
			}
		}
		
		Utility.setCardTexture(_evolutionMonsterTexture, _evolutionMonsterId);
		// Restores the scale saved in Awake after the new texture is applied.
		_evolutionMonsterTexture.transform.localScale = _evolutionMonsterTextureScale;

		// The needs and the price must be stored here, because ButtonEvolution checks only these
		// stored values.
		SetMaterialInfo(evolutionData.evolution_01, evolutionData.evolution_02, evolutionData.evolution_03);
		SetEvolutionPrice(evolutionData.Gold);

		// Both panels are activated, then the tween's MoveOutMain callback hides the list once it
		// is off screen.
		MoveCenterFromRight(_mainMenu, _evolutionMenu, "MoveOutMain");
	}

	/// <summary>
	/// Stores the needs and writes "owned / needed" labels. Example: 3 owned and 5 needed gives "3
	/// / 5", wrapped in NGUI colour tags because the need is not covered.
	/// </summary>
	private void SetMaterialInfo(int stone1 = 0, int stone2 = 0, int stone3 = 0)
	{
		string evolutionStone1 = string.Empty;
		string evolutionStone2 = string.Empty;
		string evolutionStone3 = string.Empty;

		// These locals hold the owned counts from the user params, not any maximum.
		int maxEvolutionStone1 = Share.get().param.user.evolutionStone1;
		int maxEvolutionStone2 = Share.get().param.user.evolutionStone2;
		int maxEvolutionStone3 = Share.get().param.user.evolutionStone3;
		
		_needEvolutionStone1 = stone1;
		_needEvolutionStone2 = stone2;
		_needEvolutionStone3 = stone3;
		
		// The label text is built first and then wrapped in colour tags only when a shortfall
		// exists.
		evolutionStone1 = maxEvolutionStone1.ToString() + " / " + _needEvolutionStone1.ToString();
		evolutionStone2 = maxEvolutionStone2.ToString() + " / " + _needEvolutionStone2.ToString();
		evolutionStone3 = maxEvolutionStone3.ToString() + " / " + _needEvolutionStone3.ToString();

		evolutionStone1 = (_needEvolutionStone1 <= maxEvolutionStone1) ? evolutionStone1 : "[FF0000]" + evolutionStone1 + "[FFE600]";
		evolutionStone2 = (_needEvolutionStone2 <= maxEvolutionStone2) ? evolutionStone2 : "[FF0000]" + evolutionStone2 + "[FFE600]";
		evolutionStone3 = (_needEvolutionStone3 <= maxEvolutionStone3) ? evolutionStone3 : "[FF0000]" + evolutionStone3 + "[FFE600]";
		
		_labelEvolutionStone1.text = evolutionStone1;
		_labelEvolutionStone2.text = evolutionStone2;
		_labelEvolutionStone3.text = evolutionStone3;
	}

	/// <summary>
	/// Stores the price for ButtonEvolution and the post-success deduction; a price above the
	/// current gold is wrapped in colour tags.
	/// </summary>
	private void SetEvolutionPrice(int price)
	{
		_useEvolutionPrice = price;

		if (_useEvolutionPrice <= Share.get().param.user.gold) {
			_labelEvolutionPrice.text = _useEvolutionPrice.ToString();
		} else {
			_labelEvolutionPrice.text = "[FF0000]" + _useEvolutionPrice.ToString() + "[FFE600]";
		}
	}

	// 右から新規作成したオブジェクトが出てくる
	private void MoveCenterFromRight(GameObject oldObject, GameObject newObject, string callBack = "MoveOutMain")
	{
		string function = callBack;
		oldObject.SetActive(true);
		newObject.SetActive(true);
		
		// The tweens always move _mainMenu out to the left by 1280 and _evolutionMenu in from the
		// right over 0.3 s. Only the _mainMenu tween carries the callback, so the callback fires
		// when the list has left the screen.
		Utility.startTweenPosition(_mainMenu,
		                           new Vector3(0.0f, 0.0f, 0.0f),
		                           new Vector3(-1280, 0.0f, 0.0f), base.gameObject,
		                           function, UITweener.Method.EaseIn, 0.3f, true);
		Utility.startTweenPosition(_evolutionMenu,
		                           new Vector3(1280, 0.0f, 0.0f),
		                           new Vector3(0.0f, 0.0f, 0.0f), 
		                           base.gameObject, string.Empty, UITweener.Method.EaseIn, 0.3f, true);

	}
	
	// 左から新規作成したオブジェクトが出てくる
	private void MoveCenterFromLeft(GameObject oldObject, GameObject newObject, string callBack = "MoveOutEvolution")
	{
		// Used both by the back key and after a successful evolution.
		string function = callBack;
		oldObject.SetActive(true);
		newObject.SetActive(true);
		
		// Refreshes the list data and the page state before the list slides back in.
		SetMainMenu();

		// The old panel leaves to the right while _mainMenu enters from -1280, mirroring
		// MoveCenterFromRight.
		Utility.startTweenPosition(oldObject,
		                           new Vector3(0.0f, 0.0f, 0.0f),
		                           new Vector3(1280.0f, 0.0f, 0.0f), base.gameObject,
		                           function, UITweener.Method.EaseIn, 0.3f, true);
		
		Utility.startTweenPosition(_mainMenu,
		                           new Vector3(-1280.0f, 0.0f, 0.0f),
		                           new Vector3(0.0f, 0.0f, 0.0f), 
		                           base.gameObject, string.Empty, UITweener.Method.EaseIn, 0.3f, true);
		
	}
	
	/// <summary>
	/// Tween callback that hides the evolution panel after it slides away.
	/// </summary>
	private void MoveOutEvolution()
	{
		_evolutionMenu.SetActive(false);
		// The position is reset to the origin so the panel is centred the next time it is shown.
		_evolutionMenu.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
	}
	
	
	/// <summary>
	/// Counterpart for the list: it hides the list and recentres it once it has slid off to the
	/// left.
	/// </summary>
	private void MoveOutMain()
	{
		_mainMenu.SetActive(false);
		_mainMenu.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}
}
