/*
 * Runs the race menu scene. Awake finds the twelve page components and the shared UI pieces by
 * child name: the back, sort and quick PvP buttons, the title, the common panel and the home menu.
 * It then records where these pieces rest and hands the page array to a PageMgr. Start picks the
 * first page from shared parameters, and topPage, tutoPage and topPage_FromTab reset the scene by
 * hiding every page but one. Pages call back into this component to show, route and slide the back
 * and sort buttons and the title, and to reach the shared PageMgr, cells and fade. Update handles
 * the Android back key on page 0.
 */
using UnityEngine;

public class MenuRace : MonoBehaviour {
    /// <summary>
    /// Indexed by the Page constants. Awake fills each slot from the child of the matching name,
    /// and every slot is dereferenced right after, so the hierarchy must contain all twelve.
    /// </summary>
    private BasePage[] _page = new BasePage[12];
    /// <summary>
    /// Five order cells. The name scan fills only slot 0, from win0 under the common panel, before
    /// the array is handed to Utility.cellOrder with the order page.
    /// </summary>
    private CellRace_order[] _cell = new CellRace_order[5];
    private PageMgr _pageMgr = new PageMgr();
    private GameObject _backBtn;
    private GameObject _sortBtn;
    private GameObject _quickPvpBtn;    // @add Developer 2016/10/03 pvp mode change
    private GameObject _pageTitle;
    private GameObject _common;
    private GameObject _homeMenu;       // @add Developer 2016/10/03 pvp mode change
    /// <summary>
    /// Rest positions of the moving UI, used as the start or end point of the slide tweens below.
    /// </summary>
    private Origin _origin;
    /// <summary>
    /// Header height from the tab bar, and the vertical distance the title and back button move in
    /// dispObjMoveUp and dispObjMoveDown.
    /// </summary>
    private float _height;
    private UISprite _pageTitleName;
    private BlackFade _blackFade;
    /// <summary>
    /// Update acts only on the value 1, making the common panel follow the order page's position
    /// every frame. Awake resets it to 0.
    /// </summary>
    public int move;                            // 0:通常、1:move、2:move reset
    public GameObject tempanchor;
    /// <summary>
    /// Set in Update from whether the TUTORIAL_MENU dialog is active; while it is true, the back
    /// key is ignored.
    /// </summary>
    private bool checkTutorialDialog;           // @add ハンドカ戦闘画面遷移抑止用ダイアログ
    /// <summary>
    /// Latch against repeated back key presses. It is set when a press is handled and cleared half
    /// a second later by AndroidBackKeyInit.
    /// </summary>
    private bool androidBackKey;


    // ***************************************************
    // const
    // ***************************************************
    public class Page {
        /// <summary>
        /// Slot numbers for _page, also used to index the title table in setPageTitleName; _max
        /// equals the 12 slots of _page.
        /// </summary>
        public const int map = 0;
        public const int race = 1;
        public const int order = 2;
        public const int friend = 3;
        public const int confirm = 4;
        public const int result_easy = 5;
        public const int result_normal = 6;
        public const int result_pvp = 7;
        public const int pvp = 8;
        public const int rank = 9;
        public const int start = 10;
        public const int start_pvp = 11;
        public const int _max = 12;
    }

    /// <summary>
    /// Indexes into the five-key table of setSortLabel, so valid values run from 0 to 4.
    /// </summary>
    public class SortLabel {
        public const int attr = 0;
        public const int level = 1;
        public const int speed = 2;
        public const int life = 3;
        public const int cost = 4;
    }

    // ***************************************************
    // struct
    // ***************************************************
    private struct Origin {
        /// <summary>
        /// Captured in Awake, with the back and sort entries captured again in Start. Each slide
        /// tween below starts from or ends at one of these.
        /// </summary>
        public Vector3 backBtnPos;
        public Vector3 sortBtnPos;
        public Vector3 sortBtnScale;
        public Vector3 pageTitlePos;
        public Vector3 cellPos;
    }
     // @add Developer 2016/10/03 pvp mode change
    public enum PvpState {
        NONE = -1,      // @add Developer 2016/10/03 pvp mode change (new:互換確認用追記)
        RATE = 0,       // レートマッチメイキング
        PVP = 1,        // フリーマッチ(対人in対公開メニュー(PvpMode::PVP_3vs3))
        FEVER = 2,      // フィーバー(対人大乱闘)
        CLOSE = 3,      // クローズドベータ終了
    }

    /// <summary>
    /// Matches every descendant by name, so names must be unique: a later child with the same name
    /// overwrites the earlier match.
    /// </summary>
    void Awake() {
        foreach (Transform t in this.gameObject.GetComponentsInChildren<Transform>()) {
            switch (t.name) {
            case "MAP":
                _page[Page.map] = t.gameObject.GetComponent<MenuRace_map>();
                break;
            case "RACE":
                _page[Page.race] = t.gameObject.GetComponent<MenuRace_race>();
                break;
            case "ORDER":
                _page[Page.order] = t.gameObject.GetComponent<MenuRace_order>();
                break;
            case "FRIEND":
                _page[Page.friend] = t.gameObject.GetComponent<MenuRace_friend>();
                break;
            case "CONFIRM":
                _page[Page.confirm] = t.gameObject.GetComponent<MenuRace_confirm>();
                break;
            case "RESULT_easy":
                _page[Page.result_easy] = t.gameObject.GetComponent<MenuRace_result>();
                break;
            case "RESULT_normal":
                _page[Page.result_normal] = t.gameObject.GetComponent<MenuRace_result>();
                break;
            case "RESULT_pvp":
                _page[Page.result_pvp] = t.gameObject.GetComponent<MenuRace_result_pvp>();
                break;
            case "MENU_PVP":
                _page[Page.pvp] = t.gameObject.GetComponent<MenuRace_pvp>();
                break;
            case "RACE_RANKING":
                _page[Page.rank] = t.gameObject.GetComponent<MenuRace_rank>();
                break;
            case "Deck":
                _page[Page.start] = t.gameObject.GetComponent<MenuRace_start>();
                break;
            case "Deck_pvp":    // @add 2016/11/13 
                _page[Page.start_pvp] = t.gameObject.GetComponent<MenuRace_rank_pvpstart>();
                break;

            case "btn_back":
                _backBtn = t.gameObject;
                break;
            case "btn_sort":
                _sortBtn = t.gameObject;
                break;
            case "btn_quickPvp":    // @add Developer 2016/10/03 pvp mode change
                _quickPvpBtn = t.gameObject;
                break;
            case "Title":
                _pageTitle = t.gameObject;
                break;
            // _btn_sort is only measured here: its x scale becomes the distance the sort button
            // sits off to the right.
            case "_btn_sort":
                _origin.sortBtnScale = t.gameObject.transform.localScale;
                break;
            case "title_name":
                _pageTitleName = t.gameObject.GetComponent<UISprite>();
                break;
            case "Common":
                _common = t.gameObject;
                break;
            case "HOME":        // @add Developer 2016/10/03 pvp mode change 
                _homeMenu = t.gameObject;
                break;
            }
        }
        // Searches only under the common panel, so a child named Common must have been found by
        // the scan above.
        foreach (Transform t in _common.GetComponentsInChildren<Transform>()) {
            switch (t.name) {
            case "win0":
                _cell[0] = t.gameObject.GetComponent<CellRace_order>();
                break;
            }
        }

        Utility.cellOrder(_cell, _page[Page.order].gameObject);
        // Read before the origins below, because the sort button rest position is built from it.
        _height = Utility.tab().getHeaderHeight();
        _origin.backBtnPos = _backBtn.transform.localPosition;
        _origin.sortBtnPos = RaldanoUtility.v3(_sortBtn.transform.localPosition, 0.0f, _height, 0.0f);
        _origin.pageTitlePos = _pageTitle.transform.localPosition;
        _origin.cellPos = _cell[0].transform.localPosition;
        // Parks the back button off to the left by its own width and the sort button off to the
        // right by the _btn_sort width, so that their MoveIn tweens can bring them in later.
        Utility.initTweenPosition(_backBtn, RaldanoUtility.v3(_origin.backBtnPos, -_backBtn.transform.localScale.x, 0.0f, 0.0f));
        Utility.initTweenPosition(_sortBtn, RaldanoUtility.v3(_origin.sortBtnPos, _origin.sortBtnScale.x, 0.0f, 0.0f));
        Utility.initTweenPosition(_pageTitle, _origin.pageTitlePos);

        // ページ
        for (int i = 0; i < _page.Length; i++) {
            _page[i].awake();
        }
        _pageMgr.setBasePages(_page);
        _blackFade = this.gameObject.GetComponent<BlackFade>();
        _blackFade.awake();
        move = 0;

        // The quick PvP button and the home menu start hidden; QuickPvpActive and
        // SetActiveHomeMenu show them later.
        _quickPvpBtn.SetActive(false);         // @add Developer 2016/10/03 pvp mode change  (クイックボタンは非表示に)
        SetActiveHomeMenu(false);              // @add Developer 2016/10/03 pvp mode change  (ホームメニュー含め非表示に)
    }

    void Start() {
        // Re-reads the back and sort rest positions, overwriting the ones taken in Awake, so later
        // tweens use the values found when Start runs.
        _origin.backBtnPos = _backBtn.transform.localPosition;
        _origin.sortBtnPos = RaldanoUtility.v3(_sortBtn.transform.localPosition, 0.0f, _height, 0.0f);

        // Mapからの戻るボタンに「ホーム」表示
        if (_backBtn.transform.FindChild("btn_back_Label") != null){
            _backBtn.transform.FindChild("btn_back_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("CMN_btn00");
        }
        
        // あとから初期ページを指定したい場合、遷移条件を追加
        if (Share.get().param.resultPage) {
            if (Share.get().save.tutorialFlg != 100){
                // チュートリアルフラグなど
                if (Share.get().save.tutorialFlg == 1) {        // feverページから戦闘した場合
                    startPage(Page.start);
                }
                else {
                    startPage(Page.start);
                }
            }
            else if (Share.get().param.mainGame.isPVP) {
                startPage(Page.result_pvp);
            }
            else {
                startPage(Page.start);
            }
        }
        // 対人大乱闘存在なし時　セレクト画面に戻る
        if (Share.get().param.pvpData.GetFeverResultPage()) {
            ((MenuRace_map)_page[Page.map]).setMapId(Share.get().param.mainGame.mapId);
            // Runs after the result branch above, so when both flags are set, this reset to the
            // map page is what stays on screen. Clearing the flag makes it happen once.
            topPage();
            Share.get().param.pvpData.SetFeverResultPage(false);
        }
    }

    void Update() {
        if (move == 1) {
            _common.transform.localPosition = _page[Page.order].transform.localPosition;
            if (_common.transform.localPosition.x == 0f) {
            }
        }

        // 端末の「戻るボタン」検出
        if (Application.platform == RuntimePlatform.Android && _pageMgr.getPage() == 0 && Input.GetKeyUp(KeyCode.Escape)){
            // 一度でも触ってたら弾く
            if (androidBackKey){
                // A press within half a second of the last handled one is dropped.
                return;
            }
            if (Share.get().save.tutorialFlg != 100)
                return;

            checkTutorialDialog = false;
            // GameObject.Find expects Anchor/Dialog to exist; only its TUTORIAL_MENU child is
            // optional here.
            if (GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU") != null) {
                checkTutorialDialog = GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU").gameObject.activeSelf;
            }
            // 対人ダイアログ開いてない、チュートリアルが終わってて、フィーバーMAPが開いてる
            if (!checkTutorialDialog && Share.get().save.tutorialFlg == 100 && !this.transform.FindChild("MAP").GetComponent<MenuRace_map>().isActiveDialog()){
                // Arms the latch before acting, and schedules its release 0.5 s later through
                // Invoke, which calls by method name.
                androidBackKey = true;
                Invoke("AndroidBackKeyInit", 0.5f);
                Utility.tab().homeButton();
            }
        }
    }

    /// <summary>
    /// Invoke target from Update. It is called by its string name, so renaming it breaks the
    /// release of the latch.
    /// </summary>
    private void AndroidBackKeyInit() {
        androidBackKey = false;
    }

    // 対人戦又はフィーバー選択時、レートタブに戻れる。
    public void topPage_FromTab() {
        // HomeMenu復活
        SetActiveHomeMenu(true);
        //　共通初期化
        int initPage = Page.map;

        // Shows the home menu first, which runs its Init. Unlike topPage, it sets the page on
        // PageMgr with setPage instead of going through startPage and initPage, then hides the
        // other pages, cells and common panel by hand.
        _pageMgr.setPage(initPage);
        for (int i = 0; i < Page._max; i++) {
            if (i != initPage) {
                RaldanoNGUIUtility.setActive(_page[i].gameObject, false);
            }
        }

        for (int i = 0; i < _cell.Length; i++) {
            RaldanoNGUIUtility.setActive(_cell[i].gameObject, false);
        }

        RaldanoNGUIUtility.setActive(_common, false);
        RaldanoNGUIUtility.setActive(_page[initPage].gameObject, true);
        _page[initPage].transform.localPosition = _page[initPage].getPosition();
        // Same header, title, button and fade reset as topPage, leaving the map page focused with
        // the back and sort buttons hidden.
        Utility.initTweenPosition(_backBtn, RaldanoUtility.v3(_origin.backBtnPos, -_backBtn.transform.localScale.x, 0.0f, 0.0f));
        Utility.tab().headerMoveDown();
        setPageTitleName(true, 0);
        dispObjMoveDown();
        setBackButton(false, null, string.Empty);
        setSortButton(false, null, string.Empty);
        ((MenuRace_map)_page[Page.map]).setFocus(true);
        _blackFade.setAlpha(0f);
    }

    /// <summary>
    /// Resets to the map page. startPage hides all other pages, the header and title drop into
    /// place, the back and sort buttons are hidden, the map takes focus and the black fade is
    /// cleared. The MenuRace_Home buttons call this before choosing a mode.
    /// </summary>
    public void topPage() {
        startPage(0);
        Utility.initTweenPosition(_backBtn, RaldanoUtility.v3(_origin.backBtnPos, -_backBtn.transform.localScale.x, 0.0f, 0.0f));
        Utility.tab().headerMoveDown();
        setPageTitleName(true, 0);
        dispObjMoveDown();
        setBackButton(false, null, string.Empty);
        setSortButton(false, null, string.Empty);
        ((MenuRace_map)_page[Page.map]).setFocus(true);     
        _blackFade.setAlpha(0f);

    }

    /// <summary>
    /// Opens the start page, parks both buttons off-screen, calls PageMgr.OpenPage(0) and switches
    /// off the map page's colliders. The header moves up instead of down, and the back button stays
    /// hidden.
    /// </summary>
    public void tutoPage() {
        startPage(Page.start);
        Utility.initTweenPosition(_backBtn, RaldanoUtility.v3(_origin.backBtnPos, -_backBtn.transform.localScale.x, 0.0f, 0.0f));
        Utility.initTweenPosition(_sortBtn, RaldanoUtility.v3(_origin.sortBtnPos, _origin.sortBtnScale.x, 0.0f, 0.0f));
        _pageMgr.OpenPage(0);
        RaldanoNGUIUtility.setBoxColliderInChildren(_page[0].gameObject, false);
        Utility.tab().headerMoveUp();

        dispObjMoveDown();
        setBackButton(false, null, string.Empty);
        _blackFade.setAlpha(0f);
    }

    /// <summary>
    /// Makes one page the only visible one. Every other page, every cell and the common panel are
    /// deactivated, the target is placed at its own getPosition, and PageMgr.initPage is told the
    /// current page. page must be 0 to 11.
    /// </summary>
    private void startPage(int page) {
        // 各ページのonActiveをチェック
        for (int i = 0; i < (int)Page._max; i++) {
            if (i != page) {
                RaldanoNGUIUtility.setActive(_page[i].gameObject, false);
            }
        }
        // 余りセル掃除
        for (int i = 0; i < _cell.Length; i++) {
            RaldanoNGUIUtility.setActive(_cell[i].gameObject, false);
        }

        RaldanoNGUIUtility.setActive(_common, false);
        RaldanoNGUIUtility.setActive(_page[page].gameObject, true);
        _page[page].transform.localPosition = _page[page].getPosition();
        _pageMgr.initPage(page);
    }

    /// <summary>
    /// When shown, the back button's click goes to methodName on delegateObj. When hidden, the
    /// button keeps its previous target.
    /// </summary>
    public void setBackButton(bool flag, GameObject delegateObj, string methodName) {
        RaldanoNGUIUtility.setActive(_backBtn, flag);
        if (flag) {
            RaldanoNGUIUtility.setButtonMessage(_backBtn.gameObject, delegateObj, methodName);
        }
    }

    /// <summary>
    /// Every descendant of the sort button gets the same target, so a click on any part of it calls
    /// methodName.
    /// </summary>
    public void setSortButton(bool flag, GameObject delegateObj, string methodName) {
        RaldanoNGUIUtility.setActive(_sortBtn, flag);
        if (flag) {
            foreach (Transform t in _sortBtn.GetComponentsInChildren<Transform>()) {
                RaldanoNGUIUtility.setButtonMessage(t.gameObject, delegateObj, methodName);
            }
        }
    }

    /// <summary>
    /// Switches the back button collider and all sort button colliders together, whereas
    /// setBackCollider touches only the back button.
    /// </summary>
    public void setButtonCollider(bool flag) {
        RaldanoNGUIUtility.setBoxCollider(_backBtn, flag);
        RaldanoNGUIUtility.setBoxColliderInChildren(_sortBtn, flag);
    }

    public void setBackCollider(bool flag) {
        RaldanoNGUIUtility.setBoxCollider(_backBtn, flag);
    }

    public void setCommonCollider(bool flag) {
        RaldanoNGUIUtility.setBoxColliderInChildren(_common, flag);
    }

    /// <summary>
    /// label takes a SortLabel value to pick one of five keys. For example, SortLabel.speed (2)
    /// shows RACE_sort02, and values outside 0 to 4 throw.
    /// </summary>
    public void setSortLabel(int label) {
        string[] sSortTbl = new string[] {
            "RACE_sort00",
            "RACE_sort01",
            "RACE_sort02",
            "RACE_sort03",
            "RACE_sort04",
        };
        _sortBtn.transform.FindChild("_btn_sort_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_btn_sort");
        _sortBtn.transform.FindChild("_sort_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(sSortTbl[label]);
    }

    /// <summary>
    /// page indexes nine keys that are not in page order. Page.order (2) shows CMN_title_03,
    /// Page.friend (3) shows CMN_title_02, and pages 5 to 8 all share CMN_title_05. page must stay
    /// below 9.
    /// </summary>
    public void setPageTitleName(bool active, int page) {
        string[] title = new string[] {
            "CMN_title_00",
            "CMN_title_01",
            "CMN_title_03",
            "CMN_title_02",

            "CMN_title_04",
            "CMN_title_05",
            "CMN_title_05",
            "CMN_title_05",
            "CMN_title_05",
        };
        // The Title object is shown or hidden either way; its label is set only when it is shown.
        this.gameObject.transform.FindChild("Title").gameObject.SetActive(active);
        if (active) {
            this.gameObject.transform.FindChild("Title").FindChild("title_name_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(title[page]);
        }
    }

    /// <summary>
    /// Slides the back button in from the left by the width of btn_back_bg; backButtonMoveOut runs
    /// the same path in reverse.
    /// </summary>
    public void backButtonMoveIn() {
        Transform backBtnBg = _backBtn.transform.FindChild("btn_back_bg");
        Utility.startTweenPosition(_backBtn, RaldanoUtility.v3(_origin.backBtnPos, -backBtnBg.localScale.x, 0.0f, 0.0f), _origin.backBtnPos, false);
    }

    public void backButtonMoveOut() {
        Transform backBtnBg = _backBtn.transform.FindChild("btn_back_bg");
        Utility.startTweenPosition(_backBtn, _origin.backBtnPos, RaldanoUtility.v3(_origin.backBtnPos, -backBtnBg.localScale.x, 0.0f, 0.0f), false);
    }

    /// <summary>
    /// Slides the sort button in from the right by the _btn_sort width measured in Awake;
    /// sortButtonMoveOut reverses it.
    /// </summary>
    public void sortButtonMoveIn() {
        Utility.startTweenPosition(_sortBtn, RaldanoUtility.v3(_origin.sortBtnPos, _origin.sortBtnScale.x, 0.0f, 0.0f), _origin.sortBtnPos, false);
    }

    public void sortButtonMoveOut() {
        Utility.startTweenPosition(_sortBtn, _origin.sortBtnPos, RaldanoUtility.v3(_origin.sortBtnPos, _origin.sortBtnScale.x, 0.0f, 0.0f), false);
    }

    /// <summary>
    /// Moves the title and back button from their rest positions to positions built with _height on
    /// the y axis. dispObjMoveDown runs both back, and titlMoveDown runs only the title back.
    /// </summary>
    public void dispObjMoveUp() {
        Utility.startTweenPosition(_pageTitle, _origin.pageTitlePos, RaldanoUtility.v3(_origin.pageTitlePos, 0.0f, _height, 0.0f), false);
        Utility.startTweenPosition(_backBtn, _origin.backBtnPos, RaldanoUtility.v3(_origin.backBtnPos, 0.0f, _height, 0.0f), false);
    }

    public void dispObjMoveDown() {
        Utility.startTweenPosition(_pageTitle, RaldanoUtility.v3(_origin.pageTitlePos, 0.0f, _height, 0.0f), _origin.pageTitlePos, false);
        Utility.startTweenPosition(_backBtn, RaldanoUtility.v3(_origin.backBtnPos, 0.0f, _height, 0.0f), _origin.backBtnPos, false);
    }

    public void titlMoveDown() {
        Utility.startTweenPosition(_pageTitle, RaldanoUtility.v3(_origin.pageTitlePos, 0.0f, _height, 0.0f), _origin.pageTitlePos, false);
    }

    /// <summary>
    /// These accessors return the live objects and the array itself, so changes made by a caller
    /// act directly on this menu's state.
    /// </summary>
    public GameObject common() {
        return _common;
    }

    public CellRace_order[] cell() {
        return _cell;
    }

    public Vector3 cellPos() {
        return _origin.cellPos;
    }

    /// <summary>
    /// No range check: page must be a Page value from 0 to 11.
    /// </summary>
    public BasePage getPage(int page) {
        return _page[page];
    }

    public PageMgr pageMgr() {
        return _pageMgr;
    }

    public BlackFade blackFade() {
        return _blackFade;
    }

    // @add Developer 2016/10/03 pvp mode change
    public GameObject GetBackButton() {
        return _backBtn;
    }
    public GameObject GetQuickPvpButton() {
        return _quickPvpBtn;
    }

    public void QuickPvpActive(bool isActive) {
        _quickPvpBtn.SetActive(isActive);
    }
    // @add Developer 2016/10/03 pvp mode change クイックボタン処理
    public void ButtonQuickPvp() {
        // モンスター欄が一杯の時は飛ばさない
        if (Utility.isMonsterBoxFull()) {
            // Does nothing, and plays no sound, when the monster box is full.
            return;
        }

        // Slides from the map to the ranking page and takes focus off the map, as ButtonFever in
        // MenuRace_Home does.
        _pageMgr.moveLeft(Page.rank);
        ((MenuRace_map)_page[Page.map]).setFocus(false);
        Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
    }

    // @add Developer 2016/10/03 pvp mode change ホームリストの表示。バックで戻Kる時は非表示に
    public void SetActiveHomeMenu(bool isActive) {
        
        // Showing the panel also runs its Init, which may lock input behind a connecting dialog
        // and send a banner request. Hiding it does neither.
        if (isActive) {
            _homeMenu.SetActive(true);
            _homeMenu.GetComponent<MenuRace_Home>().Init();
        }
        else {
            _homeMenu.SetActive(false);
        }
    }
}
