/*
 * Builds and holds the pages of a card grid by cloning one template child named "CardPage". awake
 * finds the template, so it must run before createList. createList sizes the page array, clones
 * every page or only the first, then hides the template. clone can fill further slots later and
 * skips slots already filled, so loops over pages skip null entries.
 */
using UnityEngine;

public class CardList : MonoBehaviour {

	private CardPage _cardPageOrg;
	private CardPage[] _cardPage;
	private int _page;
	private int _count;
	private int _cx;
	private int _cy;
	

	public void awake() {
		Transform[] tr = this.gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform t in tr) {
			switch(t.name) {
				case "CardPage":
					_cardPageOrg = t.gameObject.GetComponent<CardPage>();
					break;
			}
		}
	}

	/// <summary>
	/// cx and cy are stored before cloning because clone passes them to each new page; 5 by 5 gives
	/// a count of 25 cards per page.
	/// </summary>
	public void createList(int page,int cx,int cy,bool all = true) {
		_cx = cx;
		_cy = cy;
		_cardPage = new CardPage[page];
		for(int i = 0 ; i < _cardPage.Length ; i++) {
			_cardPage[i] = null;
		}
		if(all) {
			for(int i = 0 ; i < _cardPage.Length ; i++) {
				clone(i);
			}
		}else{
			clone(0);
		}
		RaldanoNGUIUtility.setActive(_cardPageOrg.gameObject,false);
		_page = page;
		_count = cx*cy;
	}
	public void clone(int idx) {
		// Out-of-range indexes are ignored instead of raising.
		if(idx >= _cardPage.Length || idx < 0) {
			return;
		}
		
		if(_cardPage[idx] == null) {
			// The template is shown briefly so the copy comes out active and CardPage.awake can
			// find its children, then template and copy are both hidden; callers show a page when
			// they need it.
			RaldanoNGUIUtility.setActive(_cardPageOrg.gameObject,true);
			_cardPage[idx] = RaldanoUtility.clone(_cardPageOrg.gameObject,_cardPageOrg.transform.parent,true).GetComponent<CardPage>();
			_cardPage[idx].awake(_cx,_cy);
			// Names are zero-padded to four digits, so index 7 becomes "cardPage0007".
			_cardPage[idx].name = "cardPage" + string.Format("{0:D4}",idx);
			RaldanoNGUIUtility.setActive(_cardPageOrg.gameObject,false);
			RaldanoNGUIUtility.setActive(_cardPage[idx].gameObject,false);
		}
	}

	/// <summary>
	/// No null or range check here: the page must already have been cloned.
	/// </summary>
	public void setMessage(int page,GameObject delegateObj,string methodName) {
		_cardPage[page].setMessage(delegateObj,methodName);
	}

	public void setTouch(bool allow) {
		for(int i = 0 ; i < _cardPage.Length ; i++) {
			if(_cardPage[i] != null) {
				_cardPage[i].setTouch(allow);
			}
		}
	}
	
	public int getCount() {
		return _count;
	}
	public int getPageCount() {
		return _page;
	}
	
	public CardPage getCardPage(int page) {
		return _cardPage[page];
	}
	public void setTexEnabledHide() {
		for(int i = 0 ; i < _cardPage.Length ; i++) {
			if(_cardPage[i] != null) {
				_cardPage[i].setTexEnabledHide();
			}
		}
	}
	public void setTexEnabledShow() {
		for(int i = 0 ; i < _cardPage.Length ; i++) {
			if(_cardPage[i] != null) {
				_cardPage[i].setTexEnabledShow();
			}
		}
	}
}
