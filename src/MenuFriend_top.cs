/*
 * The friend menu's top page. It offers buttons to the friend list, the approval page and the ID
 * search, and each one slides the page manager left from top. Every Transform under the page is
 * wired to the same "btn" callback, which chooses the target page from the pressed object's name.
 * On Android, Escape acts as the home tab button unless the tutorial menu dialog is showing.
 */
using UnityEngine;

public class MenuFriend_top : BasePage
{

	// ----------------------------------------------------------------
	// 初期化
	// ----------------------------------------------------------------
	private void Awake()
	{
		foreach (Transform obj in gameObject.GetComponentsInChildren<Transform>())
		{
			// Every Transform is wired, including the page object itself. Objects whose names
			// match no case in btn still reach it.
			RaldanoNGUIUtility.setButtonMessage(obj.gameObject, gameObject, "btn");
		}
	}


	private void Start()
	{
		InitText_MenuFriend_top ();
	}

	private bool checkTutorialDialog;
	private bool androidBackKey;
	
	private void Update()
	{
		//Android戻るキーの用意
		if( Application.platform  == RuntimePlatform.Android )
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				if(androidBackKey == false)
				{
					if (Utility.friend().pageMgr().getPage() != (int)MenuFriend.Page.top)
					{
						return;
					}
					
					if(Share.get().save.tutorialFlg != Defines.TUTORIAL_END)
					{
						return;
					}

                    checkTutorialDialog = false;

		            // GameObject.Find finds only active objects, so if "Anchor/Dialog" is missing
		            // or inactive it returns null and the .transform access throws.
		            // checkTutorialDialog is true only when its "TUTORIAL_MENU" child exists and
		            // is active.
		            if ( GameObject.Find( "Anchor/Dialog" ).transform.FindChild( "TUTORIAL_MENU" ) != null )
		            {
		                checkTutorialDialog = GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU").gameObject.activeSelf;
		            }

                    if (!checkTutorialDialog)
                    {
                        // Escape goes to home, debounced for 0.5 s by AndroidBackKeyInit.
                        androidBackKey = true;
                        Invoke ("AndroidBackKeyInit",0.5f);
                    
                        Utility.tab().homeButton();
                    }
				}
			}
		}
	}

	// ----------------------------------------------------------------
	// 初期化
	// ----------------------------------------------------------------
	private void AndroidBackKeyInit()
	{
		androidBackKey = false;
	}
	
	// ----------------------------------------------------------------
	// 初期化
	// ----------------------------------------------------------------
	public override void init()
	{
		// The top page hides the back button and shows the title without the back-button layout
		// used by the subpages.
		MenuFriend friend = Utility.friend();
		friend.setPageTitleName(false, (int)MenuFriend.Page.top);
		friend.dispObjMoveDown();
		Utility.tab().headerMoveDown();
		friend.backButtonMoveOut();

		// ページ説明の表示
		Utility.tab ().OpenPageDescription (5);
	}

	public override void didInit()
	{
		// Touch on the page and footer is enabled only after initialization has finished, and btn
		// turns it off again when a subpage is chosen.
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, true);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
	}

	// ----------------------------------------------------------------
    // 終了
	// ----------------------------------------------------------------
	public override void exit()
	{
		MenuFriend friend = Utility.friend();
		friend.dispObjMoveDown();
	}
    
	// ----------------------------------------------------------------
	// ボタン
	// ----------------------------------------------------------------
	private void btn(GameObject obj)
	{
        // next defaults to top, so a name matching no case results in moveLeft(top, top).
        int next = (int)MenuFriend.Page.top;

		switch (obj.name) {
			case "btn_friendList":
				next = (int)MenuFriend.Page.list;
				break;
				
			case "btn_friendApproval":
				next = (int)MenuFriend.Page.approval;
				break;
				
			case "btn_friendIDsearch":
				next = (int)MenuFriend.Page.idsearch;
				break;
		}
		
		Utility.friend().pageMgr().moveLeft(next, (int)MenuFriend.Page.top);
		// Only this page's own colliders are disabled for the slide; didInit turns them back on
		// the next time top is initialized.
		RaldanoNGUIUtility.setBoxColliderInChildren(gameObject, false);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
	}

	// -------------------------------------------------------------
    // 一部ダイアログ指定部分の文言読み込み
    // -------------------------------------------------------------
    private  void InitText_MenuFriend_top()
    {
		// ● 「友達申請  」
		Transform title_friendApproval_LabelObj = this.gameObject.transform.FindChild("btn_friendApproval").FindChild("title_friendApproval_Label");
        // Button captions are read from the data table by key. A missing child object makes these
        // lookups throw.
        UILabel title_friendApproval_Label = title_friendApproval_LabelObj.GetComponent<UILabel>();
        title_friendApproval_Label.text = Share.get().dataTableManager.GetString("FRIEND_title_friendApproval") ;

		// ● 「IDで検索 」
		Transform title_friendIDsearch_LabelObj = this.gameObject.transform.FindChild("btn_friendIDsearch").FindChild("title_friendIDsearch_Label");
        UILabel title_friendIDsearch_Label = title_friendIDsearch_LabelObj.GetComponent<UILabel>();
        title_friendIDsearch_Label.text = Share.get().dataTableManager.GetString("FRIEND_title_friendIDsearch") ;

		// ● 「友達リスト」
		Transform title_friendList_LabelObj = this.gameObject.transform.FindChild("btn_friendList").FindChild("title_friendList_Label");
        UILabel title_friendList_Label = title_friendList_LabelObj.GetComponent<UILabel>();
        title_friendList_Label.text = Share.get().dataTableManager.GetString("FRIEND_title_friendList") ;
    }
}
