/*
 * A race list cell. awake binds the card slots, operator image, counters, stars and icons by child
 * name. It also stores the prefab scales and the original colours of four labels, and loads label
 * texts from the data table. Setters write race data into these widgets. setGrayScale greys the
 * whole cell, or restores it using the saved colours so those labels regain their own colour
 * rather than white. _state is an int kept for callers through setState and getState.
 */
using UnityEngine;

public class CellRace_race : BaseCell {
	[HideInInspector] public UITexture[]		card = new UITexture[5];
	[HideInInspector] public UITexture			chara;
	[HideInInspector] public NumberFont			reach;
	[HideInInspector] public NumberFont			rp;
	[HideInInspector] public NumberFont			time;
	[HideInInspector] public UILabel			title;
	[HideInInspector] public UILabel			raceReach;
	[HideInInspector] public UILabel			raceRp;
	[HideInInspector] public UILabel			raceTime;
	[HideInInspector] public UISprite[]			star = new UISprite[3];
	[HideInInspector] public GameObject			mission;
	[HideInInspector] public RACE_DATA			rd;
	[HideInInspector] public int				no = -1;
	[HideInInspector] public GameObject			objNew;
	[HideInInspector] public GameObject			objClear;
	
	private Vector3								_scaleCard;
	private Vector3								_scaleOperator;
	private int									_state;
	
	/// <summary>
	/// Saved label colours by slot: 0 for the title, 1 for reach, 2 for raceRp and 3 for time. They
	/// are filled in awake, before any greying.
	/// </summary>
	private UnityEngine.Color[]					label_OriginCor = new UnityEngine.Color[4];
	private string								tempText01 = "";
	private string								tempText02 = "";
	private string								tempText03 = "";
	
	public override void awake() {
		foreach(Transform child in gameObject.GetComponentsInChildren<Transform>()) {
			switch(child.name) {
			case "_card0":	card[0] = child.gameObject.GetComponent<UITexture>();		break;
			case "_card1":	card[1] = child.gameObject.GetComponent<UITexture>();		break;
			case "_card2":	card[2] = child.gameObject.GetComponent<UITexture>();		break;
			case "_card3":	card[3] = child.gameObject.GetComponent<UITexture>();		break;
			case "_card4":	card[4] = child.gameObject.GetComponent<UITexture>();		break;
			
			case "_chara":	chara = child.gameObject.GetComponent<UITexture>();			break;
			case "num_reach":	reach = child.gameObject.GetComponent<NumberFont>();			break;
			case "num_rp":		rp = child.gameObject.GetComponent<NumberFont>();			break;
			case "race_title":	title = child.gameObject.GetComponent<UILabel>();			break;
			case "Mission":		mission = child.gameObject;									break;
			case "star1":		star[0] = child.gameObject.GetComponent<UISprite>();		break;
			case "star2":		star[1] = child.gameObject.GetComponent<UISprite>();		break;
			case "star3":		star[2] = child.gameObject.GetComponent<UISprite>();		break;
			case "num_time":	time = child.gameObject.GetComponent<NumberFont>();			break;
			case "iconClear":	objClear = child.gameObject;								break;
			case "iconNEW":		objNew = child.gameObject;									break;
			case "raceReach_Label":		raceReach = child.gameObject.GetComponent<UILabel>();break;
			case "raceRp_Label":		raceRp = child.gameObject.GetComponent<UILabel>();		break;
			case "race_time_Label":		raceTime = child.gameObject.GetComponent<UILabel>();	break;
			}
		}
		// Prefab scales are kept so setCard and setOperator can reset each image's size after its
		// texture changes.
		_scaleCard = card[0].transform.localScale;
		_scaleOperator = chara.transform.localScale;
		
		tempText01 = Share.get().dataTableManager.GetString("RACE_reach");
		tempText02 = Share.get().dataTableManager.GetString("RACE_rp");
		tempText03 = Share.get().dataTableManager.GetString("RACE_time");
		
		// The colours must be captured here, before a call to setGrayScale(true) can overwrite
		// them with grey.
		SetOriginLabelColor(title);
		SetOriginLabelColor(raceReach);
		SetOriginLabelColor(raceRp);
		SetOriginLabelColor(raceTime);
	}
	
	/// 指定したラベル(の元色)を取得
	private Color GetOriginLabelColor(string _name)
	{
		// Looks the colour up by GameObject name. Any label outside the four known names falls
		// back to white.
		switch(_name)
		{
			case "race_title":		return label_OriginCor[0];
			case "raceReach_Label":	return label_OriginCor[1];
			case "raceRp_Label":	return label_OriginCor[2];
			case "race_time_Label":	return label_OriginCor[3];
			default:				return Color.white;
		}
	}
	
	/// 指定したラベルに元の色を指定
	private void SetOriginLabelColor(UILabel _label)
	{
		// Keyed on the label object's name, so only the four known labels are stored. Any other
		// label is ignored.
		switch(_label.name)
		{
			case "race_title":
			{
				label_OriginCor[0] = _label.color;
				break;
			}
			case "raceReach_Label":
			{
				label_OriginCor[1] = _label.color;
				break;
			}
			case "raceRp_Label":
			{
				label_OriginCor[2] = _label.color;
				break;
			}
			case "race_time_Label":
			{
				label_OriginCor[3] = _label.color;
				break;
			}
			default:
			{
				break;
			}
				
		}
	}
	
	
	/// <summary>
	/// idx 0 to 4 selects the slot bound from _card0 to _card4.
	/// </summary>
	public void setCard(int idx, int monsterId) {
		Utility.setCardTexture(card[idx], monsterId);
		card[idx].transform.localScale = _scaleCard;
	}
	
	public void setOperator(int operatorId) {
		Utility.setOperatorTextures(chara, operatorId);
		chara.transform.localScale = _scaleOperator;
	}
	
	public void setTitle(string title) {
		this.title.text = title;
	}
	
	public void setReach(int reach) {
		this.reach.SetValue(reach);
	}
	
	public void setRp(int rp) {
		this.rp.SetValue(rp);
	}
	
	public void setMission(bool show) {
		RaldanoNGUIUtility.setActive(this.mission, show);
	}
	
	public void setStar(int i, bool clear) {
		// i 0 to 2 maps to star1 to star3. A cleared star uses the on sprite.
		star[i].spriteName = clear == true ? "RACE_star_on" : "RACE_star";
	}
	
	public void setClearTime(int sec) {
		time.SetTimeValue(sec, NumberFont.TIME.MS);
	}
	
	public void setState(int state) {
		_state = state;
	}
	
	public int getState() {
		return _state;
	}
	
	public void setNew(bool show) {
		RaldanoNGUIUtility.setActive(objNew, show);
	}
	
	public void setClear(bool show) {
		RaldanoNGUIUtility.setActive(objClear, show);
	}
	
	/// ラベル文章を設定
	public void setLabel()
	{
		// Only labels that already have text are replaced with the loaded strings. An empty label
		// stays empty.
		if(raceReach.text != "")
		{
			raceReach.text = tempText01;
		}
		if(raceRp.text != "")
		{
			raceRp.text = tempText02;
		}
	}
	
	//----------
	/// グレーアウト処理
	public void setGrayScale(bool gray) {
		// Each child is tinted through its first matching component, checked in the order sprite,
		// texture, label. A child with several of these is coloured only once.
		if(gray) {
			foreach(Transform child in gameObject.GetComponentsInChildren<Transform>()) {
				if(child.gameObject.GetComponent<UISprite>() != null) {
					child.gameObject.GetComponent<UISprite>().color = Color.gray; 
				}
				else if(child.gameObject.GetComponent<UITexture>() != null ) {
					child.gameObject.GetComponent<UITexture>().color = Color.gray;
				}
				else if(child.gameObject.GetComponent<UILabel>() != null) {
					child.gameObject.GetComponent<UILabel>().color = Color.gray;
				}
			}
		}
		else {
			foreach(Transform child in gameObject.GetComponentsInChildren<Transform>()) {
				if(child.gameObject.GetComponent<UISprite>() != null) {
					// Sprites and textures go back to opaque white. Labels take the colour saved
					// in awake, or white for unknown labels.
					child.gameObject.GetComponent<UISprite>().color = new Color( 1.0f , 1.0f , 1.0f ); 
				}
				else if(child.gameObject.GetComponent<UITexture>() != null ) {
					child.gameObject.GetComponent<UITexture>().color = new Color( 1.0f , 1.0f , 1.0f );
				}
				else if(child.gameObject.GetComponent<UILabel>() != null) {
					child.gameObject.GetComponent<UILabel>().color = GetOriginLabelColor(child.name);
				}
			}
		}
	}
	
}
