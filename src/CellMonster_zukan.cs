using UnityEngine;

/// <summary>
/// Cell for the catalogue screen: card list, page arrows and a page counter.
/// </summary>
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
		for (int i = 0; i < (int)componentsInChildren.Length; i++)
		{
			Transform transforms = componentsInChildren[i];
			string name = transforms.name;
			string str = name;
			if (name != null)
			{
				if (str == "CardList")
				{
					this.cardList = transforms.gameObject.GetComponent<CardList>();
				}
				else if (str == "page_yaji_l")
				{
					this.leftBtn = transforms.gameObject.GetComponent<UIButtonMessage>();
				}
				else if (str == "page_yaji_r")
				{
					this.rightBtn = transforms.gameObject.GetComponent<UIButtonMessage>();
				}
				else if (str == "num_page")
				{
					this.page = transforms.gameObject.GetComponent<AlignmentObject>();
				}
				else if (str == "num_page_deno")
				{
					this.pageDeno = transforms.gameObject.GetComponent<NumberFont>();
				}
				else if (str == "num_page_nume")
				{
					this.pageNume = transforms.gameObject.GetComponent<NumberFont>();
				}
			}
		}
	}

	/// <summary>
	/// Re-align after both numbers change, since digit count alters the counter's width.
	/// </summary>
	public void setPage(int page, int max)
	{
		this.pageNume.SetValue(page);
		this.pageDeno.SetValue(max);
		this.page.DoAlignment();
	}
}
