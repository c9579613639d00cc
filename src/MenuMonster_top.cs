/*
 * Runs the top page of the monster menu. On wake it routes every child's "btn" message here and
 * fills the six button labels from the string table. init lowers the display objects and header,
 * resets any sliced "Background" sprite to white and opens page description 2, while didInit turns
 * colliders back on for the page and the footer. A button press maps the button's name to a page
 * number from 1 to 6, moves the page manager left to that page and turns this page's colliders
 * off. On Android, Escape calls the home button only under the checks below.
 */
using System.Text;
using UnityEngine;

public class MenuMonster_top : BasePage
{
	public MenuMonster_top()
	{
	}

	private void Awake()
	{
		foreach (Transform transform in this.gameObject.GetComponentsInChildren<Transform>())
		{
			RaldanoNGUIUtility.setButtonMessage(transform.gameObject, this.gameObject, "btn");
		}
		this.InitText_MenuMonster_top();
	}

	private void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				this.checkTutorialDialog = false;
				// The back key acts only when no earlier press is still pending, the page manager
				// is on page 0 and tutorialFlg is exactly 100.
				if (!this.androidBackKey && Utility.monster().pageMgr().getPage() == 0 && Share.get().save.tutorialFlg == 100)
				{
					// If TUTORIAL_MENU is absent, checkTutorialDialog stays false from the reset
					// above, and the back key goes ahead.
					if (GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU") != null)
					{
						this.checkTutorialDialog = GameObject.Find("Anchor/Dialog").transform.FindChild("TUTORIAL_MENU").transform.gameObject.activeSelf;
					}
					if (!this.checkTutorialDialog)
					{
						// The flag blocks repeated presses until AndroidBackKeyInit clears it half
						// a second later.
						this.androidBackKey = true;
						base.Invoke("AndroidBackKeyInit", 0.5f);
						Utility.tab().homeButton();
					}
				}
			}
		}
	}

	private void AndroidBackKeyInit()
	{
		this.androidBackKey = false;
	}

	public override void init()
	{
		MenuMonster monster = Utility.monster();
		monster.dispObjMoveDown();
		Utility.tab().headerMoveDown();
		foreach (Transform transform in this.gameObject.GetComponentsInChildren<Transform>())
		{
			if (transform.name == "Background")
			{
				UISlicedSprite component = transform.gameObject.GetComponent<UISlicedSprite>();
				if (component != null)
				{
					component.color = Color.white;
				}
			}
		}
		Utility.tab().OpenPageDescription(2);
	}

	public override void didInit()
	{
		RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, true);
		RaldanoNGUIUtility.setBoxColliderInChildren(Utility.tab().footer(), true);
	}

	public override void exit()
	{
		MenuMonster monster = Utility.monster();
		monster.dispObjMoveDown();
	}

	private void btn(GameObject obj)
	{
		// A name not listed below leaves num at 0, so moveLeft(0, 0) is called.
		int num = 0;
		switch (obj.name)
		{
		case "btn00_kyouka":
			num = 1;
			break;
		case "btn01_sinka":
			num = 2;
			break;
		case "btn02_sell":
			num = 3;
			break;
		case "btn03_box":
			num = 4;
			break;
		case "btn04_zukan":
			num = 5;
			break;
		case "btn05_order":
			num = 6;
			break;
		}
		Utility.monster().pageMgr().moveLeft(num, 0);
		RaldanoNGUIUtility.setBoxColliderInChildren(this.gameObject, false);
		Utility.se(SoundControl_menu.SOUND_LIST_SE.NO_004);
	}

	private void InitText_MenuMonster_top()
	{
		// Each button and its label child must exist, since a null from FindChild makes the next
		// call throw.
		Transform kyoukaLabel = base.gameObject.transform.FindChild("btn00_kyouka").FindChild("btn00_kyouka_Label");
		kyoukaLabel.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_title_kyouka");
		Transform sinkaLabel = base.gameObject.transform.FindChild("btn01_sinka").FindChild("btn01_sinka_Label");
		sinkaLabel.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_title_sinka");
		Transform sellLabel = base.gameObject.transform.FindChild("btn02_sell").FindChild("btn02_sell_Label");
		sellLabel.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_title_sel");
		Transform boxLabel = base.gameObject.transform.FindChild("btn03_box").FindChild("btn03_box_Label");
		boxLabel.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_title_box");
		Transform zukanLabel = base.gameObject.transform.FindChild("btn04_zukan").FindChild("btn04_zukan_Label");
		zukanLabel.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_title_zukan");
		Transform orderLabel = base.gameObject.transform.FindChild("btn05_order").FindChild("btn05_order_Label");
		orderLabel.GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("MONS_title_order");
	}

	private bool checkTutorialDialog;

	private bool androidBackKey;
}
