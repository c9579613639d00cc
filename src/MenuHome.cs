/*
 * Holds the four home-menu pages, found among child objects by name. It wakes each one, hands them
 * to a PageMgr and shows one page at a time, starting with the top page; the Page constants are
 * the array indices.
 */
using UnityEngine;


public class MenuHome : MonoBehaviour {
    private BasePage[] _page = new BasePage[4];
    private PageMgr _pageMgr = new PageMgr();
	
    public class Page
	{
		public const int top     = 0;
		public const int mission = 1;
		public const int option  = 2;
		public const int help	 = 3;
	    public const int _max    = 4; // ページの数
	}

    void Awake() {
        // 各ページのScriptを取り出して管理用の配列に入れていく
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>()) {
            switch (child.name) {
			case "HOME":
				_page[Page.top]     = child.gameObject.GetComponent<MenuHome_home>();
                break;
            case "MISSION":
				_page[Page.mission] = child.gameObject.GetComponent<MenuHome_mission>();
                break;
            case "OPTION":
				_page[Page.option]  = child.gameObject.GetComponent<MenuHome_option>();
                break;
            case "HELP":
                _page[Page.help]    = child.gameObject.GetComponent<MenuHome_help>();
                break;
            }
        }
        // Each of the four children must exist with its script, or this loop meets a null slot.
        for (int i=0; i< _page.Length; i++) {
            _page[i].awake();
        }
        _pageMgr.setBasePages(_page);
    }
    void Start() {
        	startPage(Page.top);
    }

    /// <summary>
    /// Hides every other page, shows the chosen one at its own position, then lets PageMgr init it;
    /// page must be 0 to 3.
    /// </summary>
    void startPage(int page) {
        for (int i=0; i<Page._max; i++) {
            if (i != page) {
                RaldanoNGUIUtility.setActive(_page[i].gameObject, false);
            }
        }
        RaldanoNGUIUtility.setActive(_page[page].gameObject, true);
        _page[page].gameObject.transform.localPosition = _page[page].getPosition();
        _pageMgr.initPage(page);
    }

    void Update() {
    }

    public PageMgr pageMgr() {
        return _pageMgr;
    }

    /// <summary>
    /// Besides showing the top page, resets the help page's position.
    /// </summary>
    public void topPage() {
        startPage(Page.top);
		((MenuHome_help)_page[Page.help]).InitPos();
    }
	
	public void MissionCliate()
	{
		((MenuHome_mission)_page[Page.mission]).reload();
	}
}
