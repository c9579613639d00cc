/*
 * Binds the monster list's paging controls by child name in awake: the card list, left and right
 * arrow buttons, and the page numbers. setPage writes the current page and the total into the two
 * number fonts. It then calls DoAlignment on the page group so the layout is rebuilt after the
 * digit counts may have changed.
 */
using UnityEngine;

public class CellMonster_zukan : BaseCell
{
	[HideInInspector]
	public CardList cardList;

	[HideInInspector]
	public UIButtonMessage leftBtn;

	[HideInInspector]
	public UIButtonMessage rightBtn;

	[HideInInspector]
	public AlignmentObject page;

	[HideInInspector]
	public NumberFont pageDeno;

	[HideInInspector]
	public NumberFont pageNume;

	public CellMonster_zukan()
	{
	}

	public override void awake()
	{
		Transform[] componentsInChildren = base.gameObject.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Transform child = componentsInChildren[i];
			string name = child.name;
			if (name != null)
			{
				if (name == "CardList")
				{
					this.cardList = child.gameObject.GetComponent<CardList>();
				}
				else if (name == "page_yaji_l")
				{
					this.leftBtn = child.gameObject.GetComponent<UIButtonMessage>();
				}
				else if (name == "page_yaji_r")
				{
					this.rightBtn = child.gameObject.GetComponent<UIButtonMessage>();
				}
				else if (name == "num_page")
				{
					this.page = child.gameObject.GetComponent<AlignmentObject>();
				}
				else if (name == "num_page_deno")
				{
					this.pageDeno = child.gameObject.GetComponent<NumberFont>();
				}
				else if (name == "num_page_nume")
				{
					this.pageNume = child.gameObject.GetComponent<NumberFont>();
				}
			}
		}
	}

	/// <summary>
	/// For example, setPage(3, 12) writes 3 to the numerator and 12 to the denominator. Both values
	/// are set before the realignment so it measures the final digits.
	/// </summary>
	public void setPage(int page, int max)
	{
		this.pageNume.SetValue(page);
		this.pageDeno.SetValue(max);
		this.page.DoAlignment();
	}
}
