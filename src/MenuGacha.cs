/*
 * A gacha menu container holding a single page. Awake puts the child named "TOP" into the page
 * table, calls its awake, and hands the table to a PageMgr. topPage then activates that page,
 * resets its position and asks the manager to initialize it.
 */
using UnityEngine;

public class MenuGacha : MonoBehaviour
{
	public class Page
	{
		public const int top      = 0;
		/// <summary>
		/// _max is the page count and sizes _page. A new page needs an index below it and a
		/// matching case in Awake.
		/// </summary>
		public const int _max     = 1;
	}

	private BasePage[] _page		 = new BasePage[(int)Page._max];
    private PageMgr    _pageMgr      = new PageMgr();
	
	// ----------------------------------------------------------------
	// 初期化
	// ----------------------------------------------------------------
	private void Awake()
	{
        foreach (Transform obj in gameObject.GetComponentsInChildren<Transform>())
		{
            switch (obj.name) {

            case "TOP":
                _page[(int)Page.top] = obj.gameObject.GetComponent<MenuGacha_top>();
                break;
			}
		}

		for (int cnt = 0 ; cnt < (int)Page._max; ++cnt)
		{
			// Every slot must be filled by then; a missing "TOP" child leaves a null entry and
			// this call throws.
			_page[cnt].awake();
		}

        _pageMgr.setBasePages(_page);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
	
	// ----------------------------------------------------------------
	// TOP
	// ----------------------------------------------------------------
	public void topPage()
	{
		startPage(Page.top);
	}

	private void startPage(int page)
	{
		for (int cnt = 0 ; cnt < (int)Page._max; ++cnt)
		{
			// All other pages are hidden before the target is activated, moved to its own position
			// and initialized.
			if (cnt != page)
				RaldanoNGUIUtility.setActive(_page[cnt].gameObject, false);
		}
		
		RaldanoNGUIUtility.setActive(_page[(int)page].gameObject, true);

		_page[page].transform.localPosition = _page[page].getPosition();
		
        _pageMgr.initPage(page);
	}
}
