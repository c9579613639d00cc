/*
 * Turns one page template into a cx by cy grid of drag cards, drop targets and drop roots. awake
 * finds one child of each kind and clones it until every slot is filled. It then names the pieces,
 * puts each card and drop under the root of the same slot and lays the roots out in rows. The
 * other methods act on every card at once: tap message, touch and texture visibility.
 */
using UnityEngine;

public class CardPage : MonoBehaviour {
	
	private TweenPosition _tween;
	private TestDrag[] _card;
	private TestDrop[]	_drop;
	private TestDropRoot[]	_dropRoot;

	public void awake(int cx,int cy) {
		// The tween starts and ends at the current position, so it moves nothing until from or to
		// is changed.
		_tween = RaldanoUtility.addComponentOnce<TweenPosition>(gameObject);
		_tween.from = transform.localPosition;
		_tween.to = transform.localPosition;
		_tween.method = UITweener.Method.BounceIn;
		
		_card = new TestDrag[cx*cy];
		_drop = new TestDrop[cx*cy];
		_dropRoot = new TestDropRoot[cx*cy];		
		
		Transform[] tr = this.gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform t in tr) {
			switch(t.name) {
				case "_card":
					// Only slot 0 comes from this search; the loops below fill the other slots
					// with clones. If a name occurs twice, the last one found is used.
					_card[0] = t.gameObject.GetComponent<TestDrag>();
					break;
				case "_drop":
					_drop[0] = t.gameObject.GetComponent<TestDrop>();
					break;
				case "DropRoot":
					_dropRoot[0] = t.gameObject.GetComponent<TestDropRoot>();
					break;
			}
		}
		
		for(int i = 1 ; i < _card.Length ; i++) {
			// Each clone gets the original's parent, so all roots are siblings.
			_dropRoot[i] = RaldanoUtility.clone(_dropRoot[0].gameObject,_dropRoot[0].transform.parent,true).GetComponent<TestDropRoot>();
		}
		
		for(int i = 1 ; i < _card.Length ; i++) {
			_card[i] = RaldanoUtility.clone(_card[0].gameObject,_card[0].transform.parent,true).GetComponent<TestDrag>();
			_drop[i] = RaldanoUtility.clone(_drop[0].gameObject,_drop[0].transform.parent,true).GetComponent<TestDrop>();
		}
		
		Vector2 ofs = new Vector2(0,0);
		
		for(int i = 0 ; i < _card.Length ; i++) {
			Vector2 pos;
			
			// pos stays zero in this loop; the grid offset is applied to the roots in the next
			// loop.
			pos = new Vector2(0,0);
			_card[i].transform.localPosition = new Vector3(pos.x,-pos.y,_card[i].transform.localPosition.z);
			// Zero-padded names, e.g. "_card0003" for slot 3.
			_card[i].name = "_card" + string.Format("{0:D4}",i);
			_card[i].gameObject.GetComponent<TestDrag>().awake();
			
			_drop[i].transform.localPosition = new Vector3(pos.x,-pos.y,_drop[i].transform.localPosition.z);
			_drop[i].name = "_drop" + string.Format("{0:D4}",i);
			_drop[i].gameObject.GetComponent<TestDrop>().awake();
			
			_dropRoot[i].name = "DropRoot" + string.Format("{0:D4}",i);
			_dropRoot[i].setCard(true);
			// Card and drop of slot i both go under root i, and the card is told its root, which
			// ties the three together per slot.
			_card[i].transform.parent = _dropRoot[i].transform;
			_card[i].setDropRoot(_dropRoot[i],_dropRoot[i].transform);
			_drop[i].transform.parent = _dropRoot[i].transform;
		}
		
		for(int i = 0 ; i < _card.Length ; i++) {
			Vector2 pos;
			
			// Example with cx 5: slot 7 gives column 7%5=2 and row 7/5=1, so x=200 and y=126,
			// stored as -126 so that rows run downward.
			pos = new Vector2(ofs.x+i%cx*100,ofs.y+i/cx*126);
			
			_dropRoot[i].awake();
			_dropRoot[i].transform.localPosition = new Vector3(pos.x,-pos.y,_drop[i].transform.localPosition.z);
		}
	}
	
	public void setMessage(GameObject delegateObj,string methodName) {
		for(int i = 0 ; i < _card.Length ; i++) {
			_card[i].setMessage(delegateObj,methodName);
		}
	}
	
	public void setTouch(bool allow) {
		for(int i = 0 ; i < _card.Length ; i++) {
			// Cards whose tagZ is -1 stay untouchable whatever allow says; Zukan gives empty slots
			// -1.
			_card[i].touch = (_card[i].tagZ == -1)? false: allow;
		}
	}
	
	public TestDrag getCard(int idx) {
		return _card[idx];
	}
	
	public void setTexEnabled(bool flag) {
		for(int i = 0 ; i < _card.Length ; i++) {
			// Reads the UITexture through GetComponent, while the Hide and Show pair use
			// getTexture.
			_card[i].GetComponent<UITexture>().enabled = flag;
		}
	}
	
	public void setTexEnabledHide() {
		for(int i = 0 ; i < _card.Length ; i++) {
			_card[i].getTexture().enabled = false;
		}
	}
	public void setTexEnabledShow() {
		for(int i = 0 ; i < _card.Length ; i++) {
			// Show restores each card's own texEnabled flag, so cards that were switched off stay
			// off.
			_card[i].getTexture().enabled = _card[i].texEnabled;
		}
	}
}
