/*
 * Drives the small labels on one card cell: a level number, a general number and a race mark, each
 * found by its child's name. The two numbers are switched so that at most one of them shows at a
 * time. awake finds all three and then hides them, so the setters rely on awake having run first.
 */
using UnityEngine;

public class CardInfo : BaseCell {
	[HideInInspector]public NumberFont lv;
	[HideInInspector]public NumberFont num;
	[HideInInspector]public UISprite mark;

	public override void awake() {
		
		// The search covers this object and its active children; if two children share a name, the
		// last one visited wins.
		Transform[] tr = this.gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform t in tr) {
			switch(t.name) {
				case "num_lv":
					lv = t.gameObject.GetComponent<NumberFont>();
					break;
				case "num_other":
					num = t.gameObject.GetComponent<NumberFont>();
					break;
				case "race_mark":
					mark = t.gameObject.GetComponent<UISprite>();
					break;
			}
		}
		
		setNone();
	}
	
	public void setTeamMark(bool flag) {
		RaldanoNGUIUtility.setActive(mark.gameObject,flag);
	}
	
	public void setLv(int v) {
		RaldanoNGUIUtility.setActive(lv.gameObject,true);
		RaldanoNGUIUtility.setActive(num.gameObject,false);
		lv.SetValue(v);
	}
	public void setNum(int v) {
		RaldanoNGUIUtility.setActive(lv.gameObject,false);
		RaldanoNGUIUtility.setActive(num.gameObject,true);
		num.SetValue(v);
	}
	public void setNumOff() {
		RaldanoNGUIUtility.setActive(lv.gameObject,false);
		RaldanoNGUIUtility.setActive(num.gameObject,false);
	}
	
	public void setNone() {
		setTeamMark(false);
		RaldanoNGUIUtility.setActive(lv.gameObject,false);
		RaldanoNGUIUtility.setActive(num.gameObject,false);
	}
}
