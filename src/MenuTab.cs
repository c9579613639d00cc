/*
 * Runs the menu scene's footer tabs, the shared header and the dialogs every menu page uses. Awake
 * picks the start tab, wires each footer button and page-help overlay to this object's methods by
 * name, and clones the shared dialogs under Anchor/Dialog. Start runs after every menu's Awake; it
 * looks up the tab roots and shows only the start one. From then on, footer taps reach changeTab,
 * which hides all other roots, opens the chosen page's top and refills the header from Share's
 * user data. A page help overlay stays open until tapped, which clears its saved flag.
 */
using UnityEngine;

/// <summary>
/// タブメニュー. The footer tabs, the header and the dialogs the menu pages share.
/// </summary>
public class MenuTab : MonoBehaviour
{
	/// <summary>
	/// Tab numbers index ROOT, BUTTON, METHOD and the three per-tab arrays, so a new tab needs an
	/// entry at the same position in each and a larger _max.
	/// </summary>
	public class Tab
	{
		public const int home    = 0;
		public const int race    = 1;
		public const int monster = 2;
		public const int shop    = 3;
		public const int gacha   = 4;
		public const int friend  = 5;
		public const int _max    = 6;
	}
	// Tab番号順のルート名とフッターボタン名.
	private static readonly string[] ROOT = { "MENU_HOME", "MENU_RACE", "MENU_MONSTER", "MENU_SHOP", "MENU_GACHA", "MENU_FRIEND" };
	/// <summary>
	/// Each BUTTON entry pairs with the METHOD entry at the same index.
	/// </summary>
	private static readonly string[] BUTTON = { "btn_home", "btn_race", "btn_monster", "btn_shop", "btn_gacha", "btn_friend" };
	/// <summary>
	/// UIButtonMessage sends these names to this object, so renaming any of the footer handlers
	/// below breaks its button without a compile error, even for the private ones.
	/// </summary>
	private static readonly string[] METHOD = { "homeButton", "raceButton", "monsterButton", "shopButton", "gachaButton", "friendButton" };

	/// <summary>
	/// The dialogs are created in Awake, so other scripts should read these fields only from their
	/// own Start or later.
	/// </summary>
	[HideInInspector] public Dialog              dialog;
	[HideInInspector] public DialogFriend        dialogFriend;
	[HideInInspector] public DialogMonster       dialogMonster;
	[HideInInspector] public DialogOver          dialogOver;
	[HideInInspector] public DialogScroll        dialogScroll;
	[HideInInspector] public DialogGacha         dialogGacha;
	[HideInInspector] public DialogHelp          dialogHelp;
	[HideInInspector] public DialogHelpScr       dialogHelpScr;
	[HideInInspector] public DialogHelpPic       dialogHelpPic;
	[HideInInspector] public DialogClearBonus    dialogClearBonus;
	[HideInInspector] public DialogRankUp        dialogRankUp;
	[HideInInspector] public DialogRankUpSpecial dialogRankUpSpecial;
	[HideInInspector] public DialogRankUpReward  dialogRankUpReward;
	[HideInInspector] public DialogInformation   dialogInfo;
	[HideInInspector] public DialogBanner        dialogBanner;
	[HideInInspector] public DialogInduce        dialogInduce;
	[HideInInspector] public GameObject          dialogBg;

	/// <summary>
	/// headerMoveUp raises the header by this much in local y, and the same value is returned by
	/// getHeaderHeight.
	/// </summary>
	public float headerHeight = 120.0f;		// ヘッダーの高さ

	private GameObject _header;
	private GameObject _footer;
	private CellTab_header _cellHeader;
	private Vector3 _headerPos;
	/// <summary>
	/// Filled in Start; an entry stays null when GameObject.Find sees no active object of that
	/// name, and showRoot skips such entries.
	/// </summary>
	private GameObject[] _root = new GameObject[Tab._max];
	private GameObject[] _button = new GameObject[Tab._max];
	private GameObject[] _description = new GameObject[Tab._max];
	private int _startTab = Tab.home;
	/// <summary>
	/// -1 means no page help overlay is open.
	/// </summary>
	private int _descriptionTab = -1;

	void Awake()
	{
		// レース結果・フィーバー結果からの復帰はレースタブ（MenuRace.Startがフラグを戻す前に見る）
		if (Share.get().param.resultPage || Share.get().param.pvpData.GetFeverResultPage()) {
			_startTab = Tab.race;
		}
		_header = transform.Find("Header").gameObject;
		_footer = transform.Find("Footer").gameObject;
		// The header cell is added if missing and initialised here by hand.
		_cellHeader = RaldanoUtility.addComponentOnce<CellTab_header>(_header);
		_cellHeader.awake();
		// The header's starting local position is kept as its rest point, and both header moves
		// tween relative to it.
		_headerPos = _header.transform.localPosition;
		Utility.initTweenPosition(_header, _headerPos);

		for (int i = 0; i < Tab._max; i++) {
			_button[i] = _footer.transform.Find(BUTTON[i]).gameObject;
			RaldanoNGUIUtility.setButtonMessage(RaldanoUtility.addComponentOnce<UIButtonMessage>(_button[i]), gameObject, METHOD[i]);
			// Overlays are found by index, "description_0" to "description_5", and start hidden.
			_description[i] = transform.Find("description_" + i).gameObject;
			// All six overlays send the same message, so CloseDescription works out which one is
			// open from _descriptionTab.
			RaldanoNGUIUtility.setButtonMessage(RaldanoUtility.addComponentOnce<UIButtonMessage>(_description[i]), gameObject, "CloseDescription");
			_description[i].SetActive(false);
		}

		// 共通ダイアログ（プレファブから複製）
		Transform parent = GameObject.Find("Anchor/Dialog").transform;
		// The dim background is cloned inactive, while the dialogs below are cloned active; clone
		// changes the active state only where it differs from the prefab's.
		dialogBg            = RaldanoUtility.clone((GameObject)Resources.Load(Common.PATH_dialog_bg), parent, false);
		dialog              = clone<Dialog>(Common.PATH_dialog, parent);
		dialogFriend        = clone<DialogFriend>(Common.PATH_dialog_friend, parent);
		dialogMonster       = clone<DialogMonster>(Common.PATH_dialog_monster, parent);
		dialogOver          = clone<DialogOver>(Common.PATH_dialog_over, parent);
		dialogScroll        = clone<DialogScroll>(Common.PATH_dialog_scroll, parent);
		dialogGacha         = clone<DialogGacha>(Common.PATH_dialog_gacha, parent);
		dialogHelp          = clone<DialogHelp>(Common.PATH_dialog_help, parent);
		dialogHelpScr       = clone<DialogHelpScr>(Common.PATH_dialog_helpscr, parent);
		dialogHelpPic       = clone<DialogHelpPic>(Common.PATH_dialog_helpPic, parent);
		dialogClearBonus    = clone<DialogClearBonus>(Common.PATH_dialog_clearbonus, parent);
		dialogRankUp        = clone<DialogRankUp>(Common.PATH_dialog_rankup, parent);
		dialogRankUpSpecial = clone<DialogRankUpSpecial>(Common.PATH_dialog_rankup_special, parent);
		dialogRankUpReward  = clone<DialogRankUpReward>(Common.PATH_dialog_rankup_reward, parent);
		dialogInfo          = clone<DialogInformation>(Common.PATH_dialog_Info, parent);
		dialogBanner        = clone<DialogBanner>(Common.PATH_dialog_Banner, parent);
		dialogInduce        = clone<DialogInduce>(Common.PATH_dialog_Induce, parent);
	}

	// 各メニューのAwakeが済んでから、開始タブ以外のルートを隠す.
	void Start()
	{
		for (int i = 0; i < Tab._max; i++) {
			_root[i] = GameObject.Find(ROOT[i]);
		}
		// Hides every root but the start tab's, e.g. the race root after returning from a race
		// result.
		showRoot(_startTab);
		headerParam();
		Utility.bgm(SoundControl_menu.SOUND_LIST_BGM.NO_003);
	}

	/// <summary>
	/// Clones the prefab at path under parent as active and returns its T component, adding one if
	/// the prefab lacks it.
	/// </summary>
	private T clone<T>(string path, Transform parent) where T : Component
	{
		GameObject obj = RaldanoUtility.clone((GameObject)Resources.Load(path), parent, true);
		return RaldanoUtility.addComponentOnce<T>(obj);
	}

	private void showRoot(int tab)
	{
		for (int i = 0; i < Tab._max; i++) {
			if (_root[i] != null) {
				_root[i].SetActive(i == tab);
			}
		}
	}

	public GameObject footer()
	{
		return _footer;
	}

	/// <summary>The footer's race tab button.</summary>
	public GameObject race()
	{
		return _button[Tab.race];
	}

	public float getHeaderHeight()
	{
		return headerHeight;
	}

	/// <summary>
	/// Slides the header from rest to rest + headerHeight in y, e.g. from y 500 to 620 with the
	/// default 120.
	/// </summary>
	public void headerMoveUp()
	{
		Utility.startTweenPosition(_header, _headerPos, RaldanoUtility.v3(_headerPos, 0f, headerHeight, 0f));
	}

	public void headerMoveDown()
	{
		Utility.startTweenPosition(_header, RaldanoUtility.v3(_headerPos, 0f, headerHeight, 0f), _headerPos);
	}

	/// <summary>Fills the header from param.user.</summary>
	public void headerParam()
	{
		Param.SvUser user = Share.get().param.user;
		_cellHeader.setUserName(user.name);
		_cellHeader.setCrystal(user.crystal);
		_cellHeader.setGold(user.gold);
		_cellHeader.setRank(user.rank);
		_cellHeader.setVs(user.pvpTicket);
		_cellHeader.setExpRest(user.nextNeedExp - user.nowExp);
		// With nowExp 30 and nextNeedExp 120 the bar is 0.25 and the rest shown is 90; a zero or
		// negative requirement shows a full bar.
		_cellHeader.setExpBar(user.nextNeedExp <= 0 ? 1f : (float)user.nowExp / user.nextNeedExp);
		_cellHeader.setRp(user.racePointNow, user.racePointMax);
		// A zero or negative maximum shows an empty race point bar.
		_cellHeader.setRpBar(user.racePointMax <= 0 ? 0f : (float)user.racePointNow / user.racePointMax);
	}

	/// <summary>Shows the tab's root and its top page.</summary>
	public void changeTab(int tab)
	{
		// Any open page help is hidden without clearing its saved flag, so it shows again the next
		// time OpenPageDescription is called for that tab.
		closeDescription();
		showRoot(tab);
		switch (tab) {
		case Tab.home:    Utility.home().topPage();          break;
		case Tab.race:    Utility.race().topPage_FromTab();  break;
		case Tab.monster: Utility.monster().topPage();       break;
		// The shop tab has no top page call; only the header is brought back down to rest.
		case Tab.shop:    headerMoveDown();                  break;
		case Tab.gacha:   Utility.gacha().topPage();         break;
		case Tab.friend:  Utility.friend().topPage();        break;
		}
		headerParam();
	}

	// フッターボタン
	public void homeButton()     { tabButton(Tab.home); }
	private void raceButton()    { tabButton(Tab.race); }
	private void monsterButton() { tabButton(Tab.monster); }
	public void shopButton()     { tabButton(Tab.shop); }
	private void gachaButton()   { tabButton(Tab.gacha); }
	private void friendButton()  { tabButton(Tab.friend); }

	/// <summary>
	/// Footer taps play the tap sound first; changeTab called directly switches silently.
	/// </summary>
	private void tabButton(int tab)
	{
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
		changeTab(tab);
	}

	/// <summary>First-visit page help; stays up while save.description[tab] is set.</summary>
	public void OpenPageDescription(int tab)
	{
		// A set flag means the help has not been dismissed yet; once CloseDescription clears it
		// this does nothing.
		if (!Share.get().save.description[tab]) {
			return;
		}
		closeDescription();
		_descriptionTab = tab;
		_description[tab].SetActive(true);
	}

	private void CloseDescription(GameObject obj)
	{
		if (_descriptionTab < 0) {
			return;
		}
		// The flag is cleared and written to the save file at once, so the help stays dismissed
		// after a restart.
		Share.get().save.description[_descriptionTab] = false;
		Share.get().file.save();
		closeDescription();
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_009);
	}

	private void closeDescription()
	{
		if (_descriptionTab >= 0) {
			_description[_descriptionTab].SetActive(false);
		}
		_descriptionTab = -1;
	}
}
