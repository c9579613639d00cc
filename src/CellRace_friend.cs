/*
 * A list cell for a race friend. awake finds child widgets by name, and the setters then write
 * numbers, a card texture and a challenger or supporter badge into them. param holds the monster,
 * exp and user id for the cell. setChallenger and setSupporter switch which badge shows and keep
 * param.supporter in step.
 */
using UnityEngine;

public class CellRace_friend : BaseCell {
	public struct Param {
		public int		monsterId;
		public bool		supporter;
		public int		exp;
		public int		userId;
		public int		life;
		public int		cost;
		public int		element;
		public int		speed;
	}
	public Param		param;
	
	[HideInInspector] private UITexture			card;
	[HideInInspector] public NumberFont			rp;
	[HideInInspector] public NumberFont			speed;
	[HideInInspector] public UILabel			nameLabel;
	[HideInInspector] public UIButtonMessage	boardBtnMsg;
	[HideInInspector] public UIButtonMessage	cardBtnMsg;

	private struct Pointer {
		public GameObject	obj;
		public NumberFont	point;
	}
	
	/// <summary>
	/// Each Pointer pairs a badge object with its point counter. Both are filled by child name in
	/// awake.
	/// </summary>
	private Pointer		_supporter;
	private Pointer		_challenger;
	
	private Vector3		_scale;

	public override void awake() {
		// Children are matched by exact name. A child that is missing leaves its field null.
		foreach(Transform child in gameObject.GetComponentsInChildren<Transform>()) {
			switch(child.name) {
			case "_card0":
				card = child.gameObject.GetComponent<UITexture>();
				cardBtnMsg = child.gameObject.GetComponent<UIButtonMessage>();
				break;
			
			case "num_rp":				rp = child.gameObject.GetComponent<NumberFont>();		break;
			case "num_speed":			speed = child.gameObject.GetComponent<NumberFont>();	break;
			
			case "Chal_p":				_challenger.obj = child.gameObject;						break;
			case "Friend_p":			_supporter.obj = child.gameObject;						break;
			case "num_point_chal":		_challenger.point = child.gameObject.GetComponent<NumberFont>();	break;
			case "num_point_friend":	_supporter.point = child.gameObject.GetComponent<NumberFont>();		break;
			case "friend_name":			nameLabel = child.gameObject.GetComponent<UILabel>();	break;
			}
		}
		
		boardBtnMsg = gameObject.GetComponent<UIButtonMessage>();

		// The card's prefab scale is kept so setCard resets the card to it after each texture
		// change.
		_scale = card.transform.localScale;
	}

	/// <summary>
	/// Shows the challenger badge with its point, hides the supporter badge and clears
	/// param.supporter. setSupporter does the reverse and sets the flag.
	/// </summary>
	public void setChallenger(int point) {
		RaldanoNGUIUtility.setActive(_challenger.obj, true);
		_challenger.point.SetValue(point);
		RaldanoNGUIUtility.setActive(_supporter.obj, false);
		param.supporter = false;
	}
	public void setSupporter(int point) {
		RaldanoNGUIUtility.setActive(_supporter.obj, true);
		_supporter.point.SetValue(point);
		RaldanoNGUIUtility.setActive(_challenger.obj, false);
		param.supporter = true;
	}
	public void setRp(int rp) {
		this.rp.SetValue(rp);
	}
	public void setSpeed(int speed) {
		this.speed.SetValue(speed);
	}
	/// <summary>
	/// Only these three fields of param are written here. The others keep their earlier values.
	/// </summary>
	public void setParam(int monsterId, int exp, int userId) {
		param.monsterId = monsterId;
		param.exp = exp;
		param.userId = userId;
	}
	
	public void setCard(int monsterId) {
		Utility.setCardTexture(card, monsterId);
		card.transform.localScale = _scale;
	}


}
