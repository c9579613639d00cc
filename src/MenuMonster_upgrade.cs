/*
 * Lets the player pick an owned monster in the Zukan card list, then builds an upgrade for it from
 * material cards and stone counts. _targetSerial, _materialList, _useStone and _price are the
 * shared state: the list handlers and stone arrows change them, SetUpgradeInfo recomputes exp and
 * price from them, and ButtonUpGrade checks them and sends them. ResponseUpgrade applies the reply
 * to Param and the card list, then a fade loads the composition prefab, whose controller calls
 * AfterKyouka; a second fade ends in DeleteKyoukaObj. _currentPage decides what the back button
 * and Android Escape do.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Menu page for powering up an owned monster (page 1, node UPGRADE). Pick the target on the main
/// list, add upgrade stones and material monsters, send, then play the composition scene. The
/// rules follow the old MenuMonster_kyouka page: material exp = CompositionExp x material level,
/// plus STONE_EXP a stone; price = target level x 100 x (materials + stones).
/// </summary>
public class MenuMonster_upgrade : BasePage
{
	public enum UPGRADE_PAGE
	{
		NONE,
		MAIN,		// 強化対象の選択
		UPGRADE,	// 強化画面
		MATERIAL,	// 素材モンスターの選択
	};
	private const int MATERIAL_MAX = 10;
	private const int STONE_KIND = 3;
	/// <summary>
	/// Indexed by stone kind 0 to 2, the same index as _useStone and upgradeStone1..3; e.g. 2 of
	/// kind 0 and 1 of kind 2 add 2x500 + 8000 = 9000 exp.
	/// </summary>
	private static readonly int[] STONE_EXP = { 500, 2000, 8000 };	// 強化石1個の経験値（サーバーと同じ）

	private MenuMonster _monster;
	private Dialog _dialog;
	private DialogMonster _dialogMonster;

	private GameObject _mainMenu;
	private Zukan _mainMonsterCardList;
	private GameObject _upgradeMenu;
	private Transform _info;
	private ArrayList _mainMonsterData = new ArrayList();
	/// <summary>
	/// Serials are stored boxed, so Contains and Remove match by value through long.Equals.
	/// </summary>
	private ArrayList _materialList = new ArrayList();	// 素材のシリアル（boxed long）
	private bool _isMainCreate = false;
	/// <summary>
	/// Blocks repeated Escape presses for 0.5 s; AndroidBackKeyInit clears it.
	/// </summary>
	private bool androidBackKey = false;

	/// <summary>
	/// -1 means no target; ButtonMaterialPress and ButtonUpGrade do nothing while it is -1.
	/// </summary>
	private long _targetSerial = -1;
	private int[] _useStone = new int[STONE_KIND];
	/// <summary>
	/// Set only by SetUpgradeInfo and read by ButtonUpGrade's gold check and the gold deduction in
	/// ResponseUpgrade, so it is the price of the last redraw.
	/// </summary>
	private int _price;

	private FadeOut _fadeOut;
	private GameObject _upgradeObject;

	/// <summary>
	/// Drives backButton and the guard in ButtonMaterialSelect; backButton has no case for NONE, so
	/// once the page is left a late press does nothing.
	/// </summary>
	public UPGRADE_PAGE _currentPage = UPGRADE_PAGE.NONE;

	void Awake()
	{
		_mainMenu = transform.Find("main_menu").gameObject;
		_mainMonsterCardList = RaldanoUtility.addComponentOnce<Zukan>(_mainMenu);
		_mainMonsterCardList.awake();
		_upgradeMenu = transform.Find("upgrade_menu").gameObject;
		_info = _upgradeMenu.transform.Find("window_upgrade_info");
		RaldanoNGUIUtility.setButtonMessage(_info.Find("button_upgrade").gameObject, gameObject, "ButtonUpGrade");
		RaldanoNGUIUtility.setButtonMessage(_info.Find("button_material").gameObject, gameObject, "ButtonMaterialSelect");
		_mainMenu.SetActive(false);
		_upgradeMenu.SetActive(false);
	}

	void Update()
	{
		// Android専用の処理（Escキーで戻る）
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)) {
			// Escape is ignored while a previous press is still in its 0.5 s lock, when the
			// monster page manager is not on page 1, or while save.tutorialFlg is not 100.
			if (androidBackKey || Utility.monster().pageMgr().getPage() != 1 || Share.get().save.tutorialFlg != 100) {
				return;
			}
			androidBackKey = true;
			Invoke("AndroidBackKeyInit", 0.5f);
			// Escape closes the topmost thing first: an open dialog through its cancel button,
			// then the monster dialog, and only otherwise steps back a page.
			if (_dialog != null && _dialog.gameObject.activeSelf) {
				ButtonDialog(_dialog.cancel());
			} else if (_dialogMonster != null && _dialogMonster.gameObject.activeSelf) {
				_dialogMonster.close();
				SetCollider(true);
			} else {
				backButton();
			}
		}
	}

	private void AndroidBackKeyInit()
	{
		androidBackKey = false;
	}

	override public void init()
	{
		_monster = Utility.monster();
		_monster.dispObjMoveDown();
		_monster.setPageTitleName(true, 1);
		_monster.setBackButton(true, gameObject, "backButton");
		_dialog = Utility.dialog();
		_dialogMonster = Utility.dialogMonster();
		Utility.tab().headerMoveUp();

		_upgradeMenu.SetActive(false);
		_mainMenu.SetActive(true);
		// The Zukan cards are created once and reused on later visits; every visit still clears
		// the target and reopens the MAIN list.
		if (!_isMainCreate) {
			_mainMonsterCardList.NewCreate(3);
			_isMainCreate = true;
		}
		ClearTarget();
		SetMainMenu(UPGRADE_PAGE.MAIN);
	}

	override public void didInit()
	{
		SetCollider(true);
	}

	override public void exit()
	{
		_monster.dispObjMoveDown();
		_monster.setBackButton(false, gameObject, "backButton");
		_monster.setSortButton(false, gameObject, "sortButton");
	}

	/// <summary>
	/// Turns taps on or off for the footer tabs, this page and the monster menu buttons together;
	/// dialogs and the composition scene turn them off, and ButtonDialog, Escape and
	/// DeleteKyoukaObj turn them back on.
	/// </summary>
	private void SetCollider(bool isActive)
	{
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), isActive);
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, isActive);
		_monster.setButtonCollider(isActive);
	}

	/// <summary>
	/// Leaves _price as it is; SetUpgradeInfo recomputes it the next time a target is shown.
	/// </summary>
	private void ClearTarget()
	{
		_targetSerial = -1;
		_materialList.Clear();
		for (int i = 0; i < STONE_KIND; i++) {
			_useStone[i] = 0;
		}
	}

	/// <summary>
	/// Fills the card list: every owned card for MAIN, every card but the target for MATERIAL.
	/// </summary>
	private void SetMainMenu(UPGRADE_PAGE page)
	{
		_currentPage = page;
		_mainMenu.SetActive(true);
		_monster.setSortButton(true, _mainMenu, "sortButton");
		_mainMonsterData.Clear();
		for (int index = 0; index < Utility.monsterCardCount(); index++) {
			MonsterCard monster = Utility.getMonsterCard(index);
			// In MATERIAL mode the target is left out of the list, so it cannot be picked as its
			// own material.
			if (page == UPGRADE_PAGE.MATERIAL && monster.serialId == _targetSerial) {
				continue;
			}
			// The list gets new MonsterCard objects built from serial, id and exp, not the cards
			// held in the monster list.
			MonsterCard tmp = new MonsterCard();
			tmp.clear();
			tmp.serialId = monster.serialId;
			tmp.id = monster.id;
			tmp.exp = monster.exp;
			Utility.setMonsterData(tmp, tmp.id, tmp.exp);
			_mainMonsterData.Add(tmp);
		}
		_mainMonsterCardList.ClearOldMonsterSerialId();
		if (page == UPGRADE_PAGE.MATERIAL) {
			_mainMonsterCardList.SetUpgradeMaterial(_materialList);
		} else {
			_mainMonsterCardList.SetUpgrade();
		}
		_mainMonsterCardList.setUp(_mainMonsterData, _mainMonsterData.Count, false);
	}

	/// <summary>Zukan.NextUpgrade: the target card (below its MaxLv) was tapped.</summary>
	public void NextUpGradeMonster(long serialId, Vector3 worldPos)
	{
		MonsterCard card = Utility.findMonsterCard(serialId);
		// Serials that are no longer found and cards already at MaxLv are ignored, and the list
		// stays open.
		if (card == null || card.level >= Share.get().dataTableManager.monsterTable[card.id].MaxLv) {
			return;
		}
		ClearTarget();
		_targetSerial = serialId;
		SetUpgradeInfo();
		_monster.setSortButton(false, gameObject, "sortButton");
		Slide(_mainMenu, _upgradeMenu, true);
		_currentPage = UPGRADE_PAGE.UPGRADE;
	}

	/// <summary>Zukan.CheckMonster: toggles a card in the material list.</summary>
	public void SetMonsterCheck(GameObject card)
	{
		TestDrag drag = card.GetComponent<TestDrag>();
		// Empty slots (LOCK, -1) and hidden cards (PRIVATE, 0) cannot be toggled.
		if (drag.tagZ == SLOT_TYPE.LOCK || drag.tagZ == SLOT_TYPE.PRIVATE) {
			return;
		}
		long serial = drag.tagTmp;
		// A tap on a chosen card removes it; a new card is added only if it is not the target,
		// Utility.isTeamAllCheck is false and fewer than 10 are chosen, otherwise NO_011 plays and
		// nothing changes.
		if (_materialList.Contains(serial)) {
			_materialList.Remove(serial);
		} else if (serial != _targetSerial && !Utility.isTeamAllCheck(serial) && _materialList.Count < MATERIAL_MAX) {
			_materialList.Add(serial);
		} else {
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			return;
		}
		// The list is rebuilt after every change so its marks follow _materialList.
		SetMainMenu(UPGRADE_PAGE.MATERIAL);
	}

	private void ButtonMaterialSelect(GameObject obj)
	{
		if (_currentPage != UPGRADE_PAGE.UPGRADE) {
			return;
		}
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
		// The list is refilled in MATERIAL mode before it slides in from the left.
		SetMainMenu(UPGRADE_PAGE.MATERIAL);
		Slide(_upgradeMenu, _mainMenu, false);
	}

	/// <summary>Stone arrows (arrow_upgrade_stoneN/button_*_right or _left): one step a press.</summary>
	private void ButtonMaterialPress(GameObject obj)
	{
		string arrow = obj.transform.parent.name;
		// The kind comes from the last character of the parent's name: arrow_upgrade_stone2 gives
		// '2' - '1' = 1; any other last character falls outside 0 to 2 and is ignored.
		int kind = arrow[arrow.Length - 1] - '1';
		if (kind < 0 || kind >= STONE_KIND || _targetSerial == -1) {
			return;
		}
		int[] owned = { Share.get().param.user.upgradeStone1, Share.get().param.user.upgradeStone2, Share.get().param.user.upgradeStone3 };
		// A name ending in _right adds one and any other name subtracts one; with 3 owned and 3 in
		// use, right gives 4 > 3 and is refused, as is left at 0.
		int use = _useStone[kind] + (obj.name.EndsWith("_right") ? 1 : -1);
		if (use < 0 || use > owned[kind]) {
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			return;
		}
		_useStone[kind] = use;
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_010);
		SetUpgradeInfo();
	}

	private void ButtonMaterialRelease(GameObject obj)
	{
	}

	/// <summary>Target, stones, material exp and price on the upgrade window.</summary>
	private void SetUpgradeInfo()
	{
		// Two level-5 materials with CompositionExp 100 plus one stone of kind 1 give 2x100x5 +
		// 2000 = 3000 exp; at target level 10 the price is 10 x 100 x 3 = 3000 gold.
		MonsterCard target = Utility.findMonsterCard(_targetSerial);
		MONSTER_DATA data = Share.get().dataTableManager.monsterTable[target.id];
		int exp = 0;
		foreach (long serial in _materialList) {
			MonsterCard card = Utility.findMonsterCard(serial);
			exp += Share.get().dataTableManager.monsterTable[card.id].CompositionExp * card.level;
		}
		exp += _useStone[0] * STONE_EXP[0] + _useStone[1] * STONE_EXP[1] + _useStone[2] * STONE_EXP[2];
		int count = _materialList.Count + _useStone[0] + _useStone[1] + _useStone[2];
		_price = target.level * 100 * count;

		Utility.setCardTexture(_info.Find("texture_monster").GetComponent<UITexture>(), target.id);
		label("label_value_name").text = data.MonsterName;
		label("label_value_level").text = target.level + " / " + data.MaxLv;
		label("label_value_exp").text = "+" + exp;
		label("label_value_material").text = _materialList.Count + " / " + MATERIAL_MAX;
		label("label_value_gold").text = Share.get().param.user.gold.ToString();
		// A price above current gold is wrapped in NGUI colour codes so it shows in red, then
		// switches back to yellow.
		label("label_value_price").text = (_price <= Share.get().param.user.gold) ? _price.ToString() : "[FF0000]" + _price + "[FFE600]";
		int[] owned = { Share.get().param.user.upgradeStone1, Share.get().param.user.upgradeStone2, Share.get().param.user.upgradeStone3 };
		Transform tab = _info.Find("tab_upgrade_stone");
		for (int i = 0; i < STONE_KIND; i++) {
			tab.Find("arrow_upgrade_stone" + (i + 1)).Find("label_value_stone").GetComponent<UILabel>().text = _useStone[i] + " / " + owned[i];
		}
	}

	private UILabel label(string name)
	{
		return _info.Find(name).GetComponent<UILabel>();
	}

	/// <summary>Checks in kyouka's order: gold, MaxLv 1, level max, nothing to use; then sends.</summary>
	private void ButtonUpGrade(GameObject obj)
	{
		if (_targetSerial == -1) {
			return;
		}
		MonsterCard target = Utility.findMonsterCard(_targetSerial);
		MONSTER_DATA data = Share.get().dataTableManager.monsterTable[target.id];
		// Only the first failing check is shown, so a lack of gold hides a level-limit or
		// no-material message.
		string ng = null;
		if (Share.get().param.user.gold < _price) {
			ng = "MONSTER_03018_grow_ng_money";
		} else if (data.MaxLv == 1) {
			ng = "MONSTER_03018_grow_ng_sinka";
		} else if (target.level >= data.MaxLv) {
			ng = "MONSTER_03018_grow_ng_limit";
		} else if (_materialList.Count == 0 && _useStone[0] + _useStone[1] + _useStone[2] == 0) {
			ng = "MONSTER_03018_grow_ng_sozai";
		}
		// Taps are blocked for both the error dialog and the network wait; ButtonDialog or
		// DeleteKyoukaObj turns them back on.
		SetCollider(false);
		if (ng != null) {
			_dialog.open(string.Empty, Share.get().dataTableManager.GetString(ng), gameObject, "ButtonDialog", Dialog.Label.ok, Dialog.Pivot.Center);
			Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
			return;
		}
		// Materials go as comma-joined serials with the trailing comma trimmed, e.g. 12,34; with
		// no materials the string is empty and only the three stone counts are sent.
		string csv = string.Empty;
		foreach (long serial in _materialList) {
			csv += serial + ",";
		}
		// Label.none gives this dialog no button, so it stays open until ResponseUpgrade closes
		// it.
		_dialog.open(string.Empty, Share.get().dataTableManager.GetString("NET_connect"), gameObject, "ButtonDialog", Dialog.Label.none, Dialog.Pivot.Center);
		NetUtility.sendMonsterUpgrade(gameObject, "ResponseUpgrade", _targetSerial, csv.Trim(','), _useStone[0], _useStone[1], _useStone[2]);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
	}

	private void ResponseUpgrade()
	{
		RaldanoNetwork network = Share.get().network;
		// status stays -1 when the request itself failed; that, and any status with no case below,
		// ends in the generic network error dialog.
		int status = -1;
		if (network.getStatus() == RaldanoNetwork.REQUEST_STATE_SUCCESS) {
			JSONObject root = new JSONObject(network.textUTF8());
			status = NetUtility.getStatus(root);
			switch (status) {
			case WebDefine.STATUS_SUCCESS:
				Param param = Share.get().param;
				MonsterCard target = Utility.findMonsterCard(_targetSerial);
				JSONObject monster = root.GetField("monster");
				// Without a monster object in the reply the target keeps its old exp, and totalExp
				// below still reads that value.
				if (monster != null) {
					target.exp = NetUtility.getFieldInt(monster, "exp");
					Utility.setMonsterData(target, target.id, target.exp);
				}
				param.getExp = NetUtility.getFieldInt(root, "exp");
				param.totalExp = target.exp;
				param.kyoukaResult = NetUtility.getFieldInt(root, "result");
				param.targetMonsterIDx = target.id;
				// Stone counts are replaced with the server's values, not reduced locally by
				// _useStone.
				param.user.upgradeStone1 = NetUtility.getFieldInt(root, "enchant_01");
				param.user.upgradeStone2 = NetUtility.getFieldInt(root, "enchant_02");
				param.user.upgradeStone3 = NetUtility.getFieldInt(root, "enchant_03");

				// 素材を前詰めで渡して削除（素材なしの石だけの強化は対象自身を1枚見せる）
				for (int i = 0; i < param.materialMonsterIDx.Length; i++) {
					param.materialMonsterIDx[i] = -1;
				}
				int k = 0;
				// Each serial is looked up again because RemoveAt shifts the indexes of later
				// cards; k counts only the materials actually found.
				foreach (long serial in _materialList) {
					int idx = Utility.findMonsterCardIdx(serial);
					if (idx != -1) {
						param.materialMonsterIDx[k++] = Utility.getMonsterCard(idx).id;
						param.monstersList.RemoveAt(idx);
					}
				}
				if (k == 0) {
					param.materialMonsterIDx[0] = target.id;
				}

				// Gold is cut locally by the price shown when the request was sent and clamped at
				// 0; the reply's gold is not read.
				param.user.gold = Mathf.Max(0, param.user.gold - _price);
				Utility.tab().headerParam();
				_dialog.close();

				_fadeOut = GameObject.Find("FadeOut").GetComponent<FadeOut>();
				_fadeOut.StartFade(true, gameObject, "KyoukaObjLoad");
				return;

			case 13:
				_dialog.close();
				_dialog.open(string.Empty, Share.get().dataTableManager.GetString("MONSTER_03018_grow_ng_money"), gameObject, "ButtonDialog", Dialog.Label.ok, Dialog.Pivot.Center);
				return;

			// Config's maintenance (2), error (3), session (25) and fake (99) codes, plus 22, are
			// handed to Share.alertDialog.
			case 2: case 3: case 22: case 25: case 99:
				_dialog.close();
				Share.get().alertDialog(status);
				return;
			}
		}
		_dialog.close();
		_dialog.open(Share.get().dataTableManager.GetString("NET_title"), Share.get().dataTableManager.GetString("NET_error"), gameObject, "ButtonDialog", Dialog.Label.ok, Dialog.Pivot.Center);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_011);
	}

	// 合成演出のロード
	private void KyoukaObjLoad()
	{
		GameObject cameraObj = GameObject.Find("Camera");
		// The prefab's Controller is given this object, AfterKyouka and the menu camera, which is
		// switched off at the end of this method.
		GameObject obj = Resources.Load("prefab/MONSTER_COMPOSITION") as GameObject;
		_upgradeObject = UnityEngine.Object.Instantiate(obj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		MenuMonster_kyouka_move move = _upgradeObject.transform.FindChild("Controller").GetComponent<MenuMonster_kyouka_move>();
		move.NextObj = gameObject;
		move.NextMethod = "AfterKyouka";
		move.NextCamera = cameraObj;
		_upgradeObject.name = _upgradeObject.name.Replace("(Clone)", "");

		if (Share.get().save.tutorialFlg != WebDefine.TUTORIAL_END && GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU") != null) {
			GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU").GetComponent<DialogTutorial>().SetExternalAnimationStep(2);
		}
		cameraObj.SetActive(false);
	}

	private void AfterKyouka()
	{
		// 強化後のカードで画面を更新
		_materialList.Clear();
		for (int i = 0; i < STONE_KIND; i++) {
			_useStone[i] = 0;
		}
		MonsterCard target = Utility.findMonsterCard(_targetSerial);
		// At MaxLv the target cannot be upgraded further, so the page returns to the MAIN list;
		// otherwise the window is redrawn for the same target with no materials or stones.
		if (target.level >= Share.get().dataTableManager.monsterTable[target.id].MaxLv) {
			ClearTarget();
			Slide(_upgradeMenu, _mainMenu, false);
			SetMainMenu(UPGRADE_PAGE.MAIN);
		} else {
			SetUpgradeInfo();
		}
		_fadeOut.SetAlpha(false);
		// The prefab is destroyed and taps are restored only in DeleteKyoukaObj, when this fade
		// ends.
		_fadeOut.StartFade(false, gameObject, "DeleteKyoukaObj", 2f);
	}

	private void DeleteKyoukaObj()
	{
		SetCollider(true);
		UnityEngine.Object.Destroy(_upgradeObject);
	}

	private void ButtonDialog(GameObject obj)
	{
		_dialog.close();
		SetCollider(true);
	}

	/// <summary>MAIN leaves the page, UPGRADE returns to the list, MATERIAL returns to UPGRADE.</summary>
	private void backButton()
	{
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_005);
		switch (_currentPage) {
		case UPGRADE_PAGE.MAIN:
			_currentPage = UPGRADE_PAGE.NONE;
			_monster.pageMgr().moveRight(0, 1);
			_monster.setButtonCollider(false);
			break;
		case UPGRADE_PAGE.UPGRADE:
			// Backing out of the window drops the target, the materials and the stones.
			ClearTarget();
			SetMainMenu(UPGRADE_PAGE.MAIN);
			Slide(_upgradeMenu, _mainMenu, false);
			break;
		case UPGRADE_PAGE.MATERIAL:
			_monster.setSortButton(false, gameObject, "sortButton");
			// Materials picked in the list are kept, and the window is redrawn with them before it
			// slides back in from the right.
			SetUpgradeInfo();
			Slide(_mainMenu, _upgradeMenu, true);
			_currentPage = UPGRADE_PAGE.UPGRADE;
			break;
		}
	}

	/// <summary>0.3 s slide: the new menu comes from the right (fromRight) or the left.</summary>
	private void Slide(GameObject oldObject, GameObject newObject, bool fromRight)
	{
		// The old menu slides from 0 to -x while the new one slides from x to 0; only the old
		// menu's tween has a callback, which hides it and resets its position.
		float x = fromRight ? 1280.0f : -1280.0f;
		oldObject.SetActive(true);
		newObject.SetActive(true);
		Utility.startTweenPosition(oldObject, Vector3.zero, new Vector3(-x, 0.0f, 0.0f), gameObject, oldObject == _mainMenu ? "MoveOutMain" : "MoveOutUpgrade", UITweener.Method.EaseIn, 0.3f, true);
		Utility.startTweenPosition(newObject, new Vector3(x, 0.0f, 0.0f), Vector3.zero, gameObject, string.Empty, UITweener.Method.EaseIn, 0.3f, true);
	}

	private void MoveOutMain()
	{
		_mainMenu.SetActive(false);
		_mainMenu.transform.localPosition = Vector3.zero;
	}

	private void MoveOutUpgrade()
	{
		_upgradeMenu.SetActive(false);
		_upgradeMenu.transform.localPosition = Vector3.zero;
	}
}
