/*
 * Binds a sell cell's widgets by child name and writes the page counter and sale price into them.
 * Unity invokes only Awake with that exact casing, so awake must be called explicitly before
 * setPage or setPrice.
 */
using UnityEngine;

public class CellMonster_sell : MonoBehaviour
{
	[HideInInspector]
	public UIButtonMessage leftBtn;
	
	[HideInInspector]
	public UIButtonMessage rightBtn;
	
	[HideInInspector]
	public NumberFont pageDeno;
	
	[HideInInspector]
	public NumberFont pageNume;
	
	[HideInInspector]
	public NumberFont price;
	
	[HideInInspector]
	public AlignmentObject page;

	[HideInInspector]
	public GameObject sellBtn;

	[HideInInspector]
	public UIImageButton imgBtn;
	
	public void awake()
	{
		foreach (Transform g in gameObject.GetComponentsInChildren<Transform>())
		{
			switch (g.name)
			{
			case "btn_sell":
				sellBtn = g.gameObject;
				imgBtn = g.gameObject.GetComponent<UIImageButton>();
				break;
			case "page_yaji_l":  leftBtn = g.gameObject.GetComponent<UIButtonMessage>(); break;
			case "page_yaji_r":  rightBtn = g.gameObject.GetComponent<UIButtonMessage>(); break;
			case "num_page_sell":  page = g.gameObject.GetComponent<AlignmentObject>(); break;
			case "num_gold_sell":  price = g.gameObject.GetComponent<NumberFont>(); break;

			}
		}

		// The page digits are looked up only under the num_page_sell counter; if that child is
		// missing, page is null here.
		foreach (Transform g in page.gameObject.GetComponentsInChildren<Transform>())
		{
			switch (g.name)
			{
			case "num_page_deno":  pageDeno = g.gameObject.GetComponent<NumberFont>(); break;
			case "num_page_nume": pageNume = g.gameObject.GetComponent<NumberFont>(); break;
			}
		}
	}

	public void setPage(int page, int max)
	{
		pageNume.SetValue(page);
		pageDeno.SetValue(max);
		
		this.page.DoAlignment();
	}

	public void setPrice(int price)
	{
		this.price.SetValue(price);
	}
}
