/*
 * Holds the two fever pages, stage and result, and shows one at a time. Awake finds them by child
 * name, Start shows the stage page, and SetPage hides both pages before initializing the chosen
 * one at the origin without a tween. The LeftIn/LeftOut and RightIn/RightOut pairs instead slide
 * pages 1280 units in 0.3 seconds. An incoming page gets didInit at the end of its slide, and an
 * outgoing one is hidden by TweenMoveOut. GetCapsuleSpriteName maps a capsule type to a sprite
 * name.
 */
using UnityEngine;

public class MenuRace_fever : MonoBehaviour {

    /// <summary>
    /// Indexed by FeverPage: 0 is the stage page and 1 the result page.
    /// </summary>
    private BasePage[]  _basePage = new BasePage[2];
    private int _inPage = -1;
    /// <summary>
    /// Page that TweenMoveOut hides once its slide ends; -1 means none.
    /// </summary>
    private int _outPage = -1;

    //画面遷移ステート
    public class FeverPage {
        public const int _none = -1;
        public const int _stage = 0;
        public const int _result = 1;
        public const int _max = 2;
    };

    private int _currentFeverPage = -1;
    private bool _isUpdate = true;

    //スプライト名
    private string[] _capsuleSpriteName = new string[]{				
        				"RESULT_cap1",	//0	帽子
        				"RESULT_cap0",	//1	ふくろ
        				"RESULT_cap2",	//2	もこもこ
        				"RESULT_cap3",	//3	ヒポ
        				"RESULT_cap4",	//4	となスケ
        				"RESULT_cap5",	//5	クリスマスベル
        				"RESULT_cap6",	//6	サンプル
        				"RESULT_cap7",	//7	サンプル
        				"RESULT_cap8",	//8	サンプル
        				"RESULT_cap9",	//9	サンプル
        				"RESULT_cap11",	//10	fall_t
        				"RESULT_cap12",	//11	fall_2
        				"RESULT_cap13",	//12	fall_3
        				"RESULT_cap14",	//13	fall_
        				"RESULT_cap15",	//14	fall_gou
        				"RESULT_cap16",	//15	dodonbata
        				};


    void Awake() {
        foreach (Transform t in this.gameObject.GetComponentsInChildren<Transform>()) {
            switch (t.name) {
            case "FEVER_MENU":      // Pageのインスタンスクラスの参照
                _basePage[0] = t.gameObject.GetComponent<MenuRace_fever_stage>();
                break;
            case "FEVER_RESULT":    // Pageのインスタンスクラスの参照
                _basePage[1] = t.gameObject.GetComponent<MenuRace_result_fever>();
                break;
            }
        }
    }

	// Use this for initialization
	void Start () {
        InitFeverMenu();
        SetPage(FeverPage._stage);
	}

    // Use this for update
    void Update() {
        if (!_isUpdate) {
            return;
        }
        switch (_currentFeverPage) {
            case FeverPage._none:
                break;
            case FeverPage._stage:
                break;
            case FeverPage._result:
                break;
        }
    }


    // feverページ全表示のONOFFを行う
    public void SetActiveBasePage(bool isActive) {
        for (int i = 0; i < _basePage.Length; i++) {
            _basePage[i].gameObject.SetActive(isActive);
        }
    }

    // ステートの設定を行う
    public void SetCurrentState(int setState) {
        _currentFeverPage = setState;
    }

    // ステートの取得を行う
    public int GetCurrentState() {
        return _currentFeverPage;
    }

    // カプセルのスプライト名をタイプ毎に取得する
    public string GetCapsuleSpriteName(int type) {
        // Out-of-range types return an empty string: with 16 names, type 16 gives empty. Names do
        // not follow the index, so type 15 gives RESULT_cap16.
        if (type >= _capsuleSpriteName.Length || type < 0) {
            return string.Empty;
        }
        return _capsuleSpriteName[type];
    }


    // ***************************************************
    // ここから下　ページ遷移設定
    // ***************************************************
    public void SetPage(int setPage) {
        // ステートの初期化
        SetActiveBasePage(false);

        // Both pages were hidden just above, so only the chosen one ends up active.
        Page_Init(setPage);
        SetCurrentState(setPage);      // ステートの設定
    }


    // フィーバーメニュー画面の初期化を行う
    void InitFeverMenu() {
    }


    // インスタンスクラスの初期化処理　指定された画面番号を表示する
    void PageManager(int setPage) {
        // Shared by every entry path: it records the incoming page, activates it, and only then
        // runs its init.
        _inPage = setPage;                              // 遷移先に表示される画面をinPageに代入
        _basePage[setPage].gameObject.SetActive(true);  // 表示画面をONに設定する
        _basePage[setPage].init();                      // 表示画面を初期化する
    }

    // TweenPosition演出が発生しない移動
    void Page_Init(int setPage) {
        PageManager(setPage);
        // Places the page at the origin directly, with no slide, so no didInit callback comes from
        // this path.
        _basePage[setPage].gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
    }

    // ***************************************************
    // 指定された方向から また 指定された方向へ。
    // ***************************************************
    // PageInの左からOutの右へ
    void Page_LeftIn(int inPage) {
        // Starts 1280 units to the right and eases to the origin in 0.3 s; when the tween ends, it
        // calls didInit on the page itself.
        PageManager(inPage);
        Utility.startTweenPosition(_basePage[inPage].gameObject,
            new Vector3(1280, 0.0f, 0.0f),
            new Vector3(0.0f, 0.0f, 0.0f),
            _basePage[inPage].gameObject,
            "didInit",
            UITweener.Method.EaseIn,
            0.3f,
            true
        );
    }
    void Page_LeftOut(int outPage) {
        // Remembered so that TweenMoveOut, called on this object when the slide to -1280 ends, can
        // hide the page.
        _outPage = outPage;
        Utility.startTweenPosition(_basePage[outPage].gameObject,
            new Vector3(0, 0, 0),
            new Vector3(-1280.0f, 0.0f, 0.0f),
            this.gameObject,
            "TweenMoveOut",
            UITweener.Method.EaseIn,
            0.3f,
            true
        );
    }

    // PageInの右から Outの左へ
    void Page_RightIn(int inPage) {
        // Mirror of Page_LeftIn, entering from x -1280.
        PageManager(inPage);
        Utility.startTweenPosition(_basePage[inPage].gameObject,
            new Vector3(-1280.0f, 0.0f, 0.0f),
            new Vector3(0.0f, 0.0f, 0.0f),
            _basePage[inPage].gameObject,
            "didInit",
            UITweener.Method.EaseIn,
            0.3f,
            true
        );
    }
    void Page_RightOut(int outPage) {
        // Slides the page out to x 1280, after which TweenMoveOut hides it.
        _outPage = outPage;
        Utility.startTweenPosition(_basePage[outPage].gameObject,
            new Vector3(0, 0, 0),
            new Vector3(1280.0f, 0.0f, 0.0f),
            this.gameObject,
            "TweenMoveOut",
            UITweener.Method.EaseIn,
            0.3f,
            true
        );
    }

    // ***************************************************
    // 指定された方向へ
    // ***************************************************
    // アウトがおわったらスタートさせる
    void TweenMoveOut() {
        // Nothing is hidden until a LeftOut or RightOut call has set _outPage.
        if (_outPage > -1) {
            _basePage[_outPage].gameObject.SetActive(false);
        }
    }
}
