/*
 * A cell for setting a race team order. awake binds five drop slots, the arrow buttons, the team
 * sprite and the cost counters by child name, and the setters drive them. setCost writes the
 * current and max cost. When the cost exceeds the max, it loops colour and scale tweens on the
 * current-cost number so it flashes. Otherwise it stops the tweens and restores white colour and
 * the start scale.
 */
using UnityEngine;
using System.Linq;

public class CellRace_order : BaseCell {
	[HideInInspector] public TestDropRoot[]		dropRoot = new TestDropRoot[5];
	[HideInInspector] public UIButtonMessage	leftBtn;
	[HideInInspector] public UIButtonMessage	rightBtn;
	[HideInInspector] public UISprite			team;

	[HideInInspector] public NumberFont			costDeno;
	[HideInInspector] public NumberFont			costNume;
	[HideInInspector] public AlignmentObject	aliCost;
	
	public override void awake() {
		foreach(Transform child in gameObject.GetComponentsInChildren<Transform>()) {
			switch(child.name) {
			case "DropRoot0":	dropRoot[0] = child.gameObject.GetComponent<TestDropRoot>();break;
			case "DropRoot1":	dropRoot[1] = child.gameObject.GetComponent<TestDropRoot>();break;
			case "DropRoot2":	dropRoot[2] = child.gameObject.GetComponent<TestDropRoot>();break;
			case "DropRoot3":	dropRoot[3] = child.gameObject.GetComponent<TestDropRoot>();break;
			case "DropRoot4":	dropRoot[4] = child.gameObject.GetComponent<TestDropRoot>();break;
			
			case "yaji_l":		leftBtn = child.gameObject.GetComponent<UIButtonMessage>();		break;
			case "yaji_r":		rightBtn = child.gameObject.GetComponent<UIButtonMessage>();	break;
			case "team":		team = child.gameObject.GetComponent<UISprite>();				break;

			case "num_cost_nume":
				costNume = child.gameObject.GetComponent<NumberFont>();
				break;
			case "num_cost_deno":
				costDeno = child.gameObject.GetComponent<NumberFont>();
				break;
			case "num_cost":
				aliCost = child.gameObject.GetComponent<AlignmentObject>();
				break;
			}
		}
	}
	
	public void setTeam(int v) {
		// The label text is looked up by the key RACE_order_team plus the number. For example, v =
		// 2 reads RACE_order_team2.
		gameObject.transform.FindChild("team_Label").GetComponent<UILabel>().text = Share.get().dataTableManager.GetString("RACE_order_team" + v.ToString());
	}

	public void setCardFlag(int idx, bool flag) {
		// idx must be 0 to 4, the drop slots bound in awake.
		dropRoot[idx].setCard(flag);
	}

	/// <summary>
	/// Both arrow buttons are shown or hidden together.
	/// </summary>
	public void setCursor(bool active) {
		RaldanoNGUIUtility.setActive(leftBtn.gameObject, active);
		RaldanoNGUIUtility.setActive(rightBtn.gameObject, active);
	}
	
	//コストを点滅させるかどうかのフラグ（コストがオーバーしてれば点滅）
	public void setCost(int cost, int max) {
		// Flashes only when cost is greater than max. For example, cost 12 with max 10 flashes,
		// but cost 10 with max 10 does not.
		bool flag = (max >= cost) ? false : true;
		//点滅処理
		var tcolor = costNume.gameObject.GetComponentsInChildren<TweenColor>();
		foreach(TweenColor child in tcolor) {
			if(flag == true) {
				// Restarts each colour tween with a 0.5 second duration. Loop style makes it
				// repeat until it is disabled.
				UITweener.Begin<TweenColor>(child.gameObject, 0.5f);
				child.style = UITweener.Style.Loop;
			}
			else {
				child.enabled = false;
				child.color = Color.white;
			}
		}
		if(flag == true) {
			UITweener.Begin<TweenScale>(costNume.gameObject, 0.5f);
			costNume.GetComponent<TweenScale>().style = UITweener.Style.Loop;
		}
		else {
			// Disabling the tween alone stops it at its current size. So the scale is set back to
			// the tween's start value.
			TweenScale	scale = costNume.GetComponent<TweenScale>();
			scale.enabled = false;
			scale.scale = scale.from;
		}
		
		//値変更
		costNume.SetValue(cost);
		costDeno.SetValue(max);
		aliCost.IsAlignment = true;
	}
	
}
