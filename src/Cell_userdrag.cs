/*
 * Collects references to a pager's arrow buttons, page counter digits and a sprite by matching
 * child object names in awake. setPage then updates the counter. awake must run first, or the
 * fields setPage uses are still null.
 */
using UnityEngine;
using GrandObjects;

public class Cell_userdrag : BaseCell
{
	[HideInInspector] public	UIButtonMessage			leftBtn;
	[HideInInspector] public	UIButtonMessage			rightBtn;
	[HideInInspector] public	AlignmentObject			page;
	[HideInInspector] public	NumberFont				pageDeno;
	[HideInInspector] public	NumberFont				pageNume;

	[HideInInspector] public	UISprite				monseBase;

	public override void awake()
	{
		foreach( Transform child in gameObject.GetComponentsInChildren<Transform>() )
		{
			switch( child.name )
			{
			case "page_yaji_l":				leftBtn				= child.gameObject.GetComponent<UIButtonMessage>();		break;
			case "page_yaji_r":				rightBtn			= child.gameObject.GetComponent<UIButtonMessage>();		break;
			case "num_page":				page				= child.gameObject.GetComponent<AlignmentObject>();		break;
			case "num_page_deno":			pageDeno			= child.gameObject.GetComponent<NumberFont>();			break;
			case "num_page_nume":			pageNume			= child.gameObject.GetComponent<NumberFont>();			break;

			case "mons_base":				monseBase			= child.gameObject.GetComponent<UISprite>();			break;
			}
		}
	}

	public void setPage( int page, int max )
	{
		pageNume.SetValue( page );
		pageDeno.SetValue( max );
		// Alignment runs after both digits are set, so it lays out the new values.
		this.page.DoAlignment();
	}
}
