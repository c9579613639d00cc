/*
 * Coordinates the monster menu. Awake collects the seven page components into _page at the slots
 * named by the Page constants, hides the KYOUKA and SINKA objects, calls awake on every page and
 * hands the array to PageMgr. It also records the rest positions of the title, back and sort
 * buttons in _origin. Pages call back into it to show or hide the back and sort buttons, set the
 * title and slide the header objects by the header height. The sort choice is _sort, an index into
 * _label; it is restored from the save data and written back on each press, and sort() maps the
 * chosen label to a Utility.sort key.
 */
using System.Collections;
using UnityEngine;

public class MenuMonster : MonoBehaviour
{
	/// <summary>
	/// Maps a sort index to a SortLabel value. getLabel, setSortLabel and sort all read through it,
	/// and the sort buttons cycle over its length.
	/// </summary>
	private int[] _label = new int[] { 0, 1, 2, 3, 4 };

	/// <summary>
	/// Indexed by the Page constants; its size matches Page._max, and startPage and Awake touch
	/// every slot, so all seven pages must be found by name.
	/// </summary>
	private BasePage[] _page = new BasePage[7];

	private GameObject _backBtn;

	private GameObject _sortBtn;

	private GameObject _pageTitle;

	private MenuMonster.Origin _origin;

	/// <summary>
	/// Header height, used as the y offset between each header object's hidden position and its
	/// rest position.
	/// </summary>
	private float _height;

	private PageMgr _pageMgr = new PageMgr();

	private UISprite _pageTitleName;

	private bool _nextScene;

	private int _sort;

	public MenuMonster()
	{
	}

	private void Awake()
	{
		Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Transform child = componentsInChildren[i];
			string name = child.name;
			if (name != null)
			{
				switch (name)
				{
					case "TOP":
					{
						this._page[0] = child.gameObject.GetComponent<MenuMonster_top>();
						break;
					}
					case "KYOUKA":
					{
						child.gameObject.SetActive(false);
						break;
					}
					case "SINKA":
					{
						child.gameObject.SetActive(false);
						break;
					}
					case "UPGRADE":
					{
						this._page[1] = child.gameObject.GetComponent<MenuMonster_upgrade>();
						break;
					}
					case "EVOLUTION":
					{
						this._page[2] = child.gameObject.GetComponent<MenuMonster_evolution>();
						break;
					}
					case "SELL":
					{
						this._page[3] = child.gameObject.GetComponent<MenuMonster_sell>();
						break;
					}
					case "BOX":
					{
						this._page[4] = child.gameObject.GetComponent<MenuMonster_box>();
						break;
					}
					case "ZUKAN":
					{
						this._page[5] = child.gameObject.GetComponent<MenuMonster_zukan>();
						break;
					}
					case "ORDER":
					{
						this._page[6] = child.gameObject.GetComponent<MenuMonster_order>();
						break;
					}
					case "btn_back":
					{
						this._backBtn = child.gameObject;
						break;
					}
					case "btn_sort":
					{
						this._sortBtn = child.gameObject;
						break;
					}
					case "Title":
					{
						this._pageTitle = child.gameObject;
						break;
					}
					case "_btn_sort":
					{
						// _origin is a struct field, so assigning to its member updates the stored
						// value in place.
						this._origin.sortBtnScale = child.gameObject.transform.localScale;
						break;
					}
					case "title_name":
					{
						this._pageTitleName = child.gameObject.GetComponent<UISprite>();
						break;
					}
				}
			}
		}
		// Every slot must have been filled by the name switch above, because each entry is
		// dereferenced here.
		for (int j = 0; j < (int)this._page.Length; j++)
		{
			this._page[j].awake();
		}
		this._pageMgr.setBasePages(this._page);
		this._height = Utility.tab().getHeaderHeight();
		this._origin.backBtnPos = this._backBtn.transform.localPosition;
		// Stored with _height added on y rather than at the button's current position.
		this._origin.sortBtnPos = RaldanoUtility.v3(this._sortBtn.transform.localPosition, 0f, this._height, 0f);
		this._origin.pageTitlePos = this._pageTitle.transform.localPosition;
		// Restored from save; it is used as an index into _label, so it must lie in 0 to 4.
		this._sort = Share.get().save.sortType;
	}

	public void CheckSortBtnPos()
	{
	}

	private void Start()
	{
		// Captured again after all Awake calls have run, overwriting the value taken in Awake.
		this._origin.backBtnPos = this._backBtn.transform.localPosition;
		if (this._backBtn.transform.FindChild("btn_back_Label") != null)
		{
			this._backBtn.transform.FindChild("btn_back_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("CMN_btn00");
		}
	}

	private void Update()
	{
	}

	public void topPage()
	{
		this.startPage(0);
		Utility.tab().headerMoveDown();
		// With active false the title label is left unchanged.
		this.setPageTitleName(false, 0);
		this.dispObjMoveDown();
		this.setBackButton(false, null, string.Empty);
	}

	public BasePage getPage(int page)
	{
		return this._page[page];
	}

	public int getLabel()
	{
		return this._label[this._sort];
	}

	public void dispObjMoveDown()
	{
		// Slides each object from the position offset by _height on y down to its rest position;
		// dispObjMoveUp runs the same tweens in reverse.
		Utility.startTweenPosition(this._pageTitle, RaldanoUtility.v3(this._origin.pageTitlePos, 0f, this._height, 0f), this._origin.pageTitlePos, false);
		Utility.startTweenPosition(this._backBtn, RaldanoUtility.v3(this._origin.backBtnPos, 0f, this._height, 0f), this._origin.backBtnPos, false);
	}

	public void dispObjMoveUp()
	{
		Utility.startTweenPosition(this._pageTitle, this._origin.pageTitlePos, RaldanoUtility.v3(this._origin.pageTitlePos, 0f, this._height, 0f), false);
		Utility.startTweenPosition(this._backBtn, this._origin.backBtnPos, RaldanoUtility.v3(this._origin.backBtnPos, 0f, this._height, 0f), false);
	}

	public PageMgr pageMgr()
	{
		return this._pageMgr;
	}

	public void setBackButton(bool flag, GameObject delegateObj, string methodName)
	{
		// When flag is false the button is hidden and its previous message target is left as it
		// was.
		RaldanoNGUIUtility.setActive(this._backBtn, flag);
		if (flag)
		{
			RaldanoNGUIUtility.setButtonMessage(this._backBtn, delegateObj, methodName);
		}
	}

	public void setButtonCollider(bool flag)
	{
		RaldanoNGUIUtility.setBoxCollider(this._backBtn, flag);
		RaldanoNGUIUtility.setBoxColliderInChildren(this._sortBtn, flag);
	}

	public void setPageTitleName(bool active, int page)
	{
		// Indexed by the Page constants, so page 0 uses "RESULT_dia_04" and page 4 (box) uses
		// "MONS_title_box".
		string[] strArrays = new string[] { "RESULT_dia_04", "MONS_title_kyouka", "MONS_title_sinka", "MONS_title_sel", "MONS_title_box", "MONS_title_zukan", "MONS_title_order" };
		if (active)
		{
			base.gameObject.transform.FindChild("Title").FindChild("title_name_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(strArrays[page]);
		}
	}

	public void setSortButton(bool flag, GameObject delegateObj, string methodName)
	{
		RaldanoNGUIUtility.setActive(this._sortBtn, flag);
		if (flag)
		{
			// The message is set on the sort button and every object below it, so pressing any of
			// them calls methodName on delegateObj.
			Transform[] componentsInChildren = this._sortBtn.GetComponentsInChildren<Transform>();
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				Transform child = componentsInChildren[i];
				RaldanoNGUIUtility.setButtonMessage(child.gameObject, delegateObj, methodName);
			}
		}
	}

	public void setSortLabel()
	{
		this.setSortLabel(this._label[this._sort]);
	}

	private void setSortLabel(int label)
	{
		string[] strArrays = new string[] { "RACE_sort00", "RACE_sort01", "RACE_sort02", "RACE_sort03", "RACE_sort04" };
		this._sortBtn.transform.FindChild("_btn_sort_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_btn_sort");
		this._sortBtn.transform.FindChild("_sort_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString(strArrays[label]);
	}

	public void sort(ArrayList list)
	{
		if (list == null)
		{
			return;
		}
		// The label is refreshed before sorting so it matches the current choice.
		this.setSortLabel();
		// Maps the label to a Utility.sort key: attr 0 to key 2, level 1 to 3, speed 2 to 4, life
		// 3 to 1, and cost 4 to 0.
		switch (this._label[this._sort])
		{
			case 0:
			{
				Utility.sort(list, 2);
				break;
			}
			case 1:
			{
				Utility.sort(list, 3);
				break;
			}
			case 2:
			{
				Utility.sort(list, 4);
				break;
			}
			case 3:
			{
				Utility.sort(list, 1);
				break;
			}
			case 4:
			{
				Utility.sort(list, 0);
				break;
			}
		}
	}

	/// <summary>
	/// Advances through 0, 1, 2, 3, 4 and back to 0, saving the file on every press.
	/// </summary>
	public void sortButton()
	{
		this._sort++;
		if (this._sort > (int)this._label.Length - 1)
		{
			this._sort = 0;
		}
		Share.get().save.sortType = this._sort;
		Share.get().file.save();
	}

	/// <summary>
	/// The same cycle with index 1 (level) skipped: 0 goes to 2, and 4 goes to 5 and wraps to 0.
	/// </summary>
	public void sortButtonZukan()
	{
		this._sort++;
		if (this._sort == 1)
		{
			this._sort++;
		}
		if (this._sort > (int)this._label.Length - 1)
		{
			this._sort = 0;
		}
		Share.get().save.sortType = this._sort;
		Share.get().file.save();
	}

	/// <summary>
	/// Deactivates every other page, activates the target, resets it to its getPosition value and
	/// then lets PageMgr initialize it.
	/// </summary>
	private void startPage(int page)
	{
		for (int i = 0; i < 7; i++)
		{
			if (i != page)
			{
				RaldanoNGUIUtility.setActive(this._page[i].gameObject, false);
			}
		}
		RaldanoNGUIUtility.setActive(this._page[page].gameObject, true);
		this._page[page].transform.localPosition = this._page[page].getPosition();
		this._pageMgr.initPage(page);
	}

	/// <summary>
	/// Page indices used for _page slots and title keys; _max is the slot count.
	/// </summary>
	public class Page
	{
		public const int top = 0;

		public const int kyouka = 1;

		public const int sinka = 2;

		public const int sell = 3;

		public const int box = 4;

		public const int zukan = 5;

		public const int order = 6;

		public const int _max = 7;

		public Page()
		{
		}
	}

	/// <summary>
	/// Sort choices that _label holds and that sort() maps to Utility.sort keys.
	/// </summary>
	public class SortLabel
	{
		public const int attr = 0;

		public const int level = 1;

		public const int speed = 2;

		public const int life = 3;

		public const int cost = 4;

		public SortLabel()
		{
		}
	}

	// SortLabel values under the names the order and old evolve pages use
	public class Label
	{
		public const int element = SortLabel.attr, level = SortLabel.level, time = SortLabel.speed, type = SortLabel.life, rarity = SortLabel.cost;
		public const int Get = SortLabel.attr, Level = SortLabel.level, Speed = SortLabel.speed, Type = SortLabel.life, Rarity = SortLabel.cost;
	}

	/// <summary>
	/// Rest positions and scale of the header objects, recorded in Awake and used as tween
	/// endpoints.
	/// </summary>
	private struct Origin
	{
		public Vector3 backBtnPos;

		public Vector3 sortBtnPos;

		public Vector3 sortBtnScale;

		public Vector3 pageTitlePos;
	}
}
