/*
 * Controls the friend menu. It holds the four friend pages, switches between them through a shared
 * PageMgr, and animates the page title and back button that sit over them. Awake binds pages and
 * widgets by child name and records their start positions, which the tween methods use as resting
 * points. topPage is the entry that shows the friend count against the limit for the user's rank
 * and opens the top page. The pages call back into setPageTitleName, setBackButton,
 * setButtonCollider and SetFriendNum.
 */
using UnityEngine;

public class MenuFriend : MonoBehaviour
{
	/// <summary>
	/// Indexed by the Page constants; Awake fills each slot from the child with the matching name.
	/// </summary>
	private BasePage[]	_page = new BasePage[4];
	private GameObject	_backBtn;
	private GameObject	_sortBtn;
	private GameObject	_pageTitle;
	private GameObject	_telop;
	private PageMgr		_pageMgr = new PageMgr();
    private UISprite _pageTitleName;
	/// <summary>
	/// Header height, used as the vertical offset the title and back button slide down from.
	/// </summary>
	private float _height;
	/// <summary>
	/// Resting local positions of the back button and title, used as tween endpoints.
	/// </summary>
	private Origin _origin;

	NumberFont fontFriendNum;
	NumberFont fontFriendMax;
    private AlignmentObject alignFriend;

    /// <summary>
    /// Page indices into _page; _max is the page count that startPage loops over.
    /// </summary>
    public class Page
	{
		public const int top = 0;
		public const int list = 1;
		public const int approval = 2;
		public const int idsearch = 3;
		public const int _max = 4;
	}

	private struct Origin
	{
		public Vector3 backBtnPos;
		public Vector3 pageTitlePos;
	}

	private void Awake()
	{
		foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
		{
			switch (child.name)
			{
				case "TOP":
					_page[0] = child.GetComponent<MenuFriend_top>();
					break;
				case "LIST":
					_page[1] = child.GetComponent<MenuFriend_list>();
					break;
				case "APPROVAL":
					_page[2] = child.GetComponent<MenuFriend_approval>();
					break;
				case "IDSEARCH":
					_page[3] = child.GetComponent<MenuFriend_idsearch>();
					break;
				case "btn_back":
					_backBtn = child.gameObject;
					break;
				case "Title":
					_pageTitle = child.gameObject;
					break;
				case "title_name":
					_pageTitleName = child.GetComponent<UISprite>();
					break;
				case "NumLIMIT" :
					alignFriend = child.GetComponent<AlignmentObject>();
					break;
				case "num_limit_nume" :
					fontFriendNum = child.GetComponent<NumberFont>();
					break;

				case "num_limit_deno" :


					fontFriendMax = child.GetComponent<NumberFont>();
					break;
			}
		}

		// All four page children must be found, since each page's awake is called here before the
		// PageMgr receives the array.
		for (int i = 0; i < _page.Length; i++) {
			_page[i].awake();
		}

		_pageMgr .setBasePages(_page);
		_height = Utility.tab().getHeaderHeight();
		_origin.backBtnPos = _backBtn.transform.localPosition;
		_origin.pageTitlePos = _pageTitle.transform.localPosition;
		RaldanoNGUIUtility.setActive(_backBtn, true);
	}

	void Start()
	{
		InitText_MenuFriend ();
		// Records the back button position again at Start, so later tweens use its position from
		// this point.
		_origin.backBtnPos = _backBtn.transform.localPosition;
	}

	void Update()
	{

	}
	void InitText_MenuFriend()
	{
		_pageTitle.transform.FindChild ("title_name_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("FRIEND_title_friendList");

		if (_backBtn.transform.FindChild ("btn_back_Label") != null) {
			_backBtn.transform.FindChild ("btn_back_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString ("CMN_btn00");
		}
	}

	public void topPage()
	{
		USER_LV_DATA userdata;
		// The friend limit comes from the user level table row indexed by the user's rank.
		userdata = Share.get().dataTableManager.userLvTable[Share.get().param.user.rank];
		fontFriendNum.SetValue (Share.get().param.friendsList.Count);
		fontFriendMax.SetValue(userdata.Friend);
        alignFriend.IsAlignment = true;

		startPage(Page.top);
		Utility.tab().headerMoveDown();
		setPageTitleName(false, Page.top);
		dispObjMoveDown();
		setBackButton( false, null, string.Empty );
		InitText_MenuFriend ();
	}

	private void startPage(int page)
	{
		// Deactivates every other page first, then shows the target at its own getPosition before
		// PageMgr initializes it.
		for (int i = 0; i < Page._max; i++) {
			if (i == page) {
				continue;
			}
			RaldanoNGUIUtility.setActive(_page[i].gameObject, false);
		}
		RaldanoNGUIUtility.setActive(_page[page].gameObject, true);
		_page[page].transform.localPosition = _page[page].getPosition();
		_pageMgr.initPage(page);
	}

	// 戻るボタン設定
	public void setBackButton(bool flag, GameObject delegateObj, string methodName)
	{
		RaldanoNGUIUtility.setActive(_backBtn, flag);
		if (flag) {
			RaldanoNGUIUtility.setButtonMessage(_backBtn, delegateObj, methodName);
		}
	}

	// 戻るボタンの当たり判定設定
	public void setButtonCollider(bool flag)
	{
		RaldanoNGUIUtility.setBoxCollider(_backBtn, flag);
	}

	// ページタイトル名設定
	public void setPageTitleName(bool active, int page)
	{
		// Indexed by the Page constants, and top and list share one key. When active is false the
		// title text is left as it is, which is how topPage calls it.
		string[] list = {
			"CMN_title_13",
			"CMN_title_13",
			"CMN_title_12",
			"CMN_title_15"
		};
        if (active)
        {
            _pageTitle.transform.FindChild ("title_name_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString( list[page] );

        }
	}

	// 戻るボタンアニメーション 引っ込む
	public void backButtonMoveIn()
	{
		UnityEngine.Transform backbg;

		backbg = _backBtn.transform.FindChild ("btn_back_bg");

		// Slides in from one background width to the left. With a width of 100 it starts at x -
		// 100 and ends at the origin.
		Utility.startTweenPosition(_backBtn,
		                           RaldanoUtility.v3(_origin.backBtnPos, -backbg.localScale.x, 0.0f, 0.0f),
		                           _origin.backBtnPos,
		                           false);
	}

	// 戻るボタンアニメーション 飛び出る
	public void backButtonMoveOut()
	{
		UnityEngine.Transform backbg;
		
		backbg = _backBtn.transform.FindChild ("btn_back_bg");
		// Slides out to 1.5 background widths left of the origin, e.g. x - 150 for a width of 100,
		// further than backButtonMoveIn starts from.
		Utility.startTweenPosition(_backBtn,
		                           _origin.backBtnPos,
		                           RaldanoUtility.v3(_origin.backBtnPos, -(backbg.localScale.x + (backbg.localScale.x * 0.5f)), 0.0f, 0.0f),
		                           false);
	}

	// ステータス表示領域アニメーション 降りる
	public void dispObjMoveDown()
	{
		// Both objects start _height above their origins and tween down onto them.
		Utility.startTweenPosition(_pageTitle,
		                           RaldanoUtility.v3(_origin.pageTitlePos, 0, _height, 0),
		                           _origin.pageTitlePos,
		                           false);
		Utility.startTweenPosition(_backBtn,
		                           RaldanoUtility.v3(_origin.backBtnPos, 0, _height, 0),
		                           _origin.backBtnPos,
		                           false);
	}

	/// <summary>
	/// No bounds check, so page must be a Page index below _max.
	/// </summary>
	public BasePage getPage(int page)
	{
		return _page[page];
	}

	public PageMgr pageMgr()
	{
		return _pageMgr;
	}

	public void SetFriendNum( int num )
	{
		fontFriendNum.SetValue (num);
        alignFriend.IsAlignment = true;
    }
}
